/*
 * Talks to the core process over its own pair of named pipes, whose names it supplies to the
 * NamedPipeSingleton base. SendMsgAsync runs each send-and-read on a separate task and serializes
 * callers with a per-instance lock, returning the raw reply text. Instance hands out one lazily
 * created shared object, though the public constructor allows others.
 */
using Windows4FendaToFileRepair.Models;
using System.Threading;
using System.Threading.Tasks;

namespace Windows4FendaToFileRepair.Helper
{
    public class NamedPipeEnhance : NamedPipeSingleton
    {
        private ShareMemoryHelper shareMemoryHelper;

        private static NamedPipeEnhance _instance;
        private readonly object _lock;
        private CancellationTokenSource cts;
        private static readonly object _syncRoot = new object();

        public override string ProcessName
        {
            get
            {
                return @"Windows4FendaToFileRepairCore.exe";
            }
        }
        public override string WritePipeName
        {
            get => "NamedPipeEnhanceWrite";
        }
        public override string ReadPipeName
        {
            get => "NamedPipeEnhanceRead";
        }
        public static NamedPipeEnhance Instance
        {
            get
            {
                lock (_syncRoot)
                {
                    // The lock makes the check-and-create atomic, so concurrent first calls get
                    // the same instance.
                    return _instance ??= new NamedPipeEnhance();
                }
            }
        }

        public async Task<WebSocketResult> SendMsgAsync(int id, string json)
        {
            return await Task.Factory.StartNew(() =>
            {
                {
                    // Holding _lock across Send and Read keeps each reply paired with its own
                    // request when callers overlap.
                    lock (_lock)
                    {
                        this.Send(json);
                        string msg = string.Empty;
                        msg = this.Read();
                        LogHelper.LogInstance.WriteLog($"出来的：{json}\r\n{msg}");

                        // Code is always Success here; a Send or Read that throws faults the task
                        // instead.
                        return new WebSocketResult()
                        {
                            Code = SendCode.Success,
                            Msg = msg,
                        };
                    }
                }
            }, cts.Token);
        }

        [System.Security.SecuritySafeCritical]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        private void ShareMemoryEnhance(int a)
        {
            if (a > 5000)
            {
                return;
            }
            shareMemoryHelper = new ShareMemoryHelper($"memory{a}");
            a += 1;

            ShareMemoryEnhance(a);
        }

        /// <summary>
        /// 重写 NamePipeDispose() 函数
        /// </summary>
        [System.Security.SecuritySafeCritical]
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        public override void NamePipeDispose()
        {
            // The helper may never have been created, hence the null check before the base cleanup
            // runs.
            shareMemoryHelper?.ShareMemoryDispose();
            base.NamePipeDispose();
        }


        public NamedPipeEnhance() : base()
        {
            // Both are created here so that every instance, not just the one from Instance, can
            // run SendMsgAsync.
            _lock = new object();
            cts = new CancellationTokenSource();
        }
    }
}
