/*
 * Turns a packed file-header struct into a 32-byte array by marshaling it through unmanaged
 * memory.
 */
using System;
using System.Runtime.InteropServices;

namespace Windows4FendaToFileRepair.Helper
{
    public class UploadManager
    {
        private static readonly byte[] headerKey;

        public UploadManager()
        {
        }

        /// <summary>
        /// With Pack = 1 the layout is 4 + 8 + 8 + 2×4 + 4 = 32 bytes, which matches both 32s here,
        /// so a field change in FileHeader must update them too.
        /// </summary>
        private byte[] ToBytes(UploadManager.FileHeader header)
        {
            byte[] array = new byte[32];
            IntPtr buffer = Marshal.AllocHGlobal(32);
            try
            {
                Marshal.StructureToPtr(header, buffer, false);
                Marshal.Copy(buffer, array, 0, 32);
            }
            finally
            {
                // Freeing in finally releases the unmanaged buffer even when marshaling throws.
                Marshal.FreeHGlobal(buffer);
            }
            return array;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct FileHeader
        {
            public uint Magic;
            public ulong Size;
            public ulong Offset;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public uint[] Reserved;
            public uint Version;
        }
    }
}
