using System;

namespace CALRIBEX.LANVARO.Model.Attribute
{
    /// <summary>
    /// Mark data structure elements such as records, references and collections within
    /// object entity class with this attribute to declare as
    /// imported data structure elements.
    /// </summary>
    public class ImportAttribute : MappingBaseAttribute
    {
    }
}
