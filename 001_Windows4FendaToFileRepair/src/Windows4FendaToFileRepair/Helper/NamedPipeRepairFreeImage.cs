/*
 * Gives the NamedPipeSingleton base the FreeImage helper's process name, its two pipe names and
 * its launch argument, through one lazily created shared instance. DecodeImage returns null and
 * reports no alpha, without using its path or size. FreeImageDecodeImage also returns null, and
 * NamePipeDispose has an empty body.
 */
using System.Windows.Media.Imaging;

namespace Windows4FendaToFileRepair.Helper
{
    public class NamedPipeRepairFreeImage : NamedPipeSingleton
    {
        private static readonly object m_lock = new object();
        private static NamedPipeRepairFreeImage instance = null;

        private ShareMemoryHelper smh = null;

        public override string ProcessName
        {
            get
            {
                return "Windows4FendaToFreeImage.exe";
            }
        }
        public override string WritePipeName
        {
            get
            {
                return "FreeImageWritePipeMessage";
            }
        }
        public override string ReadPipeName
        {
            get
            {
                return "FreeImageReadPipeMessage";
            }
        }
        public override string Arguments
        {
            get
            {
                return "PipeFreeImage";
            }
        }
        /// <summary>
        /// Uses the same double-checked lock as the document class: it locks only while the
        /// instance is still null and checks again inside the lock.
        /// </summary>
        public static NamedPipeRepairFreeImage Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (m_lock)
                    {
                        if (instance == null)
                        {
                            instance = new NamedPipeRepairFreeImage();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Private so objects are obtained only through Instance.
        /// </summary>
        private NamedPipeRepairFreeImage()
        {
        }

        public BitmapSource DecodeImage(string filePath, int maxPixelSize, out bool hasAlpha)
        {
            hasAlpha = false;
            return null;
        }

        public BitmapSource FreeImageDecodeImage(string filePath, int maxPixelSize)
        {

            BitmapSource bitmapSource = null;
            return bitmapSource;
        }
        public override void NamePipeDispose()
        {
        }
    }
}
