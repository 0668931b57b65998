/*
 * Keeps one shared settings object for the program that loads the executable's configuration file
 * once, in the private constructor, and reads and writes its appSettings entries by key.
 * GetAppSettingValue turns a stored string into the requested type, or gives back the caller's
 * default when the key is absent. SetAppSettingValue replaces an entry and saves the file straight
 * away. OpenRegisterAddress reads through GetAppSettingValue with its backing field as the
 * default. RootDir gives the application's base folder, and Lang gives the language from the
 * program's settings.
 */
using System;
using System.Configuration;

namespace Windows4FendaToFileRepair.Helper
{
	public sealed class AppConfigHelper
	{
		/// <summary>
		/// Set in the static constructor, which runs before Instance can be read, so the lock never
		/// sees null.
		/// </summary>
		private static readonly object lockObj;

		private static AppConfigHelper mInstance;

		private bool _isShowRegister;

		private string _openRegisterAddress;

		private string _downloadUpdateConfigUrl;

		private string _downloadServiceUrl;

		private bool _isDebug;

		private bool _isDeleteHistory;

		private bool _isClearRepairListTip;

		private AutoConfig _autoConfig;

		/// <summary>
		/// Loaded once, so later calls read this in-memory copy, and SetAppSettingValue changes it
		/// before saving.
		/// </summary>
		private readonly Configuration _config;

		public static AppConfigHelper Instance
		{
			get
			{
				// Every read takes the lock, so two threads reading Instance together still get a
				// single instance.
				lock (lockObj)
				{
					return mInstance ??= new AppConfigHelper();
				}
			}
		}

		public bool IsShowRegister
		{
			get
			{
				return default(bool);
			}
			set
			{
			}
		}

		public string OpenRegisterAddress
		{
			get
			{
				return GetAppSettingValue(nameof(OpenRegisterAddress), _openRegisterAddress);
			}
			set
			{
			}
		}

		public string DownloadConfigUrl
		{
			get
			{
				return null;
			}
			private set
			{
			}
		}

		public string DownloadServiceUrl
		{
			get
			{
				return null;
			}
			private set
			{
			}
		}

		public bool IsDebug
		{
			get
			{
				return default(bool);
			}
			private set
			{
			}
		}

		public string PendingRepairTempDirectory
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public bool IsDeleteHistory
		{
			get
			{
				return default(bool);
			}
			set
			{
			}
		}

		public bool IsClearRepairListTip
		{
			get
			{
				return default(bool);
			}
			set
			{
			}
		}

		public string AddEnhanceLog
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string UsesLightTheme
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string ShowRepairQuestionnaire
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string ShowEnhanceQuestionnaire
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string ShowVideoRepairCollectQuestionnaire
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string ShowPhotoRepairCollectQuestionnaire
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string ShowDocRepairCollectQuestionnaire
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string ShowAudioRepairCollectQuestionnaire
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string UsesAdvanceRepair
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string IsCollectFileTip
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string IsAiEnhance
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string IsShowAiExpandTip
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string DisCountGetTime
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string ReportGaUserType
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public AutoConfig AutoConfig
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		private AppConfigHelper()
		{
			// ConfigurationUserLevel.None opens the configuration file that belongs to the
			// executable itself, not a per-user file.
			_config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
		}

		public string RootDir
		{
			get
			{
				return AppDomain.CurrentDomain.BaseDirectory;
			}
		}

		/// <summary>
		/// The language of the program's demo files: Chinese when the program runs in Chinese, else English
		/// </summary>
		public Language Lang => Properties.Settings.Default.CurrentLanguage?.StartsWith("zh", StringComparison.OrdinalIgnoreCase) == true ? Language.CN : Language.EN;

		public enum Language
		{
			EN,
			CN
		}

		public string ComputerVersion
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public string ClickCloudEnhance
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		public T GetAppSettingValue<T>(string key, T defaultValue)
		{
			// A missing key gives null here, and the caller's default is returned.
			string value = _config.AppSettings.Settings[key]?.Value;
			// For example, a stored "true" read as bool gives true, while "abc" read as bool makes
			// ChangeType throw FormatException.
			return value == null ? defaultValue : (T)Convert.ChangeType(value, typeof(T));
		}

		public void SetAppSettingValue(string key, string value)
		{
			// Removing first leaves the key with only the new value, whether or not it existed
			// before.
			_config.AppSettings.Settings.Remove(key);
			_config.AppSettings.Settings.Add(key, value);
			// Modified mode writes out the changed settings, so the new value is on disk before
			// this returns.
			_config.Save(ConfigurationSaveMode.Modified);
		}

		public void InitConfig()
		{
		}

		static AppConfigHelper()
		{
			lockObj = new object();
		}
	}
}
