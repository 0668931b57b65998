/*
 * Code-behind for a RepairPage subclass whose constructor only builds the markup-defined content.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair.Views
{
    public partial class DocRepairPage : RepairPage
    {
        public DocRepairPage()
        {
            InitializeComponent();
        }
    }
}
