/*
 * Adapter exception built without arguments, whose Message is always the translated
 * no-configuration-adapter text.
 */
namespace CALRIBEX.LANVARO.Adapter
{
    using CALRIBEX.LANVARO.Resources;

    public class NoConfigurationAdapterAvailableException : AdapterException
    {
        public NoConfigurationAdapterAvailableException()
            : base() { }

        public override string Message
        {
            get
            {
                return ApplicationTranslation.NoConfigurationAdapterAvailable;
            }
        }
    }
}
