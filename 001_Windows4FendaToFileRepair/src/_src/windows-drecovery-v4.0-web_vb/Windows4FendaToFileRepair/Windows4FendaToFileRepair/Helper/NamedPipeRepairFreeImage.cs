using System.IO;
using System.Windows.Media;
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

        private NamedPipeRepairFreeImage()
        {
        }

        public BitmapSource DecodeImage(string filePath, int maxPixelSize, out bool hasAlpha)
        {
            byte[] pixels = DecodePixels(filePath, maxPixelSize, out FreeImageDecodeResult result);
            hasAlpha = result?.Need_alpha ?? false;
            return pixels == null ? null : BitmapSource.Create(result.Width, result.Height, 96, 96, PixelFormats.Bgra32, null, pixels, result.Width * 4);
        }

        public BitmapSource FreeImageDecodeImage(string filePath, int maxPixelSize)
        {

            BitmapSource bitmapSource = DecodeImage(filePath, maxPixelSize, out _);
            return bitmapSource;
        }

        /// <summary>
        /// The engine decodes the image, at most maxPixelSize on its longer side, into the shared memory as BGRA.
        /// </summary>
        public byte[] DecodePixels(string filePath, int maxPixelSize, out FreeImageDecodeResult result)
        {
            // The engine rewrites the shared memory: let go of the last image first.
            smh?.ShareMemoryDispose();
            string argument = NamedPipeWriteMultipleFile(filePath, maxPixelSize.ToString());
            result = null;
            NamedPipeRead(ref result, supplier: () => argument);
            if (result == null || result.Width <= 0 || result.Height <= 0)
            {
                return null;
            }
            var pixels = new byte[result.Width * result.Height * 4];
            smh = new ShareMemoryHelper(ReadPipeName, pixels.Length);
            smh.Seek(0, SeekOrigin.Begin);
            smh.Read(pixels, 0, pixels.Length);
            return pixels;
        }

        public override void NamePipeDispose()
        {
            smh?.ShareMemoryDispose();
            smh = null;
            base.NamePipeDispose();
        }
    }
}
