/*
 * Keeps two static tables: pending completions that callers await by integer key, and file-enhance
 * items looked up by Id. A completion stays in Pool from Create until SetResult, SetCanceled or
 * one of the bulk methods resolves it and removes it. The bulk methods resolve every pending entry
 * at once, either with a result code or by cancelling. Progress updates for a queued file change
 * the item itself, then go to the view model, then go to the manager on a background task. Both
 * tables are static, so all callers share them through the lazily built Instance.
 */
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper;

public class TaskCompletionSourcePool
{
    private static readonly object SyncRoot = new();
    private static TaskCompletionSourcePool _instance;

    /// <summary>
    /// Key to pending completion. Resolving an entry removes it, so a later Create with the same
    /// key gets a new task.
    /// </summary>
    private static readonly SafeDictionary<int, TaskCompletionSource<WebSocketResult>> Pool = new();
    public static TaskCompletionSourcePool Instance
    {
        get
        {
            // Double-checked creation: the outer check skips the lock after the first build, and
            // the inner check stops two threads that both saw null from building two instances.
            if (_instance == null)
            {
                lock (SyncRoot)
                {
                    if (_instance == null)
                        _instance = new TaskCompletionSourcePool();
                }
            }

            return _instance;
        }
    }

    private static readonly SafeDictionary<int, FileEnhance> FilesQueue = new();

    public void InsetQueue(FileEnhance item)
    {
        FilesQueue.TryAdd(item.Id, item);
    }

    public void Remove(FileEnhance item)
    {
        FilesQueue.TryRemove(item.Id);
    }

    public void UpdateFileEnhancerProcess(int sid, int progress)
    {
        FilesQueue.TryGetValue(sid, out var fileEnhance);

        // An unknown sid gives a null fileEnhance, so the update is dropped silently.
        if (fileEnhance != null)
        {
            fileEnhance.Process = progress;
            ModuleFileEnhanceViewModels.Instance.UpdateFileEnhancerProcess(Owner.VC, sid, progress);
            // The manager update runs on the thread pool and is not awaited, so this method
            // returns once the view model has been told.
            _ = Task.Run(() =>
            {
                FileEnhanceMgr.Instance.SetWindows4FendaToFilRepairProcess(fileEnhance, progress);
            }).ConfigureAwait(false);
        }
    }

    public Task<WebSocketResult> Create(int key)
    {
        // A key that is still pending returns the existing task, so every waiter on that key gets
        // the same result.
        if (Pool.TryGetValue(key, out var task) == true)
        {
            return task.Task;
        }

        var tcs = new TaskCompletionSource<WebSocketResult>();
        Pool[key] = tcs;
        return tcs.Task;
    }

    public void SetResult(int key, WebSocketResult result)
    {
        if (Pool.TryGetValue(key, out var task) == true)
        {
            task.SetResult(result);
            Pool.TryRemove(key);
        }
    }

    public void SetCanceled(int key)
    {
        if (Pool.TryGetValue(key, out var task) == true)
        {
            task.SetCanceled();
            Pool.TryRemove(key);
        }
    }

    public void ErrorAllTask()
    {
        foreach (var task in Pool)
        {
            // Pending waiters finish normally with Code 9999 rather than an exception.
            task.Value.SetResult(new WebSocketResult { Code = 9999 });
        }

        Pool.Clear();
    }

    /// <summary>
    /// 中断修复的时候会调用，清除所有任务，取消修复数据结果
    /// </summary>
    public void ClearAllTask()
    {
        foreach (var task in Pool)
        {
            // Each waiter awaiting a cancelled task gets a TaskCanceledException instead of a
            // result.
            task.Value.SetCanceled();
        }

        Pool.Clear();
    }

    /// <summary>
    /// 清除所有未完成的任务
    /// </summary>
    public void ClearAllTask(int code)
    {
        foreach (var task in Pool)
        {
            // Works like ErrorAllTask, but every pending waiter receives the code the caller
            // passes in.
            task.Value.SetResult(new WebSocketResult()
            {
                Code = code
            });
        }

        Pool.Clear();
    }
}
