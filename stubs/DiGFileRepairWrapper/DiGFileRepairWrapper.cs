// Stand-in for the product's native file repair library: checks the password of a locked archive.
using System.IO;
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
                    if (entry.IsFile && entry.IsCrypted)
                    {
                        using (var stream = archive.GetInputStream(entry))
                        {
                            stream.CopyTo(Stream.Null);
                        }
                        return 0;
                    }
                }
                return 0;
            }
        }
        catch (ZipException)
        {
            return 1;
        }
        catch (IOException)
        {
            return 2;
        }
    }
}
