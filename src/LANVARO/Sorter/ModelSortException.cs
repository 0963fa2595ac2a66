/*
 * Model error thrown when sort definitions conflict, such as a class added twice.
 */
using CALRIBEX.LANVARO.Model;

namespace CALRIBEX.LANVARO.Sorter {
	public class ModelSortException : ModelException {

		public ModelSortException(string message) : base(message) {

		}

	}

}
