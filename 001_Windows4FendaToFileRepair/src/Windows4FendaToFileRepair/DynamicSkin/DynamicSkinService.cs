/*
 * Holds the shared skin state: a static current skin name, the SkinSource object that style
 * bindings observe, and a concurrent map of skin resources. The static constructor creates
 * SkinSource before any member of the class is first used.
 */
using FrameworkElement2 = System.Windows.FrameworkElement;
using FrameworkContentElement2 = System.Windows.FrameworkContentElement;
using System.Collections.Concurrent;
using System.Windows.Threading;
using Application = System.Windows.Application;

namespace Windows4FendaToFileRepair.DynamicSkin
{
    public static class DynamicSkinService
    {
        /// <summary>
        /// Current skin name.
        /// </summary>
        public static string CurrentSkinName
        {
            get;
            set;
        }

        internal static Skin.SkinInfo SkinSource;

        static DynamicSkinService()
        {
            SkinSource = new Skin.SkinInfo();
            Application application = Application.Current;
            if (application == null)
            {
                return;
            }
            Dispatcher dispatcher = application.Dispatcher;
            if (dispatcher == null)
            {
                return;
            }
            // Runs an empty delegate synchronously on the UI dispatcher, so first use of the class
            // returns only after that dispatcher has processed it.
            dispatcher.Invoke(delegate
            {
            });
        }

        private static ConcurrentDictionary<string, object> skinResources;

        internal static ConcurrentDictionary<string, object> ResourceDictionary
        {
            get
            {
                return skinResources;
            }
            // The private setter means only this class can replace the map.
            private set
            {
                skinResources = value;
            }
        }
    }
}
