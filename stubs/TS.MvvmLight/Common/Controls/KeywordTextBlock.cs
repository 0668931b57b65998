// Stand-in for TS.MvvmLight (the maker's MVVM library): the text block that the subscribe dialog shows its text in.
using System.Windows.Controls;

namespace TS.MvvmLight.Common.Controls
{
    public class KeywordTextBlock : TextBlock
    {
    }
}
