using System.IO;
using System.IO.MemoryMappedFiles;
using System.Runtime.CompilerServices;

namespace Windows4FendaToFileRepair.Helper;

public class ShareMemoryHelper
{
    private MemoryMappedFile _sharedMemory;

    private readonly MemoryMappedViewStream _sStream;

    public MemoryMappedFile MemoryMappedFile
    {
        [MethodImpl(MethodImplOptions.NoInlining)] get { return null; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ShareMemoryHelper(string mapName, long size = 3686424L)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Seek(long offset, SeekOrigin loc)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public int Read(byte[] buffer, int offset, int count)
    {
        return 0;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ShareMemoryDispose()
    {
    }
}
