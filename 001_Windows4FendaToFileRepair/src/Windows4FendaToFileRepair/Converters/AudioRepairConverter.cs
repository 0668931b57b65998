/*
 * Loads thumbnails into Image controls from a background worker. Convert queues a FileRepair and
 * its Image, keyed by NodeID, and signals a long-running task started in the static constructor.
 * That task decodes each bitmap and hands it to the Image through its dispatcher. The binding
 * itself always receives null.
 */
using Windows4FendaToFileRepair.ViewModels;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Data;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Controls;
using System.Windows;

namespace Windows4FendaToFileRepair.Converters
{
    public class AudioRepairConverter : IValueConverter
    {
        /// <summary>
        /// Shared by all converter instances and the worker. Keying by NodeID keeps at most one
        /// pending request per file.
        /// </summary>
        private static readonly SafeDictionary<int, Tuple<FileRepair, Image>> TaskQueueDictionary;
        /// <summary>
        /// Wakes the worker after it finds the queue empty. Several Sets before one wait collapse
        /// into a single wake-up, which is enough because the worker takes the whole queue at once.
        /// </summary>
        private static readonly AutoResetEvent TaskEvent;
        static AudioRepairConverter()
        {
            TaskEvent = new AutoResetEvent(false);
            TaskQueueDictionary = new SafeDictionary<int, Tuple<FileRepair, Image>>();
            Task.Factory.StartNew(() =>
            {
                while (true)
                {
                    if (TaskQueueDictionary.Count == 0)
                    {
                        TaskEvent.WaitOne();
                    }
                    var values = TaskQueueDictionary.Values.ToList();
                    TaskQueueDictionary.Clear();
                    foreach (var value in values)
                    {
                        if (value != null)
                        {
                            // The decoded bitmap is cached on the FileRepair, so later requests
                            // for the same file skip decoding.
                            var audioDecode = value.Item1.AudioDecode ?? new FileDecode();
                            value.Item1.AudioDecode = audioDecode;
                            var image = value.Item2;
                            if (audioDecode.Source == null)
                            {
                                // Decodes at 256 pixels square when CommonHelper.IsTemporarily is
                                // set, otherwise at the size from Dpiinfo. If there is no
                                // thumbnail data, Source stays null and the entry is skipped.
                                var pixel = CommonHelper.IsTemporarily ? 256 : Dpiinfo.Instance.GetPixel();
                                audioDecode.Source = value.Item1.ThumbData?.GetWriteableBitmap(pixel, pixel);
                            }
                            if(audioDecode.Source == null)
                            {
                                continue;
                            }
                            // Setting the Image's properties is marshalled to the thread that owns
                            // the control. Uid is set to ConstantData.ThumbLoad together with the
                            // source.
                            image.Dispatcher.InvokeAsync(() =>
                            {
                                image.Source = audioDecode.Source;
                                value.Item2.Uid = ConstantData.ThumbLoad;
                            }, System.Windows.Threading.DispatcherPriority.Loaded);
                        }
                    }
                }
            }, TaskCreationOptions.LongRunning);
        }
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only files present in ConstantData.FileRepairList are queued. The parameter must be
            // a FileRepair, or the cast yields null and throws.
            if (ConstantData.FileRepairList.Select(a => a.NodeID).Contains((parameter as FileRepair).NodeID))
            {
                var image = (value as Image);
                if (!TaskQueueDictionary.TryGetValue((parameter as FileRepair).NodeID, out var currentValue) || currentValue == null)
                {
                    var imgValue = new Tuple<FileRepair, Image>(parameter as FileRepair, image);
                    TaskQueueDictionary.TryAdd((parameter as FileRepair).NodeID, imgValue);
                    TaskEvent.Set();
                }
            }
            return null;
        }

        private void Image_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Drops pending requests; a batch the worker has already taken still completes.
        /// </summary>
        public static void Clear()
        {
            TaskQueueDictionary.Clear();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
