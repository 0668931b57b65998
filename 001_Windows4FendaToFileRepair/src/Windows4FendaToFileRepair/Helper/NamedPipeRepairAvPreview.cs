/*
 * A singleton-style subclass of NamedPipeSingleton for media preview whose members all return
 * fixed values as written. The pipe and process names and Instance return null. Open and info
 * queries return false with zero duration and size. Frame reads report end of stream, and the
 * command, progress and volume calls do nothing.
 */
namespace Windows4FendaToFileRepair.Helper
{
    public class NamedPipeRepairAvPreview : NamedPipeSingleton
    {
        private static readonly object objSelectLock = new();
        private ShareMemoryHelper _shareMemoryHelper;
        private ProcessEvent _processEvent;

        private readonly object _locker = new object();
        /// <summary>
        /// Handshake bytes are built once from the literal through the To8859ByteArray extension.
        /// </summary>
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

        /// <summary>
        /// The private constructor limits construction to this class, so outside code can only
        /// reach the Instance property.
        /// </summary>
        private NamedPipeRepairAvPreview()
        {
        }

        private static NamedPipeRepairAvPreview _instance;

        public static NamedPipeRepairAvPreview Instance => null;

        public bool OpenMediaFile(string sourcePath, byte type, out ulong totalDuration, out int videoWidth,
            out int videoHeight)
        {
            (totalDuration, videoWidth, videoHeight) = (0, 0, 0);
            // Returns false for any path and type once all three outputs are zeroed.
            return default;
        }

        public bool GetMediaFileInfo(string sourcePath, byte type, out ulong totalDuration, out int videoWidth,
            out int videoHeight)
        {
            (totalDuration, videoWidth, videoHeight) = (0, 0, 0);
            return default;
        }

        public void SendCmd(Models.AVCmd cmd)
        {
        }

        public void SetProgress(ulong time)
        {
        }

        public void SetVolume(uint volume)
        {
        }

        public byte[] ReadVideoFrame(out ulong timestamp, out bool isEnd)
        {
            (timestamp, isEnd) = (0, true);
            return null;
        }

        private string ShowErrorMessage(string message, byte errorCode)
        {
            return default;
        }

        public override void NamePipeDispose()
        {
        }
    }
}
