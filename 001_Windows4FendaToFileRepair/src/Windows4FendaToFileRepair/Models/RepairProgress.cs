/*
 * Reports a timed, simulated percentage: StartProgressAsync raises ProgressTimeChanged every half
 * second, in fixed steps to 50 and then in random steps, while StopProgress cancels the run
 * through the shared token source.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair.Models
{
    public class RepairProgress
    {
        private int random = 0;
        private readonly Random _random = new Random();
        /// <summary>
        /// Replaced on each start, so StopProgress cancels only the latest run.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        public event EventHandler<int> ProgressTimeChanged;

        public async Task StartProgressAsync()
        {
            _cancellationTokenSource = new CancellationTokenSource();

            for (var i = 0; i <= 50; i += 5)
            {
                if (_cancellationTokenSource.Token.IsCancellationRequested)
                {
                    break;
                }

                ProgressTimeChanged?.Invoke(this, i);

                // Cancelling during a delay throws TaskCanceledException out of the method.
                await Task.Delay(500, _cancellationTokenSource.Token);
            }

            // The step is 6 to 10; with 8, values run 50, 58, 66, 74, 82, 90, never reaching 100.
            random = _random.Next(6, 11);
            for (var i = 50; i <= 100 - random; i += random)
            {
                ProgressTimeChanged?.Invoke(this, i);
                await Task.Delay(500, _cancellationTokenSource.Token);
            }
        }

        public void StopProgress()
        {
            _cancellationTokenSource?.Cancel();
        }
    }
}
