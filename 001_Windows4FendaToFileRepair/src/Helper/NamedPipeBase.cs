using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Client of an engine process: one request line on the write pipe, one reply line on the read pipe.
    /// </summary>
    public abstract class NamedPipeBase
    {
        private const int ConnectTimeout = 5000;
        private static readonly ConcurrentDictionary<string, object> _pipeLocks = new ConcurrentDictionary<string, object>();
        private static readonly ConcurrentDictionary<string, Process> _processes = new ConcurrentDictionary<string, Process>();

        protected NamedPipeBase()
        {
        }

        public virtual string ProcessType => GetType().Name;

        public abstract string ProcessName { get; }

        public abstract string WritePipeName { get; }

        public abstract string ReadPipeName { get; }

        public virtual string Arguments => string.Empty;

        /// <summary>
        /// The engine process this program started, if any.
        /// </summary>
        protected Process EngineProcess => _processes.TryGetValue(ProcessName + " " + Arguments, out var process) ? process : null;

        protected abstract bool CheckExistProcess();

        // One request at a time on a pipe
        private object PipeLock => _pipeLocks.GetOrAdd(WritePipeName, _ => new object());

        /// <summary>
        /// An empty request tells the engine to stop.
        /// </summary>
        public virtual void NamePipeDispose()
        {
            lock (PipeLock)
            {
                Send(string.Empty, false);
            }
            EngineProcess?.WaitForExit(1000);
        }

        protected string NamedPipeWriteSingleFile(string file, [CallerMemberName] string method = null)
        {
            return NamedPipeWrite(method, file);
        }

        protected string NamedPipeWriteMultipleFile(string arg1, string arg2, string arg3 = null, string arg4 = null, string arg5 = null,
            string arg6 = null, string arg7 = null, string arg8 = null, string arg9 = null, [CallerMemberName] string method = null)
        {
            return NamedPipeWrite(method, arg1, arg2, arg3, arg4, arg5, arg6, arg7, arg8, arg9);
        }

        private string NamedPipeWrite(string method, params string[] args)
        {
            lock (PipeLock)
            {
                return Send(JsonConvert.SerializeObject(new PipeMessage { Method = method, Args = args })) ? Read() : null;
            }
        }

        /// <summary>
        /// These keep result as it is on an error or a timeout.
        /// </summary>
        protected void NamedPipeRead<T>(ref T result, Func<object> supplier)
        {
            NamedPipeRead(ref result, result, Timeout.Infinite, null, supplier);
        }

        protected void NamedPipeRead<T>(ref T result, Action<string> reason, Func<object> supplier = null)
        {
            NamedPipeRead(ref result, result, Timeout.Infinite, reason, supplier);
        }

        protected void NamedPipeRead<T>(ref T result, int timeout, Func<object> supplier = null)
        {
            NamedPipeRead(ref result, result, timeout, null, supplier);
        }

        /// <summary>
        /// Turns the engine's reply given by supplier into T; defaultValue on an error or a timeout.
        /// </summary>
        protected void NamedPipeRead<T>(ref T result, T defaultValue = default, int timeout = Timeout.Infinite, Action<string> reason = null, Func<object> supplier = null)
        {
            try
            {
                var task = Task.Run(supplier);
                if (!task.Wait(timeout))
                {
                    throw new TimeoutException($"{ProcessType} no reply in {timeout} ms");
                }
                result = task.Result is T value ? value : JsonConvert.DeserializeObject<T>((string)task.Result ?? throw new IOException($"{ProcessType} no reply"));
            }
            catch (Exception e)
            {
                result = defaultValue;
                LogHelper.LogInstance.WriteLog($"{ProcessType} read failed: {e.GetBaseException().Message}");
                reason?.Invoke(e.GetBaseException().Message);
            }
        }

        public bool Send(string msg)
        {
            return Send(msg, true);
        }

        private bool Send(string msg, bool start)
        {
            try
            {
                lock (_processes)
                {
                    if (start && !CheckExistProcess())
                    {
                        StartProcess();
                    }
                }
                using var pipe = new NamedPipeClientStream(".", WritePipeName, PipeDirection.Out);
                pipe.Connect(start ? ConnectTimeout : 500);
                using var writer = new StreamWriter(pipe);
                writer.WriteLine(msg);
                return true;
            }
            catch (Exception e)
            {
                LogHelper.LogInstance.WriteLog($"{ProcessType} send failed: {e.Message}");
                return false;
            }
        }

        public string Read()
        {
            try
            {
                using var pipe = new NamedPipeClientStream(".", ReadPipeName, PipeDirection.In);
                pipe.Connect(ConnectTimeout);
                using var reader = new StreamReader(pipe);
                return reader.ReadLine();
            }
            catch (Exception e)
            {
                LogHelper.LogInstance.WriteLog($"{ProcessType} read failed: {e.Message}");
                return null;
            }
        }

        /// <summary>
        /// Starts ProcessName from the program's folder (with or without .exe); its standard input stays open
        /// so that it ends with this program.
        /// </summary>
        private void StartProcess()
        {
            var file = new[] { ProcessName, Path.ChangeExtension(ProcessName, ".exe"), Path.ChangeExtension(ProcessName, null) }
                .Select(name => Path.Combine(AppContext.BaseDirectory, name)).FirstOrDefault(File.Exists);
            if (file == null)
            {
                LogHelper.LogInstance.WriteLog($"{ProcessType}: {ProcessName} not found");
                return;
            }
            _processes[ProcessName + " " + Arguments] = Process.Start(new ProcessStartInfo(file, Arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardInput = true
            });
        }
    }
}
