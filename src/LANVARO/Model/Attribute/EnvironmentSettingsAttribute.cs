using System;

namespace CALRIBEX.LANVARO.Model.Attribute
{
    /// <summary>
    /// Mark application specific class that extends EnvironmentSettingsAttribute to declare as
    /// environment settings holder.
    /// </summary>
    public class EnvironmentSettingsAttribute : MappingBaseAttribute
    {
    }
}
