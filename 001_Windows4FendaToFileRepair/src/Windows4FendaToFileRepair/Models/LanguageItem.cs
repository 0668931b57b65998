/*
 * Holds one language entry's info as a selectable model, storing it through the base SetValue
 * helper.
 */
namespace Windows4FendaToFileRepair.Models
{
	using CYSAREX.Language;

	/// <summary>
	/// 语言项目
	/// </summary>
	public class LanguageItem : SelectedBindBase
	{
		private LanguageItemInfo _Info;
		/// <summary>
		/// 标题
		/// </summary>
		public LanguageItemInfo Info
		{
			get { return _Info; }
			set { this.SetValue(ref this._Info, value); }
		}
	}
}
