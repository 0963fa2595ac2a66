/*
 * Keeps registries of statistics providers, analytics providers and report generators, and answers
 * which providers the current user may use. Defaults live in two flat lists. Per-entity-type
 * providers live in four dictionaries keyed by entity type, split into collection or instance and
 * statistics or analytics. Registering finds or creates one StatisticProviderMapping per provider
 * type and merges its profile names. Lookups filter through HasAccess against
 * Application.Current.User.Account, so results depend on the user at the time of the check.
 */
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Statistics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Dynamic;
using Newtonsoft.Json.Linq;

namespace CALRIBEX.LANVARO.Mapping
{
    public class StatisticsMapping
    {
        public void RegisterDefaultAnalyticsProvider(IStatisticsProvider provider, params string[] profiles)
        {
            RegisterDefaultProvider(_defaultAnalyticsProvider, provider, profiles);
        }

        private static void RegisterDefaultProvider(List<StatisticProviderMapping> list, IStatisticsProvider provider, params string[] profiles)
        {
            // Providers are matched by runtime type. Registering a second instance of the same
            // type only merges its profiles, and the first instance stays. Because entries are
            // found before they are added, each type appears once, and SingleOrDefault never sees
            // two matches.
            var mapping = list.Where(i => i.Provider.GetType() == provider.GetType()).SingleOrDefault();
            if (mapping == null)
            {
                mapping = new StatisticProviderMapping(provider);
                list.Add(mapping);
            }
            mapping.AddProfiles(profiles);
        }

        public void RegisterDefaultAnalyticsProvider<T>(params string[] profiles) where T : IStatisticsProvider, new()
        {
            // A fresh instance is built on every call. If a provider of this type is already
            // registered, this instance is dropped and only its profiles are merged.
            var provider = new T();
            RegisterDefaultAnalyticsProvider(provider, profiles);
        }

        public void RegisterCollectionAnalyticsProvider<T, TProvider>(params string[] profiles)
            where T : IEntity
            where TProvider : IStatisticsProvider
        {
            RegisterCollectionAnalyticsProvider(typeof(T), typeof(TProvider), profiles);
        }

        private void RegisterCollectionAnalyticsProvider(Type entityType, Type provider, IEnumerable<string> profiles)
        {
            RegisterEntityTypeProvider(_collectionAnalyticsProviders, entityType, provider, profiles);

        }

        /// <summary>
        /// Shared by all four per-type tables, those for collections and those for instances.
        /// </summary>
        private static void RegisterEntityTypeProvider(Dictionary<Type, List<StatisticProviderMapping>> list, Type entityType, Type provider, IEnumerable<string> profiles)
        {
            // The per-type list is created on first use, so a key exists only once a provider has
            // been registered for that entity type.
            if (!list.ContainsKey(entityType))
            {
                list.Add(entityType, new List<StatisticProviderMapping>());
            }
            var mappings = list[entityType];
            // Matching is by exact provider type. A new entry is created through Activator, which
            // needs a public parameterless constructor because TProvider has no new() constraint.
            var mapping = mappings.Where(i => i.Provider.GetType() == provider).SingleOrDefault();

            if (mapping == null)
            {
                mapping = new StatisticProviderMapping((IStatisticsProvider)Activator.CreateInstance(provider));
                mappings.Add(mapping);
            }
            mapping.AddProfiles(profiles);
        }

        public void RegisterInstanceAnalyticsProvider<T, TProvider>(params string[] profiles)
            where T : IEntity
            where TProvider : IStatisticsProvider
        {
            RegisterInstanceAnalyticsProvider(typeof(T), typeof(TProvider), profiles);
        }

        private void RegisterInstanceAnalyticsProvider(Type entityType, Type provider, IEnumerable<string> profiles)
        {
            RegisterEntityTypeProvider(_instanceAnalyticsProviders, entityType, provider, profiles);
        }

        /// <summary>
        /// Keyed by the lowercased full type name that GenerateReportName produces.
        /// </summary>
        Dictionary<string, IReportGenerator> _reportGenerators = new Dictionary<string, IReportGenerator>();

        /// <summary>
        /// In the four per-type tables, the key is a registered entity type. GetProviders matches
        /// keys against the pointer's content type through ReflectionHelper.Inherits.
        /// </summary>
        Dictionary<Type, List<StatisticProviderMapping>> _collectionStatisticProvider = new Dictionary<Type, List<StatisticProviderMapping>>();
        Dictionary<Type, List<StatisticProviderMapping>> _instanceStatisticProvider = new Dictionary<Type, List<StatisticProviderMapping>>();
        Dictionary<Type, List<StatisticProviderMapping>> _collectionAnalyticsProviders = new Dictionary<Type, List<StatisticProviderMapping>>();
        Dictionary<Type, List<StatisticProviderMapping>> _instanceAnalyticsProviders = new Dictionary<Type, List<StatisticProviderMapping>>();
        /// <summary>
        /// Default providers are not tied to any entity type and are returned through
        /// GetDefaultProvider.
        /// </summary>
        List<StatisticProviderMapping> _defaultAnalyticsProvider = new List<StatisticProviderMapping>();
        List<StatisticProviderMapping> _defaultStatisticsProvider = new List<StatisticProviderMapping>();
        private static bool HasDefaultProvider(List<StatisticProviderMapping> list)
        {
            // True when at least one default mapping grants access to the current account.
            // Mappings that have no profile names count as granting access.
            return list.Where(i => i.HasAccess(Application.Current.User.Account)).Count() > 0;
        }

        public bool HasDefaultStatisticsProvider()
        {
            return HasDefaultProvider(_defaultStatisticsProvider);
        }

        public bool HasDefaultAnalyticsProvider()
        {
            return HasDefaultProvider(_defaultAnalyticsProvider);
        }

