using System;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.Attribute;
using Newtonsoft.Json;

namespace CALRIBEX.LANVARO.Mapping {

	/// <summary>
	/// Contains some useful extension methods to the mapping objects.
	/// </summary>
	public static class MappingExtensions {

		/// <summary>
		/// Gets a mapping by its entity type, from the policy.
		/// </summary>
		public static Class GetMapping(this Type sender) {
			return Application.Current.Mapping.Model.GetMapping(sender);
		}

		/// <summary>
		/// Gets the mapping of the entity's type.
		/// </summary>
		public static Class GetMapping(this IEntity sender) {
			return sender.GetType().GetMapping();
		}

		/// <summary>
		/// Gets a pointer for the entity.
		/// </summary>
		public static ContentPointer GetPointer(this IEntity sender) {
			// A null entity gives a null pointer instead of throwing.
			if (sender == null)
				return null;

			// The mapping is looked up for the store type of the entity rather than its runtime
			// type, so subtypes resolve to the mapping that stores them.
			return
				LANVARO.Model.EntityStore
					.GetStoreType(sender.GetType())
					.GetMapping()
					.GetPointer()
					.GetPointer(sender.ID);
		}

		/// <summary>
		/// Gets a pointer for the poco.
		/// THis byoasses checking class accessibility rights.
		/// </summary>
		public static ContentPointer GetPointer(this IPoco sender) {
			if (sender == null)
				return null;

			// Uses the runtime type directly, with no store type lookup.
			return
				sender
					.GetType()
					.GetMapping()
					.GetPointer()
					.GetPointer(sender.ID);
		}
	}
}
