/*
 * Wraps an action in a command that runs it once and then ignores further executions until a delay
 * of _delay milliseconds has passed. Execute casts the parameter to T and hands it to DelayFunc,
 * which sets _isDelaying before invoking the action; Task_DelayAsync clears that flag later
 * without being awaited.
 */
using System;
using System.Threading.Tasks;

namespace Windows4FendaToFileRepair.Helper;

public class DebounceCommand<T> : TS.MvvmLight.Command.DelegateCommandBase
{
    private readonly Action<T> _executeMethod;
    private readonly Func<T, bool> _canExecuteMethod;
    private readonly int _delay;
    /// <summary>
    /// Set before the action runs and cleared only by Task_DelayAsync, so calls in between return
    /// without running.
    /// </summary>
    private bool _isDelaying;

    public DebounceCommand(Action<T> executeMethod, int delay = 300)
    {
        _executeMethod = executeMethod;
        _canExecuteMethod = (_) => true;
        _delay = delay;
    }

    private DebounceCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
    {
        this._executeMethod = executeMethod;
        this._canExecuteMethod = canExecuteMethod;
    }

    private void DelayFunc(T parameter)
    {
        if (_isDelaying)
        {
            return;
        }
        _isDelaying = true;
        _executeMethod?.Invoke(parameter);
        // The task is discarded, so Execute returns at once and the flag clears after the delay,
        // 300 ms by default.
        _ = Task_DelayAsync();
    }

    private bool CanExecuteFunc(T parameter)
    {
        return _canExecuteMethod == null || _canExecuteMethod(parameter);
    }


    protected override bool CanExecute(object parameter)
    {
        // The parameter is cast to T, so a value of another type throws here.
        return CanExecuteFunc((T)parameter);
    }

    protected override void Execute(object parameter)
    {
        DelayFunc((T)parameter);
    }

    private async Task Task_DelayAsync()
    {
        await Task.Delay(_delay).ConfigureAwait(false);
        // ConfigureAwait(false) lets this line run on a pool thread, so the flag may be cleared
        // off the UI thread.
        _isDelaying = false;
    }
}

/// <summary>
/// A command without a parameter that ignores repeated clicks while it runs
/// </summary>
public class DebounceCommand : DebounceCommand<object>
{
    /// <summary>
    /// With isDelay false the delay is 0; Task.Delay(0) is already complete, so the flag clears
    /// before Execute returns and no click is ignored.
    /// </summary>
    public DebounceCommand(Action executeMethod, bool isDelay = true) : base(_ => executeMethod(), isDelay ? 300 : 0)
    {
    }
}
