/*
 * Application initializer whose Initialize is empty, so running it changes nothing.
 */
namespace CALRIBEX.LANVARO.Mapping
{
    public class MappingStoreInitializer : IApplicationInitializer
    {
        #region IApplicationInitializer Members

        public void Initialize()
        {
        }

        #endregion
    }
}
