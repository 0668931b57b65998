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
                // Decrypts every entry and checks its CRC: a wrong password fails, whatever its bytes decode to
                return archive.TestArchive(true) ? 0 : 1;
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
