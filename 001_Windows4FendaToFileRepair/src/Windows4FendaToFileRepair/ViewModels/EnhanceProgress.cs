using System;
using System.Diagnostics;
using NLog;
using TS.MvvmLight;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary>
    /// Progress of the file being enhanced: its value and text, and the time each file took
    /// </summary>
    public class EnhanceProgress : BindBase
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private double _value;
        private string _status;

        public double Value
        {
            get => _value;
            set => SetValue(ref _value, value);
        }

        public string Status
        {
            get => _status;
            set => SetValue(ref _status, value);
        }

        /// <summary>
        /// The address and port of the model being downloaded
        /// </summary>
        public string CdnUrl { get; set; }

        public int Port { get; set; }

        /// <summary>
        /// The watch of the last file started
        /// </summary>
        public Stopwatch LastStart { get; private set; }

        public Stopwatch TryStart(RepairType repairType, string filePath)
        {
            Value = 0;
            Status = repairType.ToString();
            return LastStart = Stopwatch.StartNew();
        }

        public void TryEnd(Stopwatch stopwatch, string filePath, FileResult result, Exception exception = null)
        {
            stopwatch?.Stop();
            Value = result == FileResult.Ok ? 100 : Value;
            Status = result.ToString();
            _logger.Info($"{filePath}: {result} in {stopwatch?.ElapsedMilliseconds} ms {exception?.Message}");
        }
    }
}
