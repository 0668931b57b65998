/*
 * A selectable skin whose localized display name follows the language setting. The constructor
 * stores the skin name and subscribes to the language-changed event. Each time that event fires,
 * the handler picks a text key by skin name and reads the display name from the language log
 * helper.
 */
namespace Windows4FendaToFileRepair.Models
{
	using System.Windows;
	using CYSAREX.Language.I18N.CommonLog;
	using CYSAREX.Language;

	/// <summary>
	/// 皮肤项目
	/// </summary>
	public class SkinItem : SelectedBindBase
	{
		private string _skinName;
		/// <summary>
		/// 皮肤名称
		/// </summary>
		public string SkinName
		{
			get { return _skinName; }
			set { this.SetValue(ref this._skinName, value); }
		}

		private string _skinKey;
		/// <summary>
		/// 皮肤键
		/// </summary>
		public string SkinKey
		{
			get { return _skinKey; }
			set { this.SetValue(ref this._skinKey, value); }
		}

		private string _displayName;
		/// <summary>
		/// 显示名称
		/// </summary>
		public string DisplayName
		{
			get { return _displayName; }
			set { this.SetValue(ref this._displayName, value); }
		}

		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="skinName">皮肤名称</param>
		public SkinItem(string skinName)
		{
			// The handler is not run here, so DisplayName stays unset until a language change
			// fires or the property is assigned from outside.
			this.SkinName = skinName; LanguageManager.LanguageChangedEvent += LanguageManagerOnLanguageChangedEvent;
		}

		/// <summary>
		/// 当选择语言时发生
		/// </summary>
		/// <param name="sender">发件人</param>
		/// <param name="e">事件</param>
		private void LanguageManagerOnLanguageChangedEvent(object sender, LanguageChangedEventArgs e)
		{
			// Only "Blue" and "Orange" are mapped; any other name, including null, leaves
			// DisplayName unchanged.
			switch (this.SkinName)
			{
				case "Blue":
					this.DisplayName = LanguageLogHelper.ReadText("Win4DgFR0501024-53");
					break;
				case "Orange":
					this.DisplayName = LanguageLogHelper.ReadText("Win4DgFR0501024-54");
					break;
			}
		}
	}
}
