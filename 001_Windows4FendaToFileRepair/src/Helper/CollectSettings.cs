using System.Collections.Generic;

namespace Windows4FendaToFileRepair.Helper
{
	/// <summary>
	/// Holds collection settings. No field has an initializer, so every list and FileSettings stays
	/// null until a caller assigns it, and Switch starts false.
	/// </summary>
	public class CollectSettings
	{
		private bool switchOn;
		private string appVersion;
		private List<string> appChannel;
		private List<string> country;
		private List<string> language;
		private FileSettings videoSettings;
		private FileSettings audioSettings;
		private FileSettings photoSettings;
		private FileSettings documentSettings;
		private List<CollectEvent> collectEvents;
		public bool Switch
		{
			get
			{
				return switchOn;
			}
			set
			{
				switchOn = value;
			}
		}

		public string AppVersion
		{
			get
			{
				return appVersion;
			}
			set
			{
				appVersion = value;
			}
		}

		/// <summary>
		/// Setters keep the caller's list instance rather than a copy, so later changes to that
		/// list show through here.
		/// </summary>
		public List<string> AppChannel
		{
			get
			{
				return appChannel;
			}
			set
			{
				appChannel = value;
			}
		}

		public List<string> Country
		{
			get
			{
				return country;
			}
			set
			{
				country = value;
			}
		}

		public List<string> Language
		{
			get
			{
				return language;
			}
			set
			{
				language = value;
			}
		}

		public FileSettings VideoSettings
		{
			get
			{
				return videoSettings;
			}
			set
			{
				videoSettings = value;
			}
		}

		public FileSettings AudioSettings
		{
			get
			{
				return audioSettings;
			}
			set
			{
				audioSettings = value;
			}
		}

		public FileSettings PhotoSettings
		{
			get
			{
				return photoSettings;
			}
			set
			{
				photoSettings = value;
			}
		}

		public FileSettings DocumentSettings
		{
			get
			{
				return documentSettings;
			}
			set
			{
				documentSettings = value;
			}
		}

		public List<CollectEvent> CollectEvents
		{
			get
			{
				return collectEvents;
			}
			set
			{
				collectEvents = value;
			}
		}

		// What FileCollectConfig.GetFileSettingsByType reads; nothing is collected, so no type has settings.
		public Dictionary<string, FileSettings> History => new Dictionary<string, FileSettings>();
	}
}
