using System.Runtime.CompilerServices;
using TS.MvvmLight;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair
{
	public class ViewModelLocator : BindBase
	{
		private MainWindowVM main;

		private VideoRepairPageVM videoRepair;

		private PhotoRepairPageVM photoRepair;

		private AiExpandPageVM photoAiExpand;

		private PhotoEnhancePageVM photoEnhance;

		private PhotoColorizerPageVM photoColorizer;

		private VideoEnhancePageVM videoEnhance;

		private VideoColorizerPageVM videoColorizer;

		private DocRepairPageVM docRepair;

		private AudioRepairPageVM audioRepair;

		private RepairHistoryVM repairHistory;

		private RepairHistoryVM videoRepairHistory;

		private RepairHistoryVM photoRepairHistory;

		private RepairHistoryVM docRepairHistory;

		private RepairHistoryVM audioRepairHistory;

		private NavigationVM photoNavigation;

		private NavigationVM videoNavigation;

		private NavigationVM docNavigation;

		private NavigationVM audioNavigation;

		private NavigationVM fileRepairNavigation;

		private NavigationVM fileEnhanceNavigation;

		private PhotoTransitionVM photoTransitionExpand;

		private PdfEnhancePageVM pdfEnhance;

		private AiGenerationPageVM aiGeneration;

		public MainWindowVM Main
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (main == null)
				{
					main = new MainWindowVM();
				}
				return main;
			}
		}

		public MainWindowVM LastMainWindowVM
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				main = null;
				return Main;
			}
		}

		public VideoRepairPageVM VideoRepair
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (videoRepair == null)
				{
					videoRepair = new VideoRepairPageVM();
				}
				return videoRepair;
			}
		}

		public VideoRepairPageVM LastVideoRepair
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				videoRepair = null;
				return VideoRepair;
			}
		}

		public PhotoRepairPageVM PhotoRepair
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (photoRepair == null)
				{
					photoRepair = new PhotoRepairPageVM();
				}
				return photoRepair;
			}
		}

		public PhotoRepairPageVM LastPhotoRepair
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				photoRepair = null;
				return PhotoRepair;
			}
		}

		public AiExpandPageVM PhotoAiExpand
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (photoAiExpand == null)
				{
					photoAiExpand = new AiExpandPageVM();
				}
				return photoAiExpand;
			}
		}

		public AiExpandPageVM LastPhotoAiExpand
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				photoAiExpand = null;
				return PhotoAiExpand;
			}
		}

		public PhotoEnhancePageVM PhotoEnhance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (photoEnhance == null)
				{
					photoEnhance = new PhotoEnhancePageVM();
				}
				return photoEnhance;
			}
		}

		public PhotoEnhancePageVM LastPhotoEnhance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				photoEnhance = null;
				return PhotoEnhance;
			}
		}

		public PhotoColorizerPageVM PhotoColorizer
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (photoColorizer == null)
				{
					photoColorizer = new PhotoColorizerPageVM();
				}
				return photoColorizer;
			}
		}

		public PhotoColorizerPageVM LastPhotoColorizer
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				photoColorizer = null;
				return PhotoColorizer;
			}
		}

		public VideoEnhancePageVM VideoEnhance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (videoEnhance == null)
				{
					videoEnhance = new VideoEnhancePageVM();
				}
				return videoEnhance;
			}
		}

		public VideoEnhancePageVM LastVideoEnhance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				videoEnhance = null;
				return VideoEnhance;
			}
		}

		public VideoColorizerPageVM VideoColorizer
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (videoColorizer == null)
				{
					videoColorizer = new VideoColorizerPageVM();
				}
				return videoColorizer;
			}
		}

		public VideoColorizerPageVM LastVideoColorizer
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				videoColorizer = null;
				return VideoColorizer;
			}
		}

		public DocRepairPageVM DocRepair
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (docRepair == null)
				{
					docRepair = new DocRepairPageVM();
				}
				return docRepair;
			}
		}

		public DocRepairPageVM LastDocRepair
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				docRepair = null;
				return DocRepair;
			}
		}

		public AudioRepairPageVM AudioRepair
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (audioRepair == null)
				{
					audioRepair = new AudioRepairPageVM();
				}
				return audioRepair;
			}
		}

		public AudioRepairPageVM LastAudioRepair
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				audioRepair = null;
				return AudioRepair;
			}
		}

		public RepairHistoryVM RepairHistory
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (repairHistory == null)
				{
					repairHistory = new RepairHistoryVM(RepairType.HistoryRepair);
				}
				return repairHistory;
			}
		}

		public RepairHistoryVM VideoRepairHistory
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (videoRepairHistory == null)
				{
					videoRepairHistory = new RepairHistoryVM(RepairType.VideoRepair);
				}
				return videoRepairHistory;
			}
		}

		public RepairHistoryVM PhotoRepairHistory
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (photoRepairHistory == null)
				{
					photoRepairHistory = new RepairHistoryVM(RepairType.PhotoRepair);
				}
				return photoRepairHistory;
			}
		}

		public RepairHistoryVM DocRepairHistory
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (docRepairHistory == null)
				{
					docRepairHistory = new RepairHistoryVM(RepairType.DocRepair);
				}
				return docRepairHistory;
			}
		}

		public RepairHistoryVM AudioRepairHistory
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (audioRepairHistory == null)
				{
					audioRepairHistory = new RepairHistoryVM(RepairType.AudioRepair);
				}
				return audioRepairHistory;
			}
		}

		public NavigationVM PhotoNavigation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (photoNavigation == null)
				{
					photoNavigation = new NavigationVM();
				}
				return photoNavigation;
			}
		}

		public NavigationVM VideoNavigation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (videoNavigation == null)
				{
					videoNavigation = new NavigationVM();
				}
				return videoNavigation;
			}
		}

		public NavigationVM DocNavigation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (docNavigation == null)
				{
					docNavigation = new NavigationVM();
				}
				return docNavigation;
			}
		}

		public NavigationVM AudioNavigation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (audioNavigation == null)
				{
					audioNavigation = new NavigationVM();
				}
				return audioNavigation;
			}
		}

		public NavigationVM FileRepairNavigation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (fileRepairNavigation == null)
				{
					fileRepairNavigation = new NavigationVM();
				}
				return fileRepairNavigation;
			}
		}

		public NavigationVM FileEnhanceNavigation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (fileEnhanceNavigation == null)
				{
					fileEnhanceNavigation = new NavigationVM();
				}
				return fileEnhanceNavigation;
			}
		}

		public PhotoTransitionVM PhotoTransitionExpand
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (photoTransitionExpand == null)
				{
					photoTransitionExpand = new PhotoTransitionVM();
				}
				return photoTransitionExpand;
			}
		}

		public PhotoTransitionVM LastPhotoTransitionExpand
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				photoTransitionExpand = null;
				return PhotoTransitionExpand;
			}
		}

		public PdfEnhancePageVM PdfEnhance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (pdfEnhance == null)
				{
					pdfEnhance = new PdfEnhancePageVM();
				}
				return pdfEnhance;
			}
		}

		public PdfEnhancePageVM LastPdfEnhance
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				pdfEnhance = null;
				return PdfEnhance;
			}
		}

		public AiGenerationPageVM AiGeneration
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (aiGeneration == null)
				{
					aiGeneration = new AiGenerationPageVM();
				}
				return aiGeneration;
			}
		}

		public AiGenerationPageVM LastAiGeneration
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				aiGeneration = null;
				return AiGeneration;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public RepairHistoryVM GetRepairHistory(RepairType repairType)
		{
			return (repairType == RepairType.VideoRepair) ? VideoRepairHistory : ((repairType == RepairType.PhotoRepair) ? PhotoRepairHistory : ((repairType == RepairType.AudioRepair) ? AudioRepairHistory : ((repairType != RepairType.DocRepair) ? VideoRepairHistory : DocRepairHistory)));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ViewModelLocator()
		{
		}
	}
}
