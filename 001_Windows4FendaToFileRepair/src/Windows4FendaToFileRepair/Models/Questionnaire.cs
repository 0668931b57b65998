namespace Windows4FendaToFileRepair.Models
{
	using System.Collections.Generic;
	using System.Windows;
	using CYSAREX.Language;
	using CYSAREX.Language.I18N.CommonLog;

	/// <summary>
	/// 问卷调查
	/// </summary>
	public class Questionnaire : SelectedBindBase
	{
		/// <summary>
		/// 此质询是否可以忽略
		/// </summary>
		public bool IsRequired { get; set; } = true;

		/// <summary>
		/// 关键点
		/// </summary>
		private string Key { get; set; }

		/// <summary>
		/// 索引
		/// </summary>
		public int Index { get; set; }

		/// <summary>
		/// 显示名称
		/// </summary>
		public string DisplayName { get; set; }

		/// <summary>
		/// 其他标签
		/// </summary>
		public string OtherLabel { get; set; }

		/// <summary>
		/// 多选
		/// </summary>
		public bool MultipleChoices { get; set; } = true;

		/// <summary>
		/// 初始化
		/// </summary>
		/// <param name="key">关键点</param>
		public Questionnaire(string key)
		{
			this.Key = key;
			LanguageManager.LanguageChangedEvent += LanguageManagerOnLanguageChangedEvent;
		}

		/// <summary>
		/// 当选择语言时发生
		/// </summary>
		/// <param name="sender">发件人</param>
		/// <param name="e">事件</param>
		private void LanguageManagerOnLanguageChangedEvent(object sender, LanguageChangedEventArgs e)
		{
			if (1 != this.Index) return;

			switch (this.Key)
			{
				case null:
					return;
			}

			foreach (var item in this.Items) item.GaLabel = LanguageLogHelper.ReadText($"{this.Key}_{item.Index}");
		}

		/// <summary>
		/// 获取或设置项目
		/// </summary>
		public List<QuestionnaireItem> Items { get; set; }
	}
}
