namespace Windows4FendaToFileRepair.Models
{
	using System.Windows;

	/// <summary>
	/// 问卷调查项目
	/// </summary>
	public class QuestionnaireItem : Questionnaire
	{
		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="key">关键点</param>
		public QuestionnaireItem(string key) : base(key)
		{
		}

		private bool _isOther = false;
		/// <summary>
		/// 是否其他
		/// </summary>
		public bool IsOther
		{
			get { return _isOther; }
			set { this.SetValue(ref this._isOther, value); }
		}

		private string _gaLabel;
		/// <summary>
		/// 常规标签
		/// </summary>
		public string GaLabel
		{
			get { return _gaLabel; }
			set { this.SetValue(ref this._gaLabel, value); }
		}

		private bool? _isChecked;
		/// <summary>
		/// 是否已选中
		/// </summary>
		public bool? IsChecked
		{
			get { return _isChecked; }
			set { this.SetValue(ref this._isChecked, value); }
		}
	}
}
