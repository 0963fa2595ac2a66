/*
 * Creates and hands out storage adapters of the type set in the application's EntityStore
 * configuration. A shared non-eager adapter lives in the application cache and is reused until
 * Flush or Rollback disposes it and clears it. Eager adapters are built fresh on every call and
 * belong to the caller. Implement, Update and IsStoreValid each use a short-lived eager adapter
 * and remember the store validity result.
 */
using System;
using CALRIBEX.LANVARO.Config;
using CALRIBEX.LANVARO.Diagnostics;
using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Adapter
{
    public static class AdapterFactory
    {
        /// <summary>
        /// Commits the shared adapter's work through Flush, disposes it and clears the slot, so the
        /// next non-eager request builds a new one. With no shared adapter it does nothing.
        /// </summary>
        public static void Flush()
        {
            if (Adapter != null)
            {
                Adapter.Flush();
                Adapter.Dispose();
                Adapter = null;
            }
        }

        /// <summary>
        /// Only a true result is kept: while this is unset or false, every read of IsStoreValid
        /// checks again with a new eager adapter.
        /// </summary>
        private static bool? _isStoreValid = null;
        public static bool IsStoreValid
        {
            get
            {
                if (_isStoreValid.HasValue == false || _isStoreValid.Value == false)
                {
                    using var adapter = AdapterFactory.GetAdapter(true);
                    if (adapter is IImplementableAdapter)
                    {
                        var implementable = adapter as IImplementableAdapter;
                        _isStoreValid = implementable.IsStoreValid();
                    }
                    else
                    {
                        _isStoreValid = true;
                    }
                }
                return _isStoreValid.Value;
            }
        }

        private static object _isConfigured = null;
        private static object _syncLock = new object();

        /// <summary>
        /// Eager calls always build a new adapter and never cache it. Non-eager calls reuse the
        /// cached adapter, and double-checked locking makes concurrent first callers share one
        /// instance. If the application has no cache, nothing is stored and every call creates a
        /// new adapter.
        /// </summary>
        public static IAdapter GetAdapter(bool eager)
        {
            IAdapter result = null;
            if(eager)
            {
                result = CreateAdapter(eager);
                result.IsEager = true;
            }
            else
            {
                if(Adapter == null)
                {
                    lock(_syncLock)
                    {
                        if(Adapter == null)
                        {
                            result = CreateAdapter(eager);
                            Adapter = result;
                        }
                        else
                        {
                            result = Adapter;
                        }
                    }
                }
                else
                {
                    result = Adapter;
                }
            }
            
            Logging.TraceDebug(typeof(AdapterFactory), ApplicationTranslation.RetrievingStorageAdapter);
            return result;
        }

        public static void Implement(string connectionString)
        {
            // After the store is built from the connection string, the validity flag is refreshed
            // so IsStoreValid does not keep an old value.
            using var adapter = AdapterFactory.GetAdapter(true);
            if (adapter is IImplementableAdapter)
            {
                var implementable = adapter as IImplementableAdapter;
                implementable.Implement(connectionString);
                _isStoreValid = implementable.IsStoreValid();
            }
            _isConfigured = true;
        }

        public static bool IsConfigured
        {
            get
            {
                // Only reports whether a connection string is set; it does not check that the
                // store exists or is valid.
                return Application.Current != null
                    && Application.Current.Variables != null
                    && string.IsNullOrEmpty(Application.Current.Variables.ConnectionString) == false;
            }
        }

        public static void Update()
        {
            using var adapter = AdapterFactory.GetAdapter(true);
            if(adapter is IImplementableAdapter)
            {
                var implementable = adapter as IImplementableAdapter;
                implementable.Update();
                _isStoreValid = implementable.IsStoreValid();
            }
        }

        public static void Rollback()
        {
            if (Adapter != null)
            {
                Adapter.Rollback();
                Adapter.Dispose();
                Adapter = null;
            }
        }

        public static void BeginTransaction()
        {
            // Replaces the cached adapter with a new non-eager one, which later non-eager
            // GetAdapter calls return until Flush or Rollback ends it.
            Adapter = CreateAdapter(eager: false);
        }

        public static IAdapter CreateAdapter(bool eager)
        {
            Logging.TraceDebug(typeof(AdapterFactory), ApplicationTranslation.CreatingStorageAdapter);

            // No adapter can be built without a configured EntityStore type, so configuration
            // errors show up here. Activator needs the type to have a parameterless constructor.
            if (Application.Current.Configuration == null || Application.Current.Configuration.EntityStore == null
                || Application.Current.Configuration.EntityStore.Type == null)
            {
                throw new ConfigurationErrorException("No adapter found");
            }

            var type = Application.Current.Configuration.EntityStore.Type;
            IAdapter result = (IAdapter)Activator.CreateInstance(type);
            result.IsEager = eager;
            return result;
        }

        private static IAdapter Adapter
        {
            get
            {
                // Without a cache, the getter reports no adapter and the setter discards the
                // value.
                if(Application.Current.Cache != null)
                {
                    return Application.Current.Cache.GetValue<IAdapter>();
                }
                return null;
            }
            set
            {
                if (Application.Current.Cache != null)
                {
                    Application.Current.Cache.SetValue<IAdapter>(value);
                }
            }
        }
    }
}
