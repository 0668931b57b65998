using System.Collections.Generic;
using Windows4FendaToFileRepair.Models;
using Logger = TSMonitorCLR.Logger;
using System.Windows;
using System.Runtime.CompilerServices;

namespace Windows4FendaToFileRepair.Helper;

public static class SkinHelper
{
    private static readonly List<SkinItem> _skinItems = new List<SkinItem>();

    public static bool IsLightTheme
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return true; }
    }

    public static SkinItem SelectItem
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return null; }
    }

    public static List<SkinItem> SkinItems
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return null; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Init()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ChangeSkin(SkinItem item)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void Change(string filename)
    {
    }
}
