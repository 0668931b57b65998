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
        get
        {
            lock (Lock)
            {
                return _instance ??= new SQLiteCollectHelper();
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private SQLiteCollectHelper()
    {
        _lock = new object();
        _dbPath = RegUtils.Get["collect.db"];
    }

    /// <summary>
    /// Opens the record of collected files, creating its table the first time.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Connect()
    {
        lock (_lock)
        {
            try
            {
                if (_sqlCon == null)
                {
                    _sqlCon = new SQLiteConnection($"Data Source={_dbPath}");
                    _sqlCon.Open();
                    using var command = new SQLiteCommand("CREATE TABLE IF NOT EXISTS FileUploadInfo (Id TEXT PRIMARY KEY, Type INTEGER, BadFile TEXT, SampleFile TEXT, CollectEvent INTEGER, BadUpload INTEGER, SampleUpload INTEGER)", _sqlCon);
                    command.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error(ex);
                _sqlCon = null;
                return false;
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool Insert(FileUploadInfo info)
    {
        if (!Connect())
        {
            return false;
        }

        lock (_lock)
        {
            using var command = new SQLiteCommand("INSERT OR REPLACE INTO FileUploadInfo VALUES (@Id, @Type, @BadFile, @SampleFile, @CollectEvent, @BadUpload, @SampleUpload)", _sqlCon);
            command.Parameters.AddWithValue("@Id", info.Id);
            command.Parameters.AddWithValue("@Type", info.Type);
            command.Parameters.AddWithValue("@BadFile", info.BadFile);
            command.Parameters.AddWithValue("@SampleFile", info.SampleFile);
            command.Parameters.AddWithValue("@CollectEvent", info.CollectEvent);
            command.Parameters.AddWithValue("@BadUpload", info.BadUpload);
            command.Parameters.AddWithValue("@SampleUpload", info.SampleUpload);
            return command.ExecuteNonQuery() == 1;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
        lock (_lock)
        {
            _sqlCon?.Dispose();
            _sqlCon = null;
        }
    }
}
