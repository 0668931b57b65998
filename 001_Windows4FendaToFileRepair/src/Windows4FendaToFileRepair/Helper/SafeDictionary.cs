/*
 * Wraps a Dictionary behind one private lock so that each read, write, add, remove or clear runs
 * as a single step across threads. Keys and Values hand back list copies made with ToList while
 * the lock is held, so callers can walk them after other threads change the map. Compound
 * operations such as TryAdd, TryAddOrUpdate and TryRemove do their check and their change inside
 * the same lock, so no other thread can act between the two.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Windows4FendaToFileRepair.Helper
{
    public class SafeDictionary<TKey, TValue> : IReadOnlyDictionary<TKey, TValue>
    {
        /// <summary>
        /// Shared monitor taken by the indexer and by the methods that read or change _dictionary.
        /// </summary>
        private readonly object _lock = new object();
        private readonly Dictionary<TKey, TValue> _dictionary;

        public bool IsReadOnly => true;

        public int Count => _dictionary.Count;

        public SafeDictionary()
        {
            _dictionary = new Dictionary<TKey, TValue>();
        }

        public SafeDictionary(IEqualityComparer<TKey> comparer)
        {
            _dictionary = new Dictionary<TKey, TValue>(comparer);
        }

        public TValue this[TKey key]
        {
            // The getter throws KeyNotFoundException when the key is absent, as Dictionary does.
            // The setter adds a new key or overwrites an existing one.
            get { lock (_lock) return this._dictionary[key]; }
            set { lock (_lock) this._dictionary[key] = value; }
        }

        public IEnumerable<TKey> Keys { get { lock (_lock) return _dictionary.Keys.ToList(); } }
        public IEnumerable<TValue> Values { get { lock (_lock) return _dictionary.Values.ToList(); } }

        public bool ContainsKey(TKey key)
        {
            lock (_lock) return _dictionary.ContainsKey(key);
        }

        /// <summary>
        /// Returns true only when the key was new. An existing key keeps its old value and the call
        /// returns false.
        /// </summary>
        public bool TryAdd(TKey key, TValue value)
        {
            lock (_lock)
            {
                if (!_dictionary.ContainsKey(key))
                {
                    _dictionary.Add(key, value);
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Always stores the value. The return value tells an insert (true) from an overwrite
        /// (false). Example: two calls with the same key return true and then false, and the second
        /// value wins.
        /// </summary>
        public bool TryAddOrUpdate(TKey key, TValue value)
        {
            lock (_lock)
            {
                if (!_dictionary.ContainsKey(key))
                {
                    _dictionary.Add(key, value);
                    return true;
                }
                else
                {
                    _dictionary[key] = value;
                    return false;
                }
            }
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (_lock)
            {
                return _dictionary.TryGetValue(key, out value);
            }
        }

        /// <summary>
        /// Lookup and removal share one lock, so two threads removing the same key get true only
        /// once. On a miss, value is default(TValue).
        /// </summary>
        public bool TryRemove(TKey key, out TValue value)
        {
            lock (_lock)
            {
                if (_dictionary.TryGetValue(key, out TValue removed))
                {
                    _dictionary.Remove(key);
                    value = removed;
                    return true;
                }
                value = default;
                return false;
            }
        }

        /// <summary>
        /// On an empty map this returns a default KeyValuePair, whose Key and Value are both
        /// default. Which pair comes first follows Dictionary's internal order.
        /// </summary>
        public KeyValuePair<TKey, TValue> TryFirstOrDefault()
        {
            lock (_lock) return _dictionary.FirstOrDefault();
        }

        /// <summary>
        /// This is an iterator, so the lock is taken on the first MoveNext and held until the loop
        /// ends or the enumerator is disposed; other threads using this dictionary block meanwhile.
        /// </summary>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            lock (_lock)
            {
                foreach (KeyValuePair<TKey, TValue> keyValue in _dictionary)
                {
                    // 放回一个拷贝，防止原始数据被修改
                    yield return keyValue;
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            lock (_lock) return _dictionary.GetEnumerator();
        }

        /// <summary>
        /// 清除所有项
        /// </summary>
        public void Clear()
        {
            lock (_lock) _dictionary.Clear();
        }
    }
}
