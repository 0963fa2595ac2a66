/*
 * Marker attribute for interfaces and classes; it carries no data.
 */
using System;

namespace CALRIBEX.LANVARO.Model.Attribute {
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
    public class ModelContextImportAttribute : System.Attribute {

    }
}
