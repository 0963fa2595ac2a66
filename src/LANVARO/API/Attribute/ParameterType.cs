namespace CALRIBEX.LANVARO.API.Attribute
{
    /// <summary>
    /// Where an API parameter is read from.
    /// </summary>
    public enum ParameterType
    {
        Header,
        QueryString
    }
}
