using System;
using System.IO;
using Newtonsoft.Json;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    public class NamedPipeRepairAvPreview : NamedPipeSingleton
    {
        private static readonly object objSelectLock = new();
        private ShareMemoryHelper _shareMemoryHelper;
        private ProcessEvent _processEvent;

        private readonly object _locker = new object();
        private readonly byte[] _handshakeMsg = "VERS".To8859ByteArray();

        public override string ProcessName
        {
            get => "Windows4FendaToFileRepairCore.exe";
        }

        public override string WritePipeName
        {
            get => "AvPreviewWritePipe";
        }

        public override string ReadPipeName
        {
            get => "AvPreviewReadPipe";
        }

        public ProcessEvent ProcessEvent
        {
            get => _processEvent;
            set => _processEvent = value;
        }

        private NamedPipeRepairAvPreview()
        {
        }

        private static NamedPipeRepairAvPreview _instance;

        public static NamedPipeRepairAvPreview Instance
        {
            get
            {
                lock (objSelectLock)
                {
                    return _instance ??= new NamedPipeRepairAvPreview();
                }
            }
        }

        public bool OpenMediaFile(string sourcePath, byte type, out ulong totalDuration, out int videoWidth,
            out int videoHeight) => ReadMediaInfo(NamedPipeWriteMultipleFile(sourcePath, type.ToString()), out totalDuration, out videoWidth, out videoHeight);

        public bool GetMediaFileInfo(string sourcePath, byte type, out ulong totalDuration, out int videoWidth,
            out int videoHeight) => ReadMediaInfo(NamedPipeWriteMultipleFile(sourcePath, type.ToString()), out totalDuration, out videoWidth, out videoHeight);

        private bool ReadMediaInfo(string argument, out ulong totalDuration, out int videoWidth, out int videoHeight)
        {
            PipeReturnResult result = null;
            NamedPipeRead(ref result, supplier: () => argument);
            totalDuration = (ulong)Math.Max(0, result?.Duration ?? 0);
            videoWidth = result?.Width ?? 0;
            videoHeight = result?.Height ?? 0;
            if (result is not { Err_code: 0 })
            {
                LogHelper.LogInstance.WriteLog(ShowErrorMessage(argument, (byte)(result?.Err_code ?? -1)));
                return false;
            }
            return true;
        }

        public void SendCmd(Models.AVCmd cmd)
        {
            NamedPipeWriteSingleFile(JsonConvert.SerializeObject(new AVControl { Cmd = (sbyte)cmd }));
        }

        public void SetProgress(ulong time)
        {
            NamedPipeWriteSingleFile(time.ToString());
        }

        public void SetVolume(uint volume)
        {
            NamedPipeWriteSingleFile(volume.ToString());
        }

        /// <summary>
        /// The next frame in the shared memory (a 1280×720 BGRA frame and its 24-byte header); Code 0 while frames remain.
        /// </summary>
        public byte[] ReadVideoFrame(out ulong timestamp, out bool isEnd)
        {
            string argument = NamedPipeWriteSingleFile(ReadPipeName);
            PipeReturnResult<ulong> result = null;
            NamedPipeRead(ref result, supplier: () => argument);
            timestamp = result?.Data ?? 0;
            isEnd = result is not { Code: 0 };
            if (isEnd)
            {
                return null;
            }
            lock (_locker)
            {
                _shareMemoryHelper ??= new ShareMemoryHelper(ReadPipeName);
                var frame = new byte[3686424];
                _shareMemoryHelper.Seek(0, SeekOrigin.Begin);
                _shareMemoryHelper.Read(frame, 0, frame.Length);
                return frame;
            }
        }

        private string ShowErrorMessage(string message, byte errorCode)
        {
            return $"{ProcessType} error {errorCode}: {message}";
        }

        public override void NamePipeDispose()
        {
            _shareMemoryHelper?.ShareMemoryDispose();
            _shareMemoryHelper = null;
            base.NamePipeDispose();
        }
    }
}
