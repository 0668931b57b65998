using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Shell;
using Windows4FendaToFileRepair;

namespace Windows4FendaToFileRepair
{
    internal sealed class EntryPoint
    {
        /// <summary>
        /// 程序入口点
        /// </summary>
        [STAThread]
        [DebuggerNonUserCode]
        [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Main()
        {
            Windows4FendaToFileRepair.App.Main();
        }
    }
}
