/*
 * Marker attribute, at most one per assembly, carrying no data.
 */
using System;
using System.Reflection;

namespace CALRIBEX.LANVARO.Model.Attribute {
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public class ModelAssemblyAttribute : System.Attribute {


    }

}
