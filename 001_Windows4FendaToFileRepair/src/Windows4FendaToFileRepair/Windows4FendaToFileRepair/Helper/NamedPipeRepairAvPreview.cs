using System.Data.Common;
using System.IO.Pipes;
using System.Security.Principal;
using System.Windows;
using Windows4FendaToFileRepair.Models;
using System.Windows.Interop;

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
            get => null;
        }

        public override string WritePipeName
        {
            get => null;
        }

        public override string ReadPipeName
        {
            get => null;
        }

        public ProcessEvent ProcessEvent
        {
            get => null;
            set { }
        }

        private NamedPipeRepairAvPreview()
        {
        }

        private static NamedPipeRepairAvPreview _instance;

        public static NamedPipeRepairAvPreview Instance => null;

        public bool OpenMediaFile(string sourcePath, byte type, out ulong totalDuration, out int videoWidth,
            out int videoHeight) => default;

        public bool GetMediaFileInfo(string sourcePath, byte type, out ulong totalDuration, out int videoWidth,
            out int videoHeight) => default;

        public void SendCmd(AVCmd cmd)
        {
        }

        public void SetProgress(ulong time)
        {
        }

        public void SetVolume(uint volume)
        {
        }

        public byte[] ReadVideoFrame(out ulong timestamp, out bool isEnd) => null;

        private string ShowErrorMessage(string message, byte errorCode)
        {
            return default;
        }

        public override void NamePipeDispose()
        {
        }
    }
}
