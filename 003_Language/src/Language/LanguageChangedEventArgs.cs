/*
 * Carries the language entries that apply after and before a language switch, passed to
 * subscribers of the switch event.
 */
using System;

namespace CYSAREX.Language
{
    public class LanguageChangedEventArgs : EventArgs
    {
        public LanguageItemInfo NewValue { get; private set; }
        public LanguageItemInfo OldValue { get; private set; }
        public LanguageChangedEventArgs(LanguageItemInfo newValue, LanguageItemInfo  oldValue)
        {
            NewValue = newValue;
            OldValue = oldValue;
        }
    }
}
