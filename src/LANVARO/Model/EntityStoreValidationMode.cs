namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// Members carry explicit numbers, so reordering them leaves each stored value unchanged.
    /// </summary>
    public enum EntityStoreValidationMode
    {
        /// <summary>
        /// This mode will only look at the structure of the Entity Store (for example: does the parent exist in the store). no attributes will be checked
        /// </summary>
        Tree = 0,


    /// <summary>
    /// will check all attributes for all available Entities
    /// </summary>
    Instance = 1,

        None = 2
    }

}
