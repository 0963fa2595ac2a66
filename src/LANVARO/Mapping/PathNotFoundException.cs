namespace CALRIBEX.LANVARO.Mapping
{
    /// <summary>
    /// Raised when a path names an item that is not in the model.
    /// </summary>
    public class PathNotFoundException : MappingException
    {
        public PathNotFoundException(string path)
            : base(string.Format("The path '{0}' does not exist in the model", path))
        {
            this.Path = path;
        }

        public string Path { get; private set; }
    }
}
