/*
 * Named data filter with a resource key for its display title. Label translates the key through
 * the current application when one exists. Otherwise it returns the key unchanged.
 */
using CALRIBEX.LANVARO.Model.DataFilter;

namespace CALRIBEX.LANVARO.Mapping
{
    public class SubSelection
    {
        public SubSelection(string name, string resourceKey, IDataFilter filter)
        {
            Filter = filter;
            ResourceKey = resourceKey;
            Name = name;
        }

        public string Name { get; private set; }
        public string ResourceKey { get; private set; }
        public IDataFilter Filter { get; private set; }

        public string Label
        {
            get
            {
                if (Application.Current != null)
                {
                    return Application.Current.Mapping.Model.GetTitleTranslation(ResourceKey);
                }
                return ResourceKey;
            }
        }
    }
}
