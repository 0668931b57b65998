using System.Collections.Generic;
using System.Linq;
using Windows4FendaToFileRepair.DynamicSkin;
using Windows4FendaToFileRepair.Models;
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
        get { return _skinItems.FirstOrDefault(p => p.IsSelected); }
    }

    public static List<SkinItem> SkinItems
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        get { return _skinItems; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Init()
    {
        if (_skinItems.Count == 0)
        {
            _skinItems.Add(new SkinItem("Blue"));
            _skinItems.Add(new SkinItem("Orange"));
        }
        ChangeSkin(SelectItem ?? _skinItems[0]);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void ChangeSkin(SkinItem item)
    {
        _skinItems.ForEach(p => p.IsSelected = p == item);
        Change(item.SkinName);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void Change(string filename)
    {
        // The DynamicStyle bindings follow the skin name.
        DynamicSkinService.CurrentSkinName = filename;
        DynamicSkinService.SkinSource.CurrentSkinName = filename;
    }
}
