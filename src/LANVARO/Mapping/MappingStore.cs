using System;
using System.Collections.Generic;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.Attribute;
using System.Reflection;
using System.Linq;
using CALRIBEX.LANVARO.Diagnostics;
using Module = CALRIBEX.LANVARO.Module.Module;
using CALRIBEX.LANVARO.API;

namespace CALRIBEX.LANVARO.Mapping {

	/// <summary>
	/// An assembly mapping as described in the policy.
	/// </summary>
	public class AssemblyInformation {

		/// <summary>
		/// The name of the assembly
		/// </summary>
		[DefaultOutput]
		public string Name { get; set; }

		/// <summary>
		/// The version of the assembly
		/// </summary>
		[DefaultOutput]
		public string Version { get; set; }
	}

	/// <summary>
	/// Maps an API to the request path it is served on
	/// </summary>
	public class ApiItemMapping {

		public ApiItemMapping (IApi api, string requestPath) {
			Api = api;
			RequestPath = requestPath;
		}

		public IApi Api { get; private set; }
		public string RequestPath { get; private set; }
	}

	/// <summary>
	/// An item in the user configuration file that defines the type and value of an access policy
	/// </summary>
	public class AccessPolicyConfigurationItem {

		/// <summary>
		/// Gets or sets the type of the policy
		/// </summary>
		public Type Policy { get; set; }

		/// <summary>
		/// Gets or sets the policy name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// GEts or sets the title
		/// </summary>
		public string Title { get; set; }
	}

	/// <summary>
	/// Mapping information for a package type.
	/// </summary>
	public class PackageInfo {
		/// <summary>
		/// The label/display name of the package.
		/// </summary>
		public string Label { get; set; }

		/// <summary>
		/// The name of the package type.
		/// </summary>
		public string TypeName { get; set; }

		/// <summary>
		/// The actual runtime type
		/// </summary>
		public Type Type { get; set; }
	}


	/// <summary>
	/// Contains the dashboard content provider related to configuration.
	/// </summary>
	public class DashboardContentProviderConfiguration {

		/// <summary>
		/// CReates a new mapping configuration
		/// </summary>
		public DashboardContentProviderConfiguration(IDashboardContentProvider provider) {
			this.Provider = provider;
			this.Profiles = new List<string>();
		} // DashboardContentProviderConfiguration() {

		/// <summary>
		/// CReates a new mapping configuration
		/// </summary>
		public DashboardContentProviderConfiguration(IDashboardContentProvider provider, IEnumerable<string> profiles) {
			this.Provider = provider;
			this.Profiles = new List<string>();
			this.Profiles.AddRange(profiles);
		} // DashboardContentProviderConfiguration() {

		/// <summary>
		/// Gets or sets the provider
		/// </summary>
		public IDashboardContentProvider Provider { get; private set; }

		/// <summary>
		/// Gets a list of profiles
		/// </summary>
		public List<string> Profiles { get; private set; }
	}

	/// <summary>
	/// Mapping information for a widget
	/// </summary>
	public class WidgetSetting {

		public WidgetSetting(Type servedType, string name, string url) {
			this.Name = name;
			this.ServedType = servedType;
			this.Url = url;
		}

		public WidgetSetting (Type servedType, string name, string url, string propertyContext, bool handlesSubGraph) 
			: this(servedType, name, url) {

			this.PropertyContext = propertyContext;
			this.HandlesSubGraph = handlesSubGraph;
		}

		/// <summary>
		/// Gets whether this widget handles sub graphs
		/// </summary>
		public bool HandlesSubGraph { get; private set; }

		/// <summary>
		/// Gets the property context
		/// </summary>
		public string PropertyContext { get; private set; }

		/// <summary>
		/// Gets the (display) name of the widget
		/// </summary>
		public string Name { get; private set; }

		/// <summary>
		/// Gets the type served by the widget.
		/// </summary>
		public Type ServedType { get; private set; }

		/// <summary>
		/// Gets mapping url
		/// </summary>
		public string Url { get; private set; }
	}

	/// <summary>
	/// Provides some static helper methods for the policy and mapping
	/// models.
	/// </summary>
	public class MappingStore {

