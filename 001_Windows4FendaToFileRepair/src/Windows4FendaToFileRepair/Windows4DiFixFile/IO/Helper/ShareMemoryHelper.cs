using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.CompilerServices;

namespace Windows4FendaToFileRepair.Helper;

/// <summary>
/// Memory shared with an engine process, mapped from the file of that name in the temporary folder.
/// </summary>
public class ShareMemoryHelper
{
    private MemoryMappedFile _sharedMemory;

    private readonly MemoryMappedViewStream _sStream;

    public MemoryMappedFile MemoryMappedFile
    {
        [MethodImpl(MethodImplOptions.NoInlining)] get { return _sharedMemory; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ShareMemoryHelper(string mapName, long size = 3686424L)
    {
        _sharedMemory = MemoryMappedFile.CreateFromFile(Path.Combine(Path.GetTempPath(), mapName), FileMode.OpenOrCreate, null, size);
        _sStream = _sharedMemory.CreateViewStream();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Seek(long offset, SeekOrigin loc)
    {
        _sStream.Seek(offset, loc);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int Read(byte[] buffer, int offset, int count)
    {
        return _sStream.Read(buffer, offset, count);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ShareMemoryDispose()
    {
        _sStream.Dispose();
        _sharedMemory.Dispose();
    }
}
