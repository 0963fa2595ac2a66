/*
 * Holds the signed-in account for the current request and answers permission questions about
 * content pointers. SetContext builds a context from an authentication token and stores it in the
 * application cache; Current reads it back, falling back to a shared default with no account. Each
 * Can method combines the mapping's read or write flags with the access profile chosen at
 * construction, and each Ensure method turns a failed check into NotAuthorizedException. Query
 * filters and named sub-selections also come from that access profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using CALRIBEX.ASF.Mapping;
using CALRIBEX.ASF.Security.AccessPolicy;
using CALRIBEX.ASF.Security.KeyIssuer;
using CALRIBEX.ASF.Security.Principal;
using System.Linq.Dynamic;
using CALRIBEX.ASF.Model;
using CALRIBEX.ASF.Model.DataFilter;

namespace CALRIBEX.ASF.Security
{
    public class UserContext
    {
        #region Fields

        /// <summary>
        /// Fallback used whenever the cache holds no context; built with a null token, so it has no
        /// account and an empty AccessProfile.
        /// </summary>
        private static UserContext Default = new UserContext(null);

        /// <summary>
        /// Chosen once in the constructor and used by every Can method and by the filter and
        /// sub-selection lookups.
        /// </summary>
        private AccessProfile _accessProfile;

        #endregion Fields

        #region Properties

        public ISecurityProfile Account { get; private set; }

        /// <summary>
        /// True only with an account whose IsAllowedLogin returns true; every Ensure method except
        /// EnsureSignedIn checks only when this is true.
        /// </summary>
        public bool IsSignedIn
        {
            get
            {
                return Account != null && Account.IsAllowedLogin();
            }
        }

        public static UserContext Current
        {
            get
            {
                var context = Application.Current.Cache.GetValue<UserContext>();

                // A null entry, including the null SetContext stores for an empty token, yields
                // Default.
                return context != null ? context : Default;
            }
            private set
            {
                Application.Current.Cache.SetValue<UserContext>(value);
            }
        }

        #endregion Properties

        #region Methods

        public bool CanArchive(ContentPointer pointer)
        {
            // Archive, delete and import test the navigation class's write flag, while insert,
            // update and read test both the mapping and the navigation mapping.
            return pointer.NavigationClass.CanWrite && _accessProfile.IsAllowed(pointer, "Archive");
        }

        public bool CanDelete(ContentPointer pointer)
        {
            return pointer.NavigationClass.CanWrite && _accessProfile.IsAllowed(pointer, ApplicationAction.Delete);
        }

        public bool CanExecute(ContentPointer pointer)
        {
            // Only method mappings can be executed; any other mapping type returns false without
            // consulting the profile.
            return pointer.MappingType == MappingType.Method && _accessProfile.IsAllowed(pointer, ApplicationAction.Execute);
        }

        public bool CanExport(ContentPointer pointer)
        {
            // Export is refused outright only when the model has no exporters for the pointer and
            // it is not a collection pointer; otherwise the profile decides.
            if (!Application.Current.Mapping.Model.HasExporters(pointer) && !pointer.IsCollectionPointer)
            {
                return false;
            }

            return _accessProfile.IsAllowed(pointer, "Export");
        }

        public bool CanInsert(ContentPointer pointer)
        {
            if (pointer.Mapping.CanWrite && pointer.NavigationMapping.CanWrite && _accessProfile.IsAllowed(pointer, ApplicationAction.Create))
            {
                return true;
            }

            return false;
        }

        public bool CanInsertAny(ContentPointer pointer)
        {
            if (CanInsert(pointer))
            {
                return true;
            }

            // Each derived type from MappingStore gets its own pointer and the same insert check;
            // the first one that passes returns true.
            foreach (var subType in MappingStore.GetDerivedTypes(pointer.Mapping, false, true))
            {
                var subTypePointer = subType.GetPointer();

                if (CanInsert(subTypePointer))
                {
                    return true;
                }
            }

            return false;
        }

        public bool CanRead(ContentPointer pointer)
        {
            // A pointer with no identifier stands for an object not yet created, so reading it is
            // allowed exactly when inserting is.
            if (pointer.IsEmptyIdentifier)
            {
                return CanInsert(pointer);
            }

            return pointer.Mapping.CanRead && pointer.NavigationMapping.CanRead && _accessProfile.IsAllowed(pointer, ApplicationAction.Read);
        }

        public bool CanWrite(ContentPointer pointer)
        {
            // For a new object writing means inserting; for an existing one it means updating.
            if (pointer.IsEmptyIdentifier)
            {
                return CanInsert(pointer);
            }

            return CanUpdate(pointer);
        }

        public bool CanImport(ContentPointer pointer)
        {
            if (pointer.NavigationClass.CanWrite && _accessProfile.IsAllowed(pointer, "Import"))
            {
                return true;
            }
            return false;
        }

        public bool CanUpdate(ContentPointer pointer)
        {
            return pointer.Mapping.CanWrite && pointer.NavigationMapping.CanWrite && _accessProfile.IsAllowed(pointer, ApplicationAction.Update);
        }

        public void EnsureAccessible(ContentPointer pointer)
        {
            // Throws only for a signed-in user; with no account the check is skipped and the call
            // returns normally, as in the other Ensure methods. EnsureSignedIn is the one that
            // throws for a caller not signed in.
            if (IsSignedIn && !IsAccessible(pointer))
            {
                throw new NotAuthorizedException("No access to object");
            }
        }

        public void EnsureSignedIn()
        {
            if (IsSignedIn == false)
            {
                throw new NotAuthenticatedException();
            }
        }

        public void EnsureCanDelete(ContentPointer pointer)
        {
            if (IsSignedIn && !CanDelete(pointer))
            {
                throw new NotAuthorizedException("No access to delete");
            }
        }

        public void EnsureCanArchive(ContentPointer pointer)
        {
            if (IsSignedIn && !CanArchive(pointer))
            {
                throw new NotAuthorizedException("No access to archive");
            }
        }

        public void EnsureCanExecute(ContentPointer pointer)
        {
            if (IsSignedIn && !CanExecute(pointer))
            {
                throw new NotAuthorizedException("No access to execute");
            }
        }

        public void EnsureCanExport(ContentPointer pointer)
        {
            if (IsSignedIn && !CanExport(pointer))
            {
                throw new NotAuthorizedException("No access to export");
            }
        }

        public void EnsureCanInsert(ContentPointer pointer)
        {
            if (IsSignedIn && !CanInsert(pointer))
            {
                throw new NotAuthorizedException("No access to insert");
            }
        }

        public void EnsureCanImport(ContentPointer pointer)
        {
            if (IsSignedIn && !CanImport(pointer))
            {
                throw new NotAuthorizedException("No access to import");
            }
        }

        public void EnsureCanRead(ContentPointer pointer)
        {
            if (IsSignedIn && !CanRead(pointer))
            {
                throw new NotAuthorizedException("No access to read");
            }
        }

        public void EnsureCanUpdate(ContentPointer pointer)
        {
            if (IsSignedIn && !CanUpdate(pointer))
            {
                throw new NotAuthorizedException("No access to update");
            }
        }

        public void EnsureCanWrite(ContentPointer pointer)
        {
            if (IsSignedIn && !CanWrite(pointer))
            {
                throw new NotAuthorizedException("No access to update");
            }
        }

        public bool HasProfile(string name)
        {
            // False when not signed in; names are matched with default string equality, so case
            // matters.
            return IsSignedIn && Account.GetProfiles().Contains(name);
        }

        public bool IsAccessible(ContentPointer pointer)
        {
            // A stored pointer with an identifier is accessible only if SecuredEntityStore.Query
            // for that pointer still returns the row once filtered to its ID, passed as parameter
            // @0 of the Dynamic LINQ string; every other pointer counts as accessible.
            if (pointer.IsStored && pointer.HasIdentifier)
            {
                return SecuredEntityStore.Query(pointer).Where("ID = @0", pointer.Identifier).Count() > 0;
            }

            return true;
        }

        internal static void SetContext(AuthenticationToken authenticationKey)
        {
            // A null token or an empty Token string stores null, so Current falls back to Default;
            // otherwise a new context is built from the token.
            if (authenticationKey == null || string.IsNullOrEmpty(authenticationKey.Token))
            {
                Current = null;
            }
            else
            {
                Current = new UserContext(authenticationKey);
            }
        }

        public IEnumerable<IDataFilter> GetFilters(ContentPointer pointer) 
        {
            return _accessProfile.GetFilters(pointer);
        }

        public IEnumerable<SubSelection> GetSubSelections(ContentPointer pointer) 
        {
            return _accessProfile.GetSubSelections(pointer);
        }

        public IDataFilter GetSubSelection(ContentPointer pointer, string name)
        {
            var subSelections = GetSubSelections(pointer);

            // Names match ignoring case under the invariant culture and the first match wins; a
            // null list of sub-selections gives a null filter.
            var filter = subSelections?.Where(i => string.Equals(name, i.Name, StringComparison.InvariantCultureIgnoreCase)).Select(i => i.Filter)?.FirstOrDefault();

            // The filter is returned only if it can apply to the content type of the pointer's
            // navigation class; otherwise the result is null.
            if (filter != null && filter.CanApply(pointer.NavigationClass.ContentType))
            {
                return filter;
            }
            
            return null;
        }

        #endregion Methods

        #region Constructors

        private UserContext(AuthenticationToken token)
        {
            if (token != null)
            {
                // The account behind the token may be null, and the access profile is still
                // requested for that null account.
                var account = KeyIssuerStore.GetSigninInformation(token);

                Account = account;
                _accessProfile = Application.Current.Mapping.Security.GetAccessProfile(Account);

                if (account != null)
                {
                    // Set only when an account was found, wrapping it in an Identity with no
                    // roles.
                    Thread.CurrentPrincipal = new GenericPrincipal(new Identity(account), null);
                }
            }
            else
            {
                // Without a token the context gets a fresh AccessProfile and no account.
                _accessProfile = new AccessProfile();
            }
        }

        #endregion Constructors
    }
}
