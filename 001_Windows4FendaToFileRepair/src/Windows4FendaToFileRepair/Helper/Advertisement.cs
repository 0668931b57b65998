// Stand-in for the maker's advertisement service: it configures no ad and has shown no ad bubble to anyone.
using System;
using System.Collections.Generic;

namespace Windows4FendaToFileRepair.Helper
{
    public class AdvertisementConfig
    {
        /// <summary>
        /// How ads are shown: 0, none
        /// </summary>
        public int DisplayType { get; set; }
    }

    public class AsBubble4Top
    {
        public List<string> UserList { get; set; } = new List<string>();
    }

    public class BaseRepository
    {
        public List<T> FindEntityList<T>(Func<T, bool> predicate)
        {
            return new List<T>();
        }
    }
}
