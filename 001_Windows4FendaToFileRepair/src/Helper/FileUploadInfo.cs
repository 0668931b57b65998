namespace Windows4FendaToFileRepair.Helper
{
	/// <summary>
	/// Describes one upload entry. Strings start null and int fields start at 0, and nothing here
	/// bounds their values.
	/// </summary>
	public class FileUploadInfo
	{
		private string id;
		private int type;
		private string badFile;
		private string sampleFile;
		private int collectEvent;
		private int badUpload;
		private int sampleUpload;
		public string Id
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public int Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}

		public string BadFile
		{
			get
			{
				return badFile;
			}
			set
			{
				badFile = value;
			}
		}

		public string SampleFile
		{
			get
			{
				return sampleFile;
			}
			set
			{
				sampleFile = value;
			}
		}

		public int CollectEvent
		{
			get
			{
				return collectEvent;
			}
			set
			{
				collectEvent = value;
			}
		}

		public int BadUpload
		{
			get
			{
				return badUpload;
			}
			set
			{
				badUpload = value;
			}
		}

		public int SampleUpload
		{
			get
			{
				return sampleUpload;
			}
			set
			{
				sampleUpload = value;
			}
		}
	}
}
