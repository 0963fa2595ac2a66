using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Sorter
{
    /// <summary>
    /// Orders the classes of the model and the properties and relations within a class.
    /// </summary>
    public interface IClassComparer
    {
        int Compare(Property x, Property y);

        int Compare(Relation x, Relation y);

        int Compare(Class x, Class y);
    }
}
