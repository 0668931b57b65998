/*
 * A Border-based control with no logic of its own; its constructor only loads its XAML-defined
 * content.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;


namespace Windows4FendaToFileRepair.Controls
{
  public partial class AiExpandMainBorder : Border 
	{
    [MethodImpl(MethodImplOptions.NoInlining)]
		public AiExpandMainBorder()
		{
			this.InitializeComponent();
		}
	}
}
