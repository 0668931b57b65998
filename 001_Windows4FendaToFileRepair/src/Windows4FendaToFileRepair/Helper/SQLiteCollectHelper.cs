using System;
using System.Data.SQLite;
using System.Runtime.CompilerServices;
using NLog;

namespace Windows4FendaToFileRepair.Helper;

public class SQLiteCollectHelper : IDisposable
{
    private static readonly object Lock = new object();

    private static SQLiteCollectHelper _instance;

    private readonly object _lock;

    private SQLiteConnection _sqlCon;

    private string _dbPath;

    public static SQLiteCollectHelper Instance
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return null; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private SQLiteCollectHelper()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Connect()
    {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Insert(FileUploadInfo info)
    {
        return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
    }
}
