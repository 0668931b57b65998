/*
 * Defines a behavior that attaches to a ListBox; its attach, detach and collection-changed
 * handlers contain no statements.
 */
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using TS.MvvmLight.Interactivity;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.ViewModels;

namespace Windows4FendaToFileRepair.Behaviors
{
    /// <summary>
    /// ListBox滚动一条记录
    /// </summary>
    public class FilePreviewScrollBehavior : Behavior<ListBox>
    {
        protected override void OnAttached()
        {
        }

        protected override void OnDetaching()
        {
        }

        /// <summary>
        /// Has the NotifyCollectionChangedEventHandler signature, so it can be subscribed to a
        /// collection's CollectionChanged event.
        /// </summary>
        private void VideoItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }
    }
}