		/// <summary>
		/// Gets the mapping url for the resource in the assembly
		/// </summary>
		public static string GetEmbeddedResourceUrl(Assembly assembly, string relativePath) {
			string name = assembly.GetFullName();

			// Strips at most one each of "~", "/" and "\" in that order, so "~/img/a.png" becomes
			// "img/a.png" and the result is "<assembly full name>/img/a.png" in lower case.
			if (relativePath.StartsWith("~"))
				relativePath = relativePath.Substring(1);

			if (relativePath.StartsWith("/"))
				relativePath = relativePath.Substring(1);

			if (relativePath.StartsWith(@"\"))
				relativePath = relativePath.Substring(1);

			return string.Format("{0}/{1}", name, relativePath).ToLower();
		}
		/// <summary>
		/// Returns a value indicating if the path value is valid
		/// </summary>
		public static bool Exists(Path path) {
			// Existence is tested by navigating and catching PathNotFoundException; other
			// exceptions from navigation still propagate.
			try {
				Application.Current.Mapping.Model.NavigateTo(path);
				return true;
			} catch (PathNotFoundException) {
				return false;
			}
		}

		/// <summary>
		/// Returns the type of an entity by a path.
		/// </summary>
		public static Type GetEntityType(Path path) {
			try {
				Class mapping = Application.Current.Mapping.Model.GetMapping(path);

				// A path that resolves without a mapping and a path that is not found both give
				// null.
				if (mapping != null)
					return mapping.ContentType;

				return null;
			} catch (PathNotFoundException) {
				return null;
			}
		}

		/// <summary>
		/// Returns a value indicating if the path value is valid
		/// </summary>
		public static bool Exists(Type t, Path path) {
			// Checked first because GetMapping would otherwise be asked for a type the model does
			// not hold.
			if (!IsTypeLoaded(t))
				return false;

			Class mapping = t.GetMapping();

			try {
				mapping.NavigateTo(path);
			} catch (PathNotFoundException) {
				return false;
			}

			return true;
		}

		/// <summary>
		/// Gets the type of the property on the path.
		/// </summary>
		public static Type GetPropertyType(Type type, Path path) {
			// Unlike Exists, a missing path here throws PathNotFoundException to the caller.
			Class mapping = type.GetMapping();
			return mapping.NavigateTo(path).ContentType;
		}

		/// <summary>
		/// Indicates whether the instance is valid and can be saved.
		/// This checks the validation and storing of the object.
		/// </summary>
		public static bool IsInstanceValid(IEntity entity) {
			return MappingStore.IsInstanceValid(entity, Path.Empty);
		}
		/// <summary>
		/// Indicates whether the instance is valid and can be saved.
		/// This checks the validation and storing of the object.
		/// </summary>
		public static bool IsInstanceValid(IEntity entity, Path path) {
			var mode = ValidationMode.Update;

			// An entity whose ID is still empty has not been stored yet, so it is validated as an
			// insert; any other ID is validated as an update.
			if (entity.ID == Guid.Empty)
				mode = ValidationMode.Insert;

			// The true argument is passed to GetValue on the mapping when reading the value at the
			// path; with Path.Empty this validates the entity at the root.
			object subEntity = entity
				.GetType()
				.GetMapping()
				.GetValue(entity, path, true);

			return EntityStore
				.Validate(subEntity,
					mode,
					EntityStoreValidationMode.Instance).IsValid;
		}

		/// <summary>
		/// Gets whether a type is loaded into the model.
		/// </summary>
		public static Boolean IsTypeLoaded(Type entityType) {
			return Application.Current.Mapping.Model.IsTypeLoaded(entityType);
		}

		/// <summary>
		/// Gets whether a type is loaded into the model.
		/// </summary>
		public static Boolean IsTypeLoaded<T>() {
			return IsTypeLoaded(typeof(T));
		}

		/// <summary>
		/// Gets whether a type is loaded into the model.
		/// </summary>
		public static Boolean IsStoreTypeLoaded(Type entityType) {
			return IsTypeLoaded(EntityStore.GetStoreType(entityType));
		}

		/// <summary>
		/// Indicates whether the mapping has derived types in the policy.
		/// If includeAbstract is true, any mapping that inherits from this mapping will
		/// be returned.
		/// </summary>
		public static bool HasDerivedTypes(Class mapping, bool includeAbstract, bool applyUserAccessibility) {
			// Count() runs the whole query; with includeAbstract false, abstract subclasses do not
			// count.
			return GetDerivedTypes(mapping, includeAbstract, applyUserAccessibility).Count() > 0;
		}

		/// <summary>
		/// Indicates whether the mapping has derived types in the policy that are 'storable'.
		/// If includeAbstract is true, any mapping that inherits from this mapping will
		/// be returned.
		/// </summary>
		public static bool HasStorableDerivedTypes(Class mapping, bool includeAbstract, bool applyUserAccessibility) {
			// Recurses through each derived mapping so a persistent type anywhere below counts,
			// even under non-persistent intermediates. Derived types already include all
			// generations, so subtrees are visited more than once.
			foreach (Class derivedMapping in GetDerivedTypes(mapping, includeAbstract, applyUserAccessibility)) {
				if (derivedMapping.IsPersistent)
					return true;

				if (HasStorableDerivedTypes(derivedMapping, includeAbstract, applyUserAccessibility)) {
					return true;
				}

			}
			return false;
		}

		/// <summary>
		/// Indicates whether the type/class has subtypes/subclasses of this type implemented in the policy.
		/// It only makes sense to check (hardcoded) base classes because new subclasses could have been 
		/// added in the meantime.
		/// </summary>
		public static bool IsImplemented(Type t) {
			if (!IsTypeLoaded(t))
				return false;

			// Abstract subtypes count and user accessibility is ignored, so the answer does not
			// depend on the current user.
			return GetDerivedTypes(Application.Current.Mapping.Model.GetMapping(t), true, false).Count() > 0;
		}

		/// <summary>
		/// Indicates whether the type/class has subtypes/subclasses of this type implemented in the policy.
		/// It only makes sense to check (hardcoded) base classes because new subclasses could have been 
		/// added in the meantime.
		/// </summary>
		public static bool IsImplemented<T>() {
			return IsImplemented(typeof(T));
		}

		/// <summary>
		/// Indicates whether the mapping has derived types in the policy.
		/// If includeAbstract is true, any mapping that inherits from this mapping will
		/// be returned.
		/// </summary>
		public static bool HasDerivedTypes<T>(bool includeAbstract, bool applyUserAccessibility) {
			return GetDerivedTypes(typeof(T).GetMapping(), includeAbstract, applyUserAccessibility).Count() > 0;
		}

		/// <summary>
		/// Gets the label for a path
		/// </summary>
		public static string GetLabel(Type type, Path path) {
			Class mapping = type.GetMapping();
			return mapping.NavigateTo(path).Label;
		}

		/// <summary>
		/// Returns a list of derived mappings in the policy.
		/// Only the first generation of derived types will be returned.
		/// If includeAbstract is true, any mapping that inherits from this mapping will
		/// be returned.
		/// </summary>
		public static IEnumerable<Class> GetDerivedTypes(Class mapping, bool includeAbstract, bool applyUserAccessibility) {
			// Despite the summary, every mapping whose type inherits from the given one is
			// returned, not only direct children; the mapping itself is excluded. Results are
			// ordered by inheritance distance, nearest first, and the query runs lazily on each
			// enumeration.
			if (includeAbstract)
				return
					from Class i in
						Application.Current.Mapping.Model.GetModel(applyUserAccessibility)
					where i.ContentType.Inherits(mapping.ContentType) && i.ContentType != mapping.ContentType
					orderby i.ContentType.AmountOfBaseClasses(mapping.ContentType)
					select i;
			else
				return from Class i in Application.Current.Mapping.Model.GetModel(applyUserAccessibility)
					   where !i.IsAbstract && i.ContentType.Inherits(mapping.ContentType) && i.ContentType != mapping.ContentType
					   orderby i.ContentType.AmountOfBaseClasses(mapping.ContentType)
					   select i;
		}

		/// <summary>
		/// Returns a list of base mappings (inherited) in the policy.
		/// Only the first generation of base types will be returned, as it's then
		/// recursive.
		/// </summary>
		public static IEnumerable<Class> GetBaseTypes(Class mapping, bool includeAbstract, bool applyUserAccessibility) {
			// Returns every ancestor mapping in the model, ordered by distance from the given
			// type, nearest first; the type itself is excluded.
			if (includeAbstract)
				return
					from Class i in
						Application.Current.Mapping.Model.GetModel(applyUserAccessibility)
					where mapping.ContentType.Inherits(i.ContentType) && i.ContentType != mapping.ContentType
					orderby mapping.ContentType.AmountOfBaseClasses(i.ContentType)
					select i;
			else
				return from Class i in Application.Current.Mapping.Model.GetModel(applyUserAccessibility)
					   where !i.IsAbstract && mapping.ContentType.Inherits(i.ContentType) && i.ContentType != mapping.ContentType
					   orderby mapping.ContentType.AmountOfBaseClasses(i.ContentType)
					   select i;
		}

		#region Paths

		private static Type GetType(Path path) {
			return Application.Current.Mapping.Model.GetType(path);
		}

		/// <summary>
		/// Gets the policy path in which the entity is stored.
		/// </summary>
		public static Path GetPath(IEntity sender) {

			// The path is built by parsing the entity ID as a content pointer and converting its
			// text to a Path.
			return (Path)ContentPointer.Parse(sender.ID.ToString()).ToString();
		}

		/// <summary>
		/// Gets the policy path in which the entity type is stored.
		/// </summary>
		public static Path GetPath(Type sender) {
			// A type path always has two parts: the assembly quick name and the type name without
			// namespace.
			string quickName = sender.Assembly.GetQuickName();
			return new Path(new string[] { quickName, sender.Name });
		}

		#endregion Paths

		/// <summary>
		/// Validates the model.
		/// If invalid, a ModelValidationException will be raised.
		/// </summary>
		public static void Validate() {
			CALRIBEX.LANVARO.Model.Validator.ModelValidationResult result = CALRIBEX.LANVARO.Model.Validator.Validator.Validate();

			// The exception is logged as critical before being thrown so the failure is recorded
			// even if a caller swallows it.
			if (result.HasErrors) {
				CALRIBEX.LANVARO.Model.Validator.ModelValidationException exception = new CALRIBEX.LANVARO.Model.Validator.ModelValidationException(result.Errors);
				Logging.TraceCritical(typeof(MappingStore), exception);
				throw exception;
			}
		}
	} // MappingStore {
} // CALRIBEX.LANVARO.Mapping {
