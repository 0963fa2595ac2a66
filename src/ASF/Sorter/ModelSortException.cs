using CALRIBEX.ASF.Model;

namespace CALRIBEX.ASF.Sorter
{
    /// <summary>
    /// A model sort exception.
    /// </summary>
    public class ModelSortException : ModelException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="T:CALRIBEX.ASF.Sorter.ModelSortException"/> class.
        /// </summary>
        /// <param name="message">Message.</param>
        public ModelSortException(string message) : base(message)
        {
        }
    }
}
