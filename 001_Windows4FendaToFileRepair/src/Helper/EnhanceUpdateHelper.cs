using System.ComponentModel;
using Windows4FendaToFileRepair.Models;
namespace Windows4FendaToFileRepair.Helper
{
	public class EnhanceUpdateHelper : EnhanceUpdateBase
	{
		private static readonly object @lock = new object();
		private static EnhanceUpdateHelper instance;
		private EnhanceAiConfig config;
		private MultiDownloadClient multiDownloadClient;
		public static EnhanceUpdateHelper Instance
		{
			get
			{
				// The outer check skips the lock once the instance exists. The inner check stops
				// two threads that both saw null from each creating an instance.
				if (instance == null)
				{
					lock (@lock)
					{
						if (instance == null)
						{
							instance = new EnhanceUpdateHelper();
						}
					}
				}
				return instance;
			}
		}

		public EnhanceAiConfig Config
		{
			get
			{
				return config;
			}
			// The private setter means only this class can replace Config.
			private set
			{
				config = value;
			}
		}

		public void StartUpdate()
		{
		}

		private void OnDownloadCompleted(object sender, AsyncCompletedEventArgs e)
		{
		}

		private void OnDownloadFailed(string message)
		{
		}

		private void OnDownloadSucceeded(string path)
		{
		}
	}
}