        public bool HasStatisticsProvider(ContentPointer pointer)
        {
            // A collection pointer reads the collection table, and any other pointer reads the
            // instance table.
            if (pointer.IsCollectionPointer)
                return GetProviders(_collectionStatisticProvider, pointer).Count() > 0;
            return GetProviders(_instanceStatisticProvider, pointer).Count() > 0;
        }

        public bool HasAnalyticsProvider(ContentPointer pointer)
        {
            if (pointer.IsCollectionPointer)
                return GetProviders(_collectionAnalyticsProviders, pointer).Count() > 0;
            return GetProviders(_instanceAnalyticsProviders, pointer).Count() > 0;
        }

        public void RegisterDefaultStatisticsProvider(IStatisticsProvider provider, params string[] profiles)
        {
            RegisterDefaultProvider(_defaultStatisticsProvider, provider, profiles);
        }

        public void RegisterReportGenerator<T>() where T : IReportGenerator, new()
        {
            var generator = new T();
            RegisterReportGenerator(generator);
        }

        public void RegisterReportGenerator(IReportGenerator generator)
        {
            if (generator != null)
            {
                var name = GenerateReportName(generator.GetType());
                // The key comes from the type, so only the first generator of a given type is
                // kept. For example, a generator of type Foo.Reports.Sales is stored under
                // foo.reports.sales, and later ones of that type are ignored.
                if (!_reportGenerators.ContainsKey(name)) _reportGenerators.Add(name, generator);
            }
        }

        private string GenerateReportName(Type t) => t.FullName.ToLower();

        internal string GetReportName<T>() where T : IReportGenerator
        {
            // Matches the exact runtime type, not subclasses. The method returns null when no
            // generator of type T is registered.
            var generators = _reportGenerators.Where(i => i.Value.GetType() == typeof(T));
            if (generators.Count() > 0)
            {
                var item = generators.First().Value;
                if (item != null) return GenerateReportName(item.GetType());
            }
            return null;
        }

        public IReportGenerator GetReport(string name)
        {
            // The dictionary uses its default case-sensitive comparer, so the name must be given
            // in the lowercased form returned by GetReportName.
            if (_reportGenerators.ContainsKey(name))
                return _reportGenerators[name];
            return null;
        }

        public void RegisterDefaultStatisticsProvider<TProvider>(params string[] profiles) where TProvider : IStatisticsProvider, new()
        {
            var provider = new TProvider();
            RegisterDefaultStatisticsProvider(provider, profiles);
        }

        public IEnumerable<IStatisticsProvider> GetAnalyticsProvider(ContentPointer pointer)
        {
            // A null pointer falls back to the default analytics providers that the current user
            // may access.
            if (pointer == null)
            {
                return GetDefaultProvider(_defaultAnalyticsProvider);
            }
            if (pointer.IsCollectionPointer)
                return GetProviders(_collectionAnalyticsProviders, pointer);
            return GetProviders(_instanceAnalyticsProviders, pointer);
        }

        public IEnumerable<IStatisticsProvider> GetDefaultAnalyticsProvider()
        {
            return GetDefaultProvider(_defaultAnalyticsProvider);
        }

        public IEnumerable<IStatisticsProvider> GetDefaultStatisticsProvider()
        {
            return GetDefaultProvider(_defaultStatisticsProvider);
        }


        private static IEnumerable<IStatisticsProvider> GetDefaultProvider(List<StatisticProviderMapping> list)
        {
            // The query is deferred, so access is checked against the current user each time the
            // result is enumerated, not when this method is called.
            return list.Where(i => i.HasAccess(Application.Current.User.Account)).Select(i => i.Provider);
        }

        public void RegisterInstanceStatisticsProvider<T, TProvider>(params string[] profiles)
            where T : IEntity
            where TProvider : IStatisticsProvider
        {
            RegisterInstanceStatisticsProvider(typeof(T), typeof(TProvider), profiles);
        }

        public void RegisterCollectionStatisticsProvider<T, TProvider>(params string[] profiles)
            where T : IEntity
            where TProvider : IStatisticsProvider
        {
            RegisterCollectionStatisticsProvider(typeof(T), typeof(TProvider), profiles);
        }

        private void RegisterInstanceStatisticsProvider(Type entityType, Type provider, IEnumerable<string> profiles)
        {
            RegisterEntityTypeProvider(_instanceStatisticProvider, entityType, provider, profiles);
        }

        private void RegisterCollectionStatisticsProvider(Type entityType, Type provider, IEnumerable<string> profiles)
        {
            RegisterEntityTypeProvider(_collectionStatisticProvider, entityType, provider, profiles);
        }

        private static IEnumerable<IStatisticsProvider> GetProviders(Dictionary<Type, List<StatisticProviderMapping>> list, ContentPointer pointer)
        {
            // Every key for which ReflectionHelper.Inherits(content type, key) holds contributes
            // its providers. The access filter is then applied, and Distinct drops a provider that
            // is reached through more than one matching key.
            return list.Where(i => System.Reflection.ReflectionHelper.Inherits(pointer.NavigationMapping.ContentType, i.Key))
                .SelectMany(i => i.Value)
                .Where(i => i.HasAccess(Application.Current.User.Account))
            .Select(i => i.Provider)
            .Distinct();
        }




        public IEnumerable<IStatisticsProvider> GetStatisticsProvider(ContentPointer pointer)
        {
            // Same collection and instance split as HasStatisticsProvider, but this returns the
            // providers themselves.
            if (pointer.IsCollectionPointer)
                return GetProviders(_collectionStatisticProvider, pointer);
            return GetProviders(_instanceStatisticProvider, pointer);
        }



    }
}
