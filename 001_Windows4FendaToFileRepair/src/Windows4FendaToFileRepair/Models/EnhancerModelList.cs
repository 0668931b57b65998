/*
 * Pairs a model Name with an EnhancerModelParams object. The two properties are independent and
 * both start null, so a caller reading Params.Scale must first check that Params was assigned.
 */
using System.Runtime.CompilerServices;

namespace Windows4FendaToFileRepair.Models
{
    public class EnhancerModelList
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnhancerModelList()
        {
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public EnhancerModelParams Params
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
