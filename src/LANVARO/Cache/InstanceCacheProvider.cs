/*
 * In-memory store holding at most one value per type, keyed by the generic argument T. SetValue
 * overwrites any earlier value, and IsSet tells a stored default apart from a missing entry.
 */
#region Using Directives

using System;
using System.Collections.Generic;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Cache
{
    public class InstanceCacheProvider : ICacheAccessor
    {
        public bool IsAvailable()
        {
            return true;
        }

        public void SetValue<T>(T value)
        {
            // The key is the compile-time T, not the value's runtime type: SetValue<object>("x")
            // is found by GetValue<object> but not by GetValue<string>.
            var t = typeof(T);
            if (_cache.ContainsKey(t))
                _cache[t] = value;
            else
                _cache.Add(t, value);
        }

        public bool IsSet<T>()
        {
            var t = typeof(T);
            return _cache.ContainsKey(t);
        }

        public T GetValue<T>()
        {
            var t = typeof(T);
            if (_cache.ContainsKey(t))
                return (T)_cache[t];
            // Nothing stored gives default(T), e.g. 0 for int, so use IsSet to tell absence from a
            // stored 0.
            return default(T);
        }

        private Dictionary<Type, object> _cache = new Dictionary<Type, object>();
    }
}
