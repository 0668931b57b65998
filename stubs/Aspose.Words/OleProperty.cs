// Part of the Aspose stand-ins (Words, Cells, Slides): tells an OLE compound file (.doc, .xls, .ppt)
// and reads a number from its summary information with OpenMcdf.
using System.IO;
using System.Linq;
using OpenMcdf;

namespace Aspose
{
    internal static class OleProperty
    {
        public const string SummaryInformation = "\u0005SummaryInformation";

        public const string DocumentSummaryInformation = "\u0005DocumentSummaryInformation";

        // An OLE compound file starts with D0 CF 11 E0.
        public static bool IsCompoundFile(string fileName)
        {
            byte[] header = new byte[4];
            using (FileStream file = File.OpenRead(fileName))
            {
                file.ReadExactly(header);
            }
            return header.SequenceEqual(new byte[] { 0xD0, 0xCF, 0x11, 0xE0 });
        }

        // The 4-byte integer property id of the stream's first section, or 0 when it is not there.
        public static int ReadInt(RootStorage root, string streamName, int id)
        {
            if (!root.TryOpenStream(streamName, out CfbStream stream))
            {
                return 0;
            }
            using (BinaryReader reader = new BinaryReader(stream))
            {
                // Header (28 bytes) and the first section's FMTID (16), then its offset.
                stream.Position = 44;
                int section = reader.ReadInt32();
                stream.Position = section + 4;
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    int propertyId = reader.ReadInt32();
                    int offset = reader.ReadInt32();
                    if (propertyId == id)
                    {
                        stream.Position = section + offset;
                        // VT_I4 = 3, then two bytes of padding.
                        return reader.ReadInt32() == 3 ? reader.ReadInt32() : 0;
                    }
                }
            }
            return 0;
        }
    }
}
