using System.Text;

namespace Windows4FendaToFileRepair.Helper
{
    public static class StringExtensions
    {
        /// <summary>
        /// The text as ISO-8859-1 bytes.
        /// </summary>
        public static byte[] To8859ByteArray(this string text)
        {
            return Encoding.Latin1.GetBytes(text);
        }
    }
}
