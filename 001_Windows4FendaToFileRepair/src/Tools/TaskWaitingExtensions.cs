/*
 * Adds a timeout wait to Task<TResult>: it races the task against a delay and throws
 * TimeoutException when the delay finishes first.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Windows4FendaToFileRepair.Helper;

public static class TaskWaitingExtensions
{

    // 超时等待方法
    public static async Task<TResult> WaitAsync<TResult>(this Task<TResult> task, TimeSpan timeout)
    {
        using var cancellationTokenSource = new CancellationTokenSource();

        // On timeout the original task is not stopped; it keeps running.
        var completedTask = await Task.WhenAny(task, Task.Delay(timeout, cancellationTokenSource.Token));

        if (completedTask == task)
        {
            cancellationTokenSource.Cancel(); // 取消延迟任务
            // Awaiting the finished task passes on its result, or rethrows its exception or
            // cancellation.
            return await task; // 正常情况下返回原始任务的结果
        }

        // 超时情况下抛出异常
        throw new TimeoutException("The task did not complete within the specified timeout.");
    }
}
