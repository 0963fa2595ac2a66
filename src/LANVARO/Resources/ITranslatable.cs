namespace CALRIBEX.LANVARO.Resources
{
    /// <summary>
    /// Implements the Translation behavior.
    /// </summary>
    public interface ITranslatable
    {
        /// <summary>
        /// Gets the Resource key to identify the translation.
        /// </summary>
        /// <remarks>
        /// This Translateable object is behaves as readonly object after the first time access this Property.
        /// The Resourcekey is generated one On Stage of Lifetime.
        /// If you access for the first time before translate is called you will get a normal string for further use.
        /// </remarks>
        string ResourceKey { get; }

    }

}
