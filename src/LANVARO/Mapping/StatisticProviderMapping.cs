/*
 * Pairs one statistics provider with the profile names allowed to use it, and answers whether a
 * security profile may use it. Names are stored without duplicates.
 */
using CALRIBEX.LANVARO.Statistics;
using System.Collections.Generic;
using System.Linq;
using CALRIBEX.LANVARO.Security.Principal;

namespace CALRIBEX.LANVARO.Mapping
{
    public class StatisticProviderMapping
    {
        private List<string> _profiles = new List<string>();
        public StatisticProviderMapping(IStatisticsProvider provider)
        {
            Provider = provider;
        }
        internal void AddProfiles(IEnumerable<string> names)
        {
            if (names != null) foreach (var name in names) AddProfile(name);
        }

        internal void AddProfile(string name)
        {
            if (!_profiles.Contains(name)) _profiles.Add(name);
        }

        internal bool HasAccess(ISecurityProfile profile)
        {
            if (profile != null)
            {
                var profiles = profile.GetProfiles();
                // With no names registered, any non-null profile passes. With names {a, b} and
                // user profiles {b, c}, access is granted through b. A null profile is always
                // refused.
                if (_profiles == null || _profiles.Count == 0) return true;
                return profiles.Any(i => _profiles.Contains(i));
            }
            return false;
        }

        public IStatisticsProvider Provider { get; private set; }
    }
}
