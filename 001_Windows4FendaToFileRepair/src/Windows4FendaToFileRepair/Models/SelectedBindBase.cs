/*
 * Abstract base that gives bindable models a single IsSelected flag, stored through the inherited
 * SetValue helper.
 */
namespace Windows4FendaToFileRepair.Models
{

	/// <summary>
	/// 绑定选择的基础
	/// </summary>
	public abstract class SelectedBindBase : TS.MvvmLight.BindBase
	{
		private bool _isSelected;
		/// <summary>
		/// 是否已选中
		/// </summary>
		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				this.SetValue(ref this._isSelected, value);
			}
		}

		/// <summary>
		/// Protected, so only subclasses can create it.
		/// </summary>
		protected SelectedBindBase()
		{
		}
	}
}
