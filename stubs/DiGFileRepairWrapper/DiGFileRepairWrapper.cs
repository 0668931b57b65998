// Stand-in for the product's native file repair library: checks the password of a locked archive.
using System;
using System.IO;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Checksum;
using ICSharpCode.SharpZipLib.Zip;

public class DiGFileRepairWrapper
{
    private static readonly DiGFileRepairWrapper Instance = new DiGFileRepairWrapper();

    public static DiGFileRepairWrapper getInstance()
    {
        return Instance;
    }

    /// <summary>
    /// 0 when the password opens the locked entries of the archive, 1 when it doesn't, 2 when the archive can't be read
    /// </summary>
    public int GetEncryptedFileInpackParam(string dstFileNameNoExt, string srcFilePath, string password)
    {
        try
        {
            using (var archive = new ZipFile(srcFilePath) { Password = password })
            {
                foreach (ZipEntry entry in archive)
                {
                    if (!entry.IsCrypted)
                    {
                        continue;
                    }
                    // Decrypts the entry to its end and checks its CRC: a wrong password fails, whatever its bytes decode to
                    var crc = new Crc32();
                    using (var stream = archive.GetInputStream(entry))
                    {
                        var buffer = new byte[4096];
                        int read;
                        while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            crc.Update(new ArraySegment<byte>(buffer, 0, read));
                        }
                    }
                    if (crc.Value != entry.Crc)
                    {
                        return 1;
                    }
                }
                return 0;
            }
        }
        catch (SharpZipBaseException)
        {
            return 1;
        }
        catch (IOException)
        {
            return 2;
        }
    }
}
