/*
 * Represents the caller's identity and rights, built from an AuthenticationToken and kept in the
 * application cache as Current. The constructor resolves the account through KeyIssuerStore and
 * the access profile through the mapping's security, and the Can methods combine pointer read or
 * write flags with that profile. Ensure methods turn a failed Can check into
 * NotAuthorizedException, but only for signed-in users. Without a cached context, Current returns
 * a shared anonymous Default with an empty AccessProfile.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Security.Principal;
using System.Linq;
using System.Linq.Dynamic;
using System.Linq.Dynamic.Core;

using CALRIBEX.LANVARO.Security.AccessPolicy;
using CALRIBEX.LANVARO.Security.Principal;
using CALRIBEX.LANVARO.Mapping;
using CALRIBEX.LANVARO.Model.DataFilter;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Security.KeyIssuer;

namespace CALRIBEX.LANVARO.Security {
	public class UserContext {

		/// <summary>
		/// Anonymous fallback: no Account, so IsSignedIn is false, and an empty AccessProfile.
		/// </summary>
		static UserContext Default = new UserContext(null);

		internal static UserContext SetContext(AuthenticationToken authenticationKey) {

			UserContext context;

			// A null token or an empty Token caches null, which makes Current fall back to
			// Default; the method then returns null, not Default.
			if (authenticationKey == null || string.IsNullOrEmpty(authenticationKey.Token))
				context = null;
			else
				context = new UserContext(authenticationKey);

			Current = context;

			return context;
		}

		public bool HasProfile(string name) {

			// False for anonymous callers before the account's profiles are read.
			return IsSignedIn && Account.GetProfiles().Contains(name);

		}

		public static UserContext Current {
			get {

				// Reads whatever UserContext SetContext last stored in Application.Current.Cache;
				// how widely that cache is shared is decided by the cache, not here.
				var value = Application.Current.Cache.GetValue<UserContext>();

				if (value != null)
					return value;


				return Default;

			}
			private set {

				Application.Current.Cache.SetValue<UserContext>(value);

			}
		}

		private UserContext(AuthenticationToken token) {

			if (token != null) {

				var profile = KeyIssuerStore.GetSigninInformation(token);

				// Issuer is the token scheme, e.g. "Bearer" from "Bearer abc".
				Issuer = token.Type;

				Account = profile;

				// Runs even when no account was found, so GetAccessProfile receives null in that
				// case.
				_accessProfile = Application.Current.Mapping.Security.GetAccessProfile(Account);

				// The thread principal is replaced only when an account was resolved.
				if (Account != null)
					Thread.CurrentPrincipal = new System.Security.Principal.GenericPrincipal(new Security.Principal.Identity(Account), null);

			}
			else
				_accessProfile = new AccessProfile();

		}


		public string Issuer {
			get;
			private set;
		}

		public ISecurityProfile Account {
			get;
			private set;
		}

		AccessProfile _accessProfile;
		public AccessProfile Profile {
			get { return _accessProfile; }
		}

		public bool IsSignedIn {
			// A found account is not enough; IsAllowedLogin must also pass.
			get { return Account != null && Account.IsAllowedLogin(); }
		}

		public bool IsAccessible(ContentPointer pointer) {

			// Pointers that are not stored or have no identifier count as accessible; otherwise
			// the secured query must return the row with that ID.
			if (!pointer.IsStored)
				return true;

			if (!pointer.HasIdentifier)
				return true;

			// The ID is passed as Dynamic LINQ parameter @0 rather than spliced into the string.
			var query = SecuredEntityStore.Query(pointer).Where("ID = @0", pointer.Identifier);

			return (query.Count() > 0);

		}

		public IEnumerable<IDataFilter> GetFilters(ContentPointer pointer) {

			return _accessProfile.GetFilters(pointer);

		}

		public IEnumerable<SubSelection> GetSubSelections(ContentPointer pointer) {

			return _accessProfile.GetSubSelections(pointer);

		}

		public IDataFilter GetSubSelection(ContentPointer pointer, string name) {

			var subs = GetSubSelections(pointer);

			if (subs != null) {

				// Names match case-insensitively with invariant culture; only the first match is
				// used, and a filter that cannot apply to the pointer yields null.
				var filter = subs.Where(i => String.Equals(name, i.Name, StringComparison.InvariantCultureIgnoreCase))
					.Select(i => i.Filter).FirstOrDefault();

				if (filter != null && filter.CanApply(pointer))
					return filter;

			}

			return null;

		}

		public bool CanAccessAPI(Type t) {

			return _accessProfile.IsAllowedAPI(t);
		}

		public bool CanCustomExport(ContentPointer pointer) {
			return pointer.IsCollectionPointer && _accessProfile.IsAllowed(pointer, "Export");
		}

		public bool CanAccessSettings() {
			return _accessProfile.IsAllowedFeature("LANVARO.Settings");
		}

		public bool CanViewTimeline(ContentPointer pointer) {
			return _accessProfile.IsAllowed(pointer, "Timeline.View");
		}

		public bool CanCommentToTimeline(ContentPointer pointer) {
			return _accessProfile.IsAllowed(pointer, "Timeline.Comment");
		}

		public bool CanArchive(ContentPointer pointer) {
			// Archive, unarchive, import and delete check only NavigationClass.CanWrite, while
			// insert and update check Mapping and NavigationMapping.
			return pointer.NavigationClass.CanWrite && _accessProfile.IsAllowed(pointer, "Archive");
		}

		public bool CanUnArchive(ContentPointer pointer) {
			return pointer.NavigationClass.CanWrite && _accessProfile.IsAllowed(pointer, "UnArchive");
		}

		public bool CanImport(ContentPointer pointer) {
			return pointer.NavigationClass.CanWrite && _accessProfile.IsAllowed(pointer, "Import");
		}

		public bool CanInsert(ContentPointer pointer) {

			if (pointer.Mapping.CanWrite &&
					pointer.NavigationMapping.CanWrite &&
					_accessProfile.IsAllowed(pointer, ApplicationAction.Create)) {

				return true;

			}

			return false;
		}

		public bool CanInsertAny(ContentPointer pointer) {

			if (CanInsert(pointer))
				return true;

			// If the pointer's own class cannot be inserted, each derived class from
			// GetDerivedTypes is tried, returning true on the first that can.
			foreach (Class derivedClass in pointer.Mapping.GetDerivedTypes(false, true)) {

				ContentPointer derivedPointer = derivedClass.GetPointer();

				if (CanInsert(derivedPointer))
					return true;

			}

			return false;

		}

		public bool CanUpdate(ContentPointer pointer) {
			return
				pointer.Mapping.CanWrite &&
				pointer.NavigationMapping.CanWrite &&
				_accessProfile.IsAllowed(pointer, ApplicationAction.Update);

		}

		public bool CanRead(ContentPointer pointer) {

			//  There's someone accessing a new empty pointer, only insert is needed

			if (pointer.IsEmptyIdentifier)
				return CanInsert(pointer);

			return
				pointer.Mapping.CanRead &&
				pointer.NavigationMapping.CanRead &&
				_accessProfile.IsAllowed(pointer, ApplicationAction.Read);

		}

		/// <summary>
		/// Same split as CanRead: an empty identifier checks insert rights, any other checks update
		/// rights.
		/// </summary>
		public bool CanWrite(ContentPointer pointer) {

			if (pointer.IsEmptyIdentifier)
				return CanInsert(pointer);

			return CanUpdate(pointer);

		}

		public bool CanDelete(ContentPointer pointer) {

			return
					pointer.NavigationClass.CanWrite && _accessProfile.IsAllowed(pointer, ApplicationAction.Delete);

		}

		/// <summary>
		/// Only method mappings can be executed; any other mapping type is refused before the
		/// profile is asked.
		/// </summary>
		public bool CanExecute(ContentPointer pointer) {

			return
					pointer.MappingType == MappingType.Method && _accessProfile.IsAllowed(pointer, ApplicationAction.Execute);

		}

		public void EnsureSignedIn() {

			if (!IsSignedIn)
				throw new NotAuthenticatedException();

		}

		public void EnsureCanAccessAPI(Type t) {

			// As in each Ensure method from here on, nothing is checked when no one is signed in,
			// so callers needing a signed-in user must also call EnsureSignedIn.
			if (IsSignedIn)
				if (!CanAccessAPI(t))
					throw new NotAuthorizedException("No access to API");

		}

		public void EnsureAccessible(ContentPointer pointer) {

			if (IsSignedIn)
				if (!IsAccessible(pointer))
					throw new NotAuthorizedException("No access to object");
		}

		public void EnsureCanCustomExport(ContentPointer pointer) {

			if (IsSignedIn)
				if (!CanCustomExport(pointer))
					throw new NotAuthorizedException("No access to export");
		}

		public void EnsureCanArchive(ContentPointer pointer) {

			if (IsSignedIn)
				if (!CanArchive(pointer))
					throw new NotAuthorizedException("No access to archive");
		}

		public void EnsureCanUnArchive(ContentPointer pointer) {

			if (IsSignedIn)
				if (!CanUnArchive(pointer))
					throw new NotAuthorizedException("No access to unarchive");
		}


		public void EnsureCanImport(ContentPointer pointer) {

			if (IsSignedIn)
				if (!CanImport(pointer))
					throw new NotAuthorizedException("No access to import");
		}

		public void EnsureCanInsert(ContentPointer pointer) {

			if (IsSignedIn)
				if (!CanInsert(pointer))
					throw new NotAuthorizedException("No access to insert");
		}

		public void EnsureCanUpdate(ContentPointer pointer) {

			if (IsSignedIn)
				if (!CanUpdate(pointer))
					throw new NotAuthorizedException("No access to update");

		}

		public void EnsureCanWrite(ContentPointer pointer) {

			if (IsSignedIn)
				if (!CanWrite(pointer))
					throw new NotAuthorizedException("No access to update");

		}

		public void EnsureCanRead(ContentPointer pointer) {

			if (IsSignedIn)
				if (!CanRead(pointer))
					throw new NotAuthorizedException("No access to read");

		}

		public void EnsureCanDelete(ContentPointer pointer) {

			if (IsSignedIn)
				if (!CanDelete(pointer))
					throw new NotAuthorizedException("No access to delete");

		}

		public void EnsureCanExecute(ContentPointer pointer) {

			if (IsSignedIn)
				if (!CanExecute(pointer))
					throw new NotAuthorizedException("No access to execute");

		}

	}

}
