/*
 * Attaches an artwork URL to a class, method or property. Each Apply overload copies the same Url
 * onto the Artwork field of the class, value item or method mapping it is given.
 */
using CALRIBEX.ASF.Mapping;
using System;
namespace CALRIBEX.ASF.Model.Attribute
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property)]
    public class ArtworkAttribute : ChainedMappingAttribute
    {
        public ArtworkAttribute(string url)
        {
            Url = url;
        }

        public string Url { get; private set; }

        public override void Apply(Class instance)
        {
            instance.Artwork = Url;
        }

        public override void Apply(ValueItem instance)
        {
            instance.Artwork = Url;
        }

        public override void Apply(MethodMapping instance)
        {
            instance.Artwork = Url;
        }
    }
}
