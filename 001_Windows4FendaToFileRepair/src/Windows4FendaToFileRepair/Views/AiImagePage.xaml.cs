using System;
using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair.Views
{
    public class AiImagePage : Page, System.Windows.Markup.IComponentConnector
    {
        private bool _contentLoaded;

        public AiImagePage()
        {
            InitializeComponent();
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent()
        {
            if (!_contentLoaded)
            {
                _contentLoaded = true;
                Application.LoadComponent(this, new Uri("/Windows4FendaToFileRepair;component/mc/aigenerationpage/aiimagepage.xaml", UriKind.Relative));
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
        }
    }
}
