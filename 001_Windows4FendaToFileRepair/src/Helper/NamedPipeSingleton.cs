/*
 * Treats the engine as present when any process on the machine has the name ProcessName without
 * its extension, rather than tracking one owned process.
 */
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace Windows4FendaToFileRepair.Helper
{
    public abstract class NamedPipeSingleton : NamedPipeBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool CheckExistProcess()
        {
            return Process.GetProcessesByName(Path.GetFileNameWithoutExtension(ProcessName)).Length > 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NamePipeDispose()
        {
            base.NamePipeDispose();
        }
    }
}
