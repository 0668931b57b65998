using System;
using System.IO;

namespace Windows4FendaToFileRepair.Helper
{
    public static class BufferHelp
    {
        /// <summary>
        /// The first bytes of a file in hex, which tell its format
        /// </summary>
        public static string GetFileMagicBuff(string path)
        {
            var buffer = new byte[8];
            using (var stream = File.OpenRead(path))
            {
                return Convert.ToHexString(buffer, 0, stream.Read(buffer, 0, buffer.Length));
            }
        }
    }
}
