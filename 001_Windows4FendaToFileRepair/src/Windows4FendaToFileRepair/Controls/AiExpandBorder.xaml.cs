/*
 * A Border-based control whose only code loads its XAML-defined content when it is constructed.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;


namespace Windows4FendaToFileRepair.Controls
{
  public partial class AiExpandBorder : Border 
	{
    [MethodImpl(MethodImplOptions.NoInlining)]
		public AiExpandBorder()
		{
			this.InitializeComponent();
		}
	}
}
