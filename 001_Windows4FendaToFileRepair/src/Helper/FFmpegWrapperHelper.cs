/*
 * Runs the external ffmpeg program in two ways: as an awaitable, cancellable job that samples a
 * video into numbered JPEG frames, and as a synchronous run of an arbitrary command line with up
 * to three attempts. InitializeFrameSamplingConfig reads a config value into a static flag that
 * SampleVideoFramesAsync later reads, so it should run first for the setting to take effect; until
 * then, sampling keeps every frame. Progress and failures are reported through MarvinDispatcher
 * messages.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Windows4FendaToFileRepair.Helper
{
    public class FFmpegWrapperHelper
    {
        private static readonly object m_Locker = new object();
        private static volatile WrapperState m_Instance = new WrapperState();
        /// <summary>
        /// Shared by all callers; true keeps only every tenth frame, and false keeps every frame.
        /// </summary>
        private static bool _sampleInterval10 = false;

        public static void InitializeFrameSamplingConfig()
        {
            try
            {
                var value = ConfigFileHelper.GetValueByKeyFromCfgFilenew(Repair.Configs.KeyConstants.KEY_INFO, Repair.Configs.KeyConstants.KEY_GOTYOURLICENSECODEWHRER_LICENSE_INT);
                // Only the exact string "10" selects ten-frame sampling; any other value,
                // including null, selects every frame.
                _sampleInterval10 = value == "10";
                String msg = "Frame sampling interval set to: " + (_sampleInterval10 ? "10 frames" : "1 frame");
                MarvinDispatcher.DispatchMessage(msg, mLogType.SLogInfo);
            }
            catch (Exception ex)
            {
                _sampleInterval10 = false;  // Default to 1 frame on error
                String errorMsg = "Failed to read sampling interval config, using default (1 frame): " + ex.Message;
                MarvinDispatcher.DispatchMessage(errorMsg, mLogType.SLogError);
            }
        }

        public static async Task<bool> SampleVideoFramesAsync(
            string sourcePath,
            string outputPath,
            CancellationToken cancellationToken)
        {
            // The blocking process work runs on a pool thread. If the token is already cancelled
            // before the work starts, the returned task is cancelled and awaiting it throws
            // instead of returning false.
            return await Task.Run(() =>
            {
                if (!File.Exists(sourcePath))
                {
                    MarvinDispatcher.DispatchMessage("Source video file not found: " + sourcePath, mLogType.SLogError);
                    return false;
                }

                try
                {
                    // Creates the folder if it is missing and does nothing if it already exists.
                    Directory.CreateDirectory(outputPath);

                    // Sequential numbering starting at 1, highest JPEG quality
                    String fileName = Path.Combine(outputPath, "%03d.jpg");
                    // select=not(mod(n\,10)) keeps frames whose index n is a multiple of ten, so
                    // frames 0, 10 and 20 become 001.jpg, 002.jpg and 003.jpg. The backslash stops
                    // ffmpeg from reading the comma as a filter separator, and -vsync vfr stops
                    // ffmpeg from duplicating kept frames to fill the gaps.
                    String filter = _sampleInterval10 ? " -vf \"select=not(mod(n\\,10))\" -vsync vfr" : string.Empty;
                    // -y lets ffmpeg overwrite numbered files left in the folder by an earlier run
                    // instead of stopping at a prompt.
                    String args = "-hide_banner -y -i \"" + sourcePath + "\"" + filter + " -q:v 1 \"" + fileName + "\"";
                    MarvinDispatcher.DispatchMessage("Frame sampling command: " + args, mLogType.SLogInfo);

                    var startInfo = new ProcessStartInfo
                    {
                        FileName = "ffmpeg.exe",
                        Arguments = args,
                        UseShellExecute = false,
                        CreateNoWindow = true,
                        RedirectStandardError = true
                    };

                    var errorOutput = new StringBuilder();
                    using (var process = Process.Start(startInfo))
                    {
                        if (process == null)
                        {
                            MarvinDispatcher.DispatchMessage("Frame sampling process failed to start", mLogType.SLogError);
                            return false;
                        }

                        // Stderr is collected asynchronously, so ffmpeg cannot block on a full
                        // pipe while this thread polls; the text is logged only on failure.
                        process.ErrorDataReceived += (s, e) =>
                        {
                            if (e.Data != null)
                            {
                                errorOutput.AppendLine(e.Data);
                            }
                        };
                        process.BeginErrorReadLine();

                        // Polls every 500 ms, so cancellation is noticed within about half a
                        // second. A cancelled run kills ffmpeg and returns false, leaving any
                        // frames already written.
                        while (!process.WaitForExit(500))
                        {
                            if (cancellationToken.IsCancellationRequested)
                            {
                                try { process.Kill(); } catch { }
                                MarvinDispatcher.DispatchMessage("Frame sampling cancelled", mLogType.SLogInfo);
                                return false;
                            }
                        }
                        // The parameterless wait also lets the asynchronous stderr reader finish,
                        // so errorOutput is complete before it is logged.
                        process.WaitForExit();

                        MarvinDispatcher.DispatchMessage("Frame sampling process exited with code " + process.ExitCode, mLogType.SLogInfo);
                        if (process.ExitCode != 0)
                        {
                            MarvinDispatcher.DispatchMessage("Frame sampling failed: " + errorOutput, mLogType.SLogError);
                            return false;
                        }
                    }

                    // Success needs exit code 0 and at least one .jpg in the folder; the count
                    // includes any .jpg that was there before this run.
                    return Directory.GetFiles(outputPath, "*.jpg").Length > 0;
                }
                catch (Exception ex)
                {
                    MarvinDispatcher.DispatchMessage("Failed to sample video frames: " + ex.Message, mLogType.SLogError);
                    return false;
                }
            }, cancellationToken).ConfigureAwait(false);
        }

        private static WrapperState GetFFmpegWrapper()
        {
            return null;
        }

        /// <summary>
        /// Runs cmd synchronously, blocking the caller for as long as up to three attempts take.
        /// The existence check looks only for ffmpeg.exe relative to the current working directory,
        /// while the program actually started is the first space-separated word of cmd.
        /// </summary>
        public static void Start(string cmd)
        {
            string ffmpegPath = "ffmpeg.exe";
            if (!File.Exists(ffmpegPath))
            {
                MarvinDispatcher.DispatchMessage("FFmpeg executable not found at: " + ffmpegPath, mLogType.SLogError);
                return;
            }

            // Split the command into executable and arguments
            string[] parts = cmd.Split(new char[] { ' ' }, 2);
            // The string is split at most once: "ffmpeg -i a.mp4 b.avi" gives cmd1 "ffmpeg" and
            // cmd2 "-i a.mp4 b.avi", run as "-hide_banner -i a.mp4 b.avi". With no space, the
            // whole string is cmd1 and the arguments are just "-hide_banner ".
            string cmd1 = parts[0];
            string cmd2 = parts.Length > 1 ? parts[1] : string.Empty;

            // Prepend -hide_banner to keep stderr output clean
            string fullArgs = "-hide_banner " + cmd2;

            // Output is not redirected, so nothing here reads ffmpeg's text and no pipe can fill
            // up; each attempt is judged by its exit code alone.
            var startInfo = new ProcessStartInfo
            {
                FileName = cmd1,
                Arguments = fullArgs,
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = false,
                RedirectStandardError = false
            };

            try
            {
                int attempts = 0;
                bool success = false;

                while (attempts < 3 && !success)
                {
                    attempts++;
                    using (var process = Process.Start(startInfo))
                    {
                        if (process == null)
                        {
                            MarvinDispatcher.DispatchMessage("Process failed to start on attempt: " + attempts, mLogType.SLogError);
                        }
                        else
                        {
                            // Each attempt may run up to 30 × 60 × 1000 = 1,800,000 ms (30
                            // minutes). A timed-out process is killed and then judged by its exit
                            // code like any other attempt.
                            bool exited = process.WaitForExit(30 * 60 * 1000);
                            if (!exited)
                            {
                                MarvinDispatcher.DispatchMessage("FFmpeg did not exit within timeout, killing process", mLogType.SLogError);
                                // If Kill fails and the process is still running, reading ExitCode
                                // below throws; the outer catch turns that into a log message, and
                                // no further attempts are made.
                                try { process.Kill(); process.WaitForExit(); } catch { }
                            }

                            if (process.ExitCode == 0)
                            {
                                success = true;
                            }
                            else
                            {
                                MarvinDispatcher.DispatchMessage("Attempt " + attempts + " failed with exit code: " + process.ExitCode, mLogType.SLogError);
                            }
                        }
                    }
                    // Retry after 2 seconds
                    if (!success)
                    {
                        // The pause also follows the third failed attempt, so the worst case
                        // blocks for about 3 × 30 minutes plus 6 seconds.
                        Thread.Sleep(2000);
                    }
                }

                if (!success)
                {
                    MarvinDispatcher.DispatchMessage("FFmpeg execution failed after 3 attempts", mLogType.SLogError);
                }
            }
            catch (Exception ex)
            {
                MarvinDispatcher.DispatchMessage("FFmpeg execution exception: " + ex.Message, mLogType.SLogError);
            }
        }

        private sealed class WrapperState
        {
            private int _value;

            public int Value
            {
                get => _value;
                set => _value = value;
            }
        }
    }
}
