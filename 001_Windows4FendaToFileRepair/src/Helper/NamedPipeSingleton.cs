using Windows4FendaToFileRepair.Models;
using System.Runtime.CompilerServices;

namespace Windows4FendaToFileRepair.Helper
{
    public abstract class NamedPipeSingleton : NamedPipeBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool CheckExistProcess()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NamePipeDispose()
        {
        }
    }
}
