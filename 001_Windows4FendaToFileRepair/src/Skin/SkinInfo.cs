using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Windows4FendaToFileRepair.Skin
{
	internal class SkinInfo : INotifyPropertyChanged
	{
		private string currentSkinName;

		public string CurrentSkinName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return currentSkinName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				if (currentSkinName != value)
				{
					currentSkinName = value;
					OnPropertyChanged();
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SkinInfo()
		{
		}
	}
}
