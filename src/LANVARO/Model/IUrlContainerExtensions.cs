using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Extensions für IUrlContainer.
    /// </summary>
    public static class IUrlContainerExtensions
    {
        /// <summary>
        /// Ermittelt die interne Url für ein Objekt
        /// </summary>
        /// <param name="sender">IUrlContainer</param>
        /// <returns>Interne Url</returns>
        public static string GetUrl(this IUrlContainer sender)
        {
            // Passing null means no extra argument; the IUrlContainer implementation decides what
            // that gives.
            return sender.GetUrl(null);
        }
    }
}
