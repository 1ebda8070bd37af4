/*
 * A cache that fills itself on demand, building each missing value with the creator passed to the
 * constructor. Reads check the current dictionary without locking. Additions take a lock, and
 * after the first one they copy the dictionary and swap in the copy, so the dictionary a
 * concurrent reader holds is left unchanged.
 */
using System;
using System.Collections.Generic;

namespace Newtonsoft.Json.Utilities
{
    internal class ThreadSafeStore<TKey, TValue>
    {
        private readonly object _lock = new object();
        private Dictionary<TKey, TValue> _store;
        private readonly Func<TKey, TValue> _creator;

        public ThreadSafeStore(Func<TKey, TValue> creator)
        {
            if (creator == null)
            {
                throw new ArgumentNullException(nameof(creator));
            }
            _creator = creator;
        }

        public TValue Get(TKey key)
        {
            if (_store == null)
            {
                return AddValue(key);
            }
            TValue value;
            if (!_store.TryGetValue(key, out value))
            {
                return AddValue(key);
            }

            return value;
        }

        private TValue AddValue(TKey key)
        {
            // The creator runs outside the lock, so two threads missing the same key may both
            // build a value; the lock keeps whichever is stored first and returns it to both.
            TValue value = _creator(key);
            lock (_lock)
            {
                if (_store == null)
                {
                    _store = new Dictionary<TKey, TValue>();
                    _store[key] = value;
                }
                else
                {
                    TValue storedValue;
                    if (_store.TryGetValue(key, out storedValue))
                    {
                        return storedValue;
                    }
                    // Copy-then-swap: the old dictionary that other Get calls may still be reading
                    // is never modified.
                    Dictionary<TKey, TValue> newStore = new Dictionary<TKey, TValue>(_store);
                    newStore[key] = value;
                    _store = newStore;
                }

                return value;
            }
        }
    }
}
