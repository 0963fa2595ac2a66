/*
 * Keeps the hosting environment passed to its constructor in a private field.
 */
using Microsoft.AspNetCore.Hosting;

namespace CALRIBEX.LANVARO 
{
    public class DeviceInfo {
        IHostingEnvironment _environment;

        public DeviceInfo (IHostingEnvironment environment) {
            _environment = environment;

        }
    }

}
