using System;

namespace Windows4FendaToFileRepair.Helper
{
    public delegate int ApplicationRecoveryCallback(IntPtr parameter);

    public delegate void ApplicationCrashHandler();
}
