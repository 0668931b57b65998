/*
 * Reports how a batch of added files turned out. The notice list gives the total, the caller sets
 * SuccessCount, and the fail count and the all, none and some flags are worked out from those two.
 * Close hands the module navigator a match for the main window view.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.ViewModels
{
    public class AddFileResultVM : TS.MvvmLight.ViewModelBase
    {
        long _successCount;
        bool _isAi;

        public long SuccessCount
        {
            get { return _successCount; }
            set { _successCount = value; }
        }

        /// <summary>
        /// A null list counts as zero notices, so 5 notices with SuccessCount 3 give 2 failures.
        /// </summary>
        public long FailCount => (this.FileNotices?.Count ?? 0) - SuccessCount;

        public bool IsAi
        {
            get { return _isAi; }
            set { _isAi = value; }
        }

        public bool IsAllSuccess => this.SuccessCount == (this.FileNotices?.Count ?? 0);

        /// <summary>
        /// With no notices and SuccessCount 0, this and IsAllSuccess are both true.
        /// </summary>
        public bool IsAllFail => this.SuccessCount == 0;

        public bool IsSome => this.SuccessCount > 0 && this.FailCount > 0;

        System.Collections.ObjectModel.ObservableCollection<FileNotice> _FileNotices;
        public System.Collections.ObjectModel.ObservableCollection<FileNotice> FileNotices
        {
            get
            {
                return _FileNotices;
            }

            set
            {
                _FileNotices = value;
            }
        }

        public async Task Close()
        {
            await global::Modules.ModuleCLR.Navigate(item => item.Value is CYSAREX.Language.DynamicLanguage.View.MainWindow);
        }
    }
}
