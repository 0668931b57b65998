/*
 * Same shape as EnhancerModelList, but typed to EnhancerVideoModelParams, so its Params exposes
 * the video fields together with the inherited Scale and FaceRefinement.
 */
using System.Runtime.CompilerServices;

namespace Windows4FendaToFileRepair.Models
{
    public class EnhancerVideoModelList
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnhancerVideoModelList()
        {
        }

        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public EnhancerVideoModelParams Params
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
