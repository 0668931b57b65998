using System;
using System.Runtime.InteropServices;
using System.Windows;

namespace Windows4FendaToFileRepair.Helper
{

    /// <summary>
    /// P/Invoke declarations for the kernel32 application restart and recovery functions.
    /// </summary>
    public static class CrashRecoveryApi
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        internal static extern int RegisterApplicationRestart(string pwsCommandLine, RestartEnums restartEnums);

        [DllImport("kernel32.dll")]
        internal static extern uint RegisterApplicationRecoveryCallback(IntPtr recoveryCallback, IntPtr pvParameter, int dwPingInterval, int dwFlags);

        [DllImport("kernel32.dll")]
        internal static extern uint ApplicationRecoveryInProgress(out bool pbCancelled);

        [DllImport("kernel32.dll")]
        internal static extern uint ApplicationRecoveryFinished(bool bSuccess);

        [DllImport("kernel32.dll")]
        internal static extern uint UnregisterApplicationRecoveryCallback();

        [DllImport("kernel32.dll")]
        internal static extern uint UnregisterApplicationRestart();
    }
    public static partial class ApplicationCrashRecovery
    {
        // Kept so the delegate handed to native code is not collected
        private static ApplicationRecoveryCallback _recoveryCallback;

        public static event ApplicationCrashHandler OnApplicationCrashed;

        /// <summary>
        /// Returns the HRESULT from kernel32, which is 0 (S_OK) on success.
        /// </summary>
        public static int RegisterApplicationRestart(string pwsCommandLine, RestartEnums restartEnums)
        {
            int result = CrashRecoveryApi.RegisterApplicationRestart(pwsCommandLine, restartEnums);

            return result;
        }

        public static uint RegisterApplicationRecoveryCallback()
        {
            uint result;

            // Obtain a reference to the delegate
            _recoveryCallback = OnApplicationRecovery;
            IntPtr handle = Marshal.GetFunctionPointerForDelegate(_recoveryCallback);
            // The 2000 is the ping interval in milliseconds. While recovering, the callback must
            // call ApplicationRecoveryInProgress within that interval, or Windows ends recovery.
            result = CrashRecoveryApi.RegisterApplicationRecoveryCallback(handle, IntPtr.Zero, 2000, 0);

            return result;
        }

        public static uint UnRegisterForRestart()
        {
            uint result;

            // This status is overwritten. Only the result of UnregisterApplicationRecoveryCallback
            // is returned.
            result = CrashRecoveryApi.UnregisterApplicationRestart();

            result = CrashRecoveryApi.UnregisterApplicationRecoveryCallback();

            return result;
        }

        private static bool IsRecoveryCancelled
        {
            get
            {
                bool cancelled;
                // Besides reading the cancel flag, this call tells Windows that recovery is still
                // running.
                CrashRecoveryApi.ApplicationRecoveryInProgress(out cancelled);
                return cancelled;
            }
        }

        private static int OnApplicationRecovery(IntPtr parameter)
        {
            // ApplicationRecoveryFinished is reported only when the user has not cancelled.
            if (!IsRecoveryCancelled)
                CrashRecoveryApi.ApplicationRecoveryFinished(true);
            return 0;
        }
    }
}
