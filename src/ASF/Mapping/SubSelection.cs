/*
 * Pairs a data filter with a name and a resource key. The resource key is looked up again on every
 * Label read, so the label follows the current resource language.
 */
using CALRIBEX.ASF.Model.DataFilter;
using CALRIBEX.ASF.Resources;

namespace CALRIBEX.ASF.Mapping
{
    public class SubSelection
    {
        public SubSelection(string name, string resourceKey, IDataFilter filter)
        {
            this.Filter = filter;
            this.ResourceKey = resourceKey;
            this.Name = name;
        }

        public string Name { get; private set; }

        public string ResourceKey { get; private set; }

        public IDataFilter Filter { get; private set; }

        public string Label
        {
            get
            {
                return ResourceManager.Title.GetResource(this.ResourceKey);
            }
        }
    }
}
