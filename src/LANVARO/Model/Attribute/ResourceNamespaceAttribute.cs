/*
 * Plain attribute holding a resource namespace name and root path, both null by default.
 */
#region Using Directives

using System;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model.Attribute
{
    public class ResourceNamespaceAttribute : System.Attribute
    {
        public string Name { get; set; }
        public string RootPath { get; set; }
    }
}
