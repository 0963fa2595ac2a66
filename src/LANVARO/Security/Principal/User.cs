/*
 * Stored user account that drives sign-in, lockout and password delivery. Creation, resend and
 * reset all pass through CheckPasswordReceived or Reset. Both hash a password with the configured
 * validator and mail the plaintext. GetByUsernameAndPassword counts failed attempts and locks the
 * account after five. IsApproved doubles as the archive flag, so archiving also blocks login and
 * reset. GetSecurityProfile copies the current name, profiles and issue date into a
 * SecurityProfile, which later re-checks approval and lockout through the static IsAllowedLogin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALRIBEX.LANVARO.Diagnostics;
using CALRIBEX.LANVARO.Net.Mail;
using System.Net.Mail;
using CALRIBEX.LANVARO.Template;
using System.Security.Principal;
using CALRIBEX.LANVARO.Config;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Model.Attribute;
using CALRIBEX.LANVARO.Resources;

namespace CALRIBEX.LANVARO.Security.Principal
{
    [PersistedEntity]
    public class User : Entity, IStatusContainer, IArchivableEntity
    {
        private string _username;
        private bool _isLockedOut;
        /// <summary>
        /// Plaintext held only between a Create overload and CheckPasswordReceived, which mails it
        /// and then clears it; null means a password must be generated.
        /// </summary>
        private string _password;

        /// <summary>
        /// Reserved name, rejected on insert in any letter case.
        /// </summary>
        public const string DEFAULT_USERNAME = "default";

        #region AuthModelObject Members

        public virtual ISecurityProfile GetSecurityProfile()
        {
            // Profiles is copied into a new list, so later edits to this user don't reach a
            // profile that was already issued.
            return new SecurityProfile(this.ID, this.UserName, this.Profiles.ToList<string>(), this.IssuedDate);
        }

        public static IQueryable<User> GetByProfile(string name)
        {
            // Uncached and deferred: the query runs only when the result is enumerated.
            return EntityStore.Query<User>().Where(i => i.Profiles.Contains(name));
        }

        internal static bool IsAllowedLogin(Guid id)
        {
            // Reads the store rather than this instance, so SecurityProfile sees approval and
            // lockout changes made after it was issued.
            return EntityStore.Query<User>().Where(i => i.ID == id && i.IsApproved && !i.IsLockedOut).Count() > 0;
        }

        public virtual bool IsAllowedLogin()
        {
            return this.IsApproved && !this.IsLockedOut;
        }

        public virtual bool IsAllowedReset()
        {
            return this.IsApproved;
        }

        private void OnLoginFailed()
        {
            this.FailedPasswordAttemptCount++;

            Logging.TraceInformation(typeof(User), ApplicationTranslation.UserInvalidPassword, this.UserName, this.FailedPasswordAttemptCount);

            // Locks on the fifth consecutive failure: a count of 4 plus one gives 5, which exceeds
            // 4. The count resets on login success, password change, Reset or unlock.
            if (this.FailedPasswordAttemptCount > 4)
            {
                this.IsLockedOut = true;
                this.LastLockoutDate = DateTime.UtcNow;
            }
            // Saved at once, so the count is kept even though the login itself fails.
            this.Save();
        }
        #endregion

        #region PersistablObject Members

        public static User Create(string username, string emailAddress, string profile)
        {
            return Create(username, emailAddress, profile, true);
        }

        public static User Create(string username, string emailAddress, string profile, bool sendAccountInformation)
        {
            User user = new User();
            user.UserName = username;
            // When sendAccountInformation is false, the account counts as notified, so
            // CheckPasswordReceived does nothing and this overload sets no password hash. When it
            // is true, CheckPasswordReceived generates, hashes and mails a password marked
            // expired.
            user.IsNotified = !sendAccountInformation;
            user.PasswordExpired = true;
            user.IsApproved = true;
            user.EmailAddress = emailAddress;
            user.Profiles = new List<string>();
            user.Profiles.Add(profile);
            user.Save();
            return user;
        }

        public static User Create(string username, string password, string emailAddress, string profile, bool sendAccountInformation)
        {
            User user = new User()
            {
                UserName = username
            };

            Password data = PasswordValidator.Current.HashPassword(password);
            user.PasswordHash = data.PasswordHash;
            user.Salt = data.Salt;
            // Kept only when it must be mailed. CheckPasswordReceived then hashes it again with a
            // fresh salt, mails it, and leaves PasswordExpired false because a plaintext was
            // supplied.
            user._password = sendAccountInformation ? password : null;
            user.IsNotified = !sendAccountInformation;
            user.PasswordExpired = false;
            user.IsApproved = true;
            user.EmailAddress = emailAddress;
            user.Profiles = new List<string>();
            user.Profiles.Add(profile);
            user.Save();
            return user;
        }

        public static User Create(string username, string password, string emailAddress, string profile)
        {
            // IsNotified starts true, so this overload never sends mail.
            User user = new User()
            {
                UserName = username,
                IsApproved = true,
                IsNotified = true,
                EmailAddress = emailAddress
            };

            Password data = PasswordValidator.Current.HashPassword(password);
            user.PasswordHash = data.PasswordHash;
            user.Salt = data.Salt;
            user.PasswordExpired = false;

            user.Profiles = new List<string>();
            user.Profiles.Add(profile);
            user.Save();
            return user;
        }

        protected override void ValidateInsert(ValidationContext context)
        {
            // Checks stop at the first failure, so at most one UserName error is reported.
            if (String.IsNullOrEmpty(this.UserName))
            {
                context.Add("UserName", ApplicationTranslation.UserNameCannotBeEmpty, this.UserName);
                return;
            }

            if (Exists(this.UserName))
            {
                context.Add("UserName", ApplicationTranslation.UserNameAllreadyExists, this.UserName);
                return;
            }

            // The comparison is lower-cased, so "Default" and "DEFAULT" are both rejected.
            if (this.UserName.ToLower() == DEFAULT_USERNAME)
            {
                context.Add("UserName", ApplicationTranslation.UserNameCannotBeDefault, this.UserName);
                return;
            }
        }

        /// <summary>
        /// Every save re-runs the notification check, which is how ResendWelcomeMessage takes
        /// effect.
        /// </summary>
        protected override void OnSaving(UpdateChangeContext context)
        {
            CheckPasswordReceived();
        }
        #endregion

        [PersistedState, InsertPath, PropertyContext("profile")]
        public virtual IList<string> Profiles { get; set; }

        #region ModelObject Members

        [ModelMethod(GroupName="Account")]
        public virtual void ResendWelcomeMessage()
        {
            // Clearing the flag makes the next CheckPasswordReceived, run from OnSaving, generate
            // a new password, mark it expired and mail it.
            this.IsNotified = false;
            this.Save();
        }

        public override void OnCreating()
        {
            // Forced true so that the approval condition in CheckPasswordReceived holds for every
            // new user.
            this.IsApproved = true;
            this.IssuedDate = DateTime.UtcNow;
            CheckPasswordReceived();
        }

        private void CheckPasswordReceived()
        {
            // Runs once per notification cycle: after it completes, IsNotified is true and later
            // saves skip it.
            if (this.IsApproved && !this.IsNotified)
            {
                // Checked before any hashing, so this failure leaves the stored hash unchanged.
                if (String.IsNullOrEmpty(this.EmailAddress))
                    throw new ValidationErrorsException(ApplicationTranslation.EmailAddressNotSet);

                string password = _password ?? GeneratePassword();
                Password pdata = PasswordValidator.Current.HashPassword(password);
                this.PasswordHash = pdata.PasswordHash;
                this.Salt = pdata.Salt;
                // A generated password is marked expired; a supplied one is not.
                this.PasswordExpired = _password == null;
                // Must come before IsNotified is set, because SendAccountInformation only mails
                // while IsNotified is false. If mailing throws, the flag stays false and _password
                // is kept.
                SendAccountInformation(password);
                this.IsNotified = true;
                _password = null;
            }
        }

        #endregion

        #region User Members

        public static bool Exists(string username)
        {
            if (EntityStore.Query<User>().Where(user => user.UserName == username).Count() == 0)
                return false;

            return true;
        }

        public static User GetByUsername(string username)
        {
            // Uses the cached query, unlike the password lookup below.
            return EntityStore.CachedQuery<User>().Where(i => i.UserName == username).FirstOrDefault();
        }

        public static User GetByUsernameAndPassword(string username, string password)
        {
            // An unknown name returns null without counting a failure, and a wrong password counts
            // one through OnLoginFailed. A correct password returns the user whatever its approval
            // or lockout state; IsAllowedLogin reports those separately.
            User user = EntityStore.Query<User>().Where(i => i.UserName == username).FirstOrDefault();

            if (user == null)
                return null;

            if (PasswordValidator.Current.CheckPassword(password, user.PasswordHash, user.Salt))
                return user;

            user.OnLoginFailed();
            return null;
        }

        [PersistedState, Availability(Availability.ReadOnly)]
        public virtual bool IsNotified { get; set; }

        /// <summary>
        /// True after Reset or a generated password; false after ChangePassword or a supplied
        /// password.
        /// </summary>
        [PersistedState]
        protected internal virtual bool PasswordExpired { get; protected set; }

        [Required, PersistedProperty(Length=40, Unique=true), DefaultOutput, Searchable, DefaultSortValue]
        public virtual string UserName
        {
            get { return _username; }
            set {
                // Trims surrounding spaces, so " bob " is stored and compared as "bob".
                if (value == null)
                    _username = null;
                else
                    _username = value.Trim();
            }
        }

        /// <summary>
        /// Set only together from one validator result, because the salt is needed to verify the
        /// hash.
        /// </summary>
        [PersistedState]
        protected virtual string PasswordHash {get; set;}
        [PersistedState]
        protected virtual string Salt {get; set;}

        [DefaultOutput, PersistedState]
        public virtual bool IsApproved { get; set; }

        [DefaultOutput, PersistedState]
        public virtual bool IsLockedOut {
            get {
                return _isLockedOut;
            }
            protected set {
                // Only a change from true to false clears the failure count; setting false again
                // leaves the count as it is.
                if (_isLockedOut && !value)
                    this.FailedPasswordAttemptCount = 0;

                _isLockedOut = value;
            }
        }
        
        [PersistedState, PropertyContext("DateTime")]
        public virtual DateTime? LastLoginDate {get; protected set;}
        [PersistedState, PropertyContext("DateTime")]
        protected internal virtual DateTime IssuedDate { get; protected set; }
        [PersistedState, PropertyContext("DateTime")]
        protected internal virtual DateTime? LastLockoutDate {get; protected set;}
        /// <summary>
        /// Consecutive failed logins; reaching 5 locks the account.
        /// </summary>
        [PersistedState]
        protected internal virtual int FailedPasswordAttemptCount {get; protected set;}

        protected string GeneratePassword()
        {
            // Throws a configuration error when no generator type is set; otherwise a new instance
            // of that type is created for each password.
            if (Application.Current.Configuration.Security.PasswordGeneratorType == null)
                throw new ConfigurationErrorException("Password generator cannot be found or is null, please check your asf configuration.");

            return ((IPasswordGenerator) Activator.CreateInstance(Application.Current.Configuration.Security.PasswordGeneratorType)).GenerateNewPassword();      
        }

        protected virtual void SendPasswordInformation(string password)
        {
            // Sends nothing for an unapproved account. Otherwise the password template is used
            // when available, else a fixed plain-text message carrying the user name and password.
            if (this.IsApproved)
            {
                try
                {
                    if (MailService.CanSendTemplate(@"Mail\User\Password.html"))
                    {
                        MailService.SendTemplate(@"Mail\User\Password.html", this.EmailAddress, this,
                            new TemplateTag("Password", password));
                    }
                    else
                    {
                        string smtpText = String.Format("Uw gebruikersnaam is: {0}\r\nUw wachtwoord is: {1}", this.UserName, password);
                        MailService.Send(this.EmailAddress, "Uw LANVARO gebruikersaccount", smtpText);
                    }
                }
                catch (SmtpException e)
                {
                    // SMTP failures are logged and rewrapped as a model error; any other exception
                    // is logged and thrown again.
                    LoggingExtension.TraceWarning<User>(this, e.Message);
                    throw new ModelException(e.Message, e);
                }
                catch (Exception e)
                {
                    LoggingExtension.TraceWarning<User>(this, e.Message);
                    throw e;
                }
            }
        }

        protected virtual void SendAccountInformation(string password)
        {
            if (this.IsApproved && !this.IsNotified && !this.IsNotified)
            {
                try
                {
                    // Prefers the welcome template, then the password template, then the same
                    // fixed plain-text message.
                    if (MailService.CanSendTemplate(@"Mail\User\Welcome.html"))
                    {
                        MailService.SendTemplate(@"Mail\User\Welcome.html", this.EmailAddress, this,
                            new TemplateTag("Password", password));
                    }
                    else if (MailService.CanSendTemplate(@"Mail\User\Password.html"))
                    {
                        MailService.SendTemplate(@"Mail\User\Password.html", this.EmailAddress, this,
                            new TemplateTag("Password", password)
                            );
                    }
                    else
                    {
                        string smtpText = String.Format("Uw gebruikersnaam is: {0}\r\nUw wachtwoord is: {1}", this.UserName, password);
                        MailService.Send(this.EmailAddress, "Uw LANVARO gebruikersaccount", smtpText);
                    }
                }
                catch (SmtpException e)
                {
                    LoggingExtension.TraceWarning<User>(this, e.Message);
                    throw new ModelException(e.Message, e);
                }
                catch (Exception e)
                {
                    LoggingExtension.TraceWarning<User>(this, e.Message);
                    throw e;
                }
            }
        }

        /// <summary>
        /// Accepts a dotted name ending in two to six lowercase letters, or a four-part numeric
        /// host, with an optional four-digit port.
        /// </summary>
        [ValidationExpressionAttribute(@"^[\w-]+(\.[\w-]+)*@([a-z0-9-]+(\.[a-z0-9-]+)*?\.[a-z]{2,6}|(\d{1,3}\.){3}\d{1,3})(:\d{4})?$", "Invalid Email address")]
        [PersistedProperty(Length=50), Required]
        public virtual string EmailAddress {get; set;}

        public override string ToString()
        {
            return this.UserName;
        }

        #region User Members


        public static bool IsStrongPassword(string password)
        {
            // Every configured requirement pattern must match, so an empty requirement list
            // accepts any password.
            foreach (PasswordRequirement req in Application.Current.Configuration.Security.PasswordRequirements)
            {
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(req.RegEx);
                if (!regex.IsMatch(password))
                    return false;
            }
            return true;
        }

        public static List<PasswordIssue> GetPasswordIssues(string password)
        {
            List<PasswordIssue> issues = new List<PasswordIssue>();

            // Lists each requirement that would make IsStrongPassword fail, so an empty result
            // means the password is strong.
            foreach (PasswordRequirement req in Application.Current.Configuration.Security.PasswordRequirements)
            {
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(req.RegEx);
                if (!regex.IsMatch(password))
                    issues.Add(new PasswordIssue() { Name = req.Name, Description = req.ErrorDescription });
            }
            return issues;
        }
        #endregion

        #region AuthModelObject Members

        [ModelMethod(GroupName="Account"), Artwork("lock")]
        public virtual void Reset()
        {
            // Archived accounts cannot be reset.
            if (!this.IsApproved)
                throw new AccountNotApprovedException();

            this.FailedPasswordAttemptCount = 0;
            // Clears the lock; since the count is already zero, the setter's own reset changes
            // nothing.
            this.IsLockedOut = false;

            this.IssuedDate = DateTime.UtcNow;
            string password = GeneratePassword();
            Password pdata = PasswordValidator.Current.HashPassword(password);
            this.PasswordHash = pdata.PasswordHash;
            this.Salt = pdata.Salt;
            this.PasswordExpired = true;
            // Mail goes out before Save, so a mailing failure throws and the new hash is never
            // saved.
            this.SendPasswordInformation(password);
            this.Save();
        }

        public virtual void ChangePassword(string newPassword)
        {
            // Checks run in this order, so a weak password on a locked account reports the
            // strength problem first.
            if (!this.IsSaved)
                throw new AccountNotExistException();

            if (!IsStrongPassword(newPassword))
                throw new PasswordNotStrongException(GetPasswordIssues(newPassword));

            if (!this.IsApproved)
                throw new AccountNotApprovedException();

            if (this.IsLockedOut)
                throw new AccountLockedOutException();

            Password pdata = PasswordValidator.Current.HashPassword(newPassword);

            this.PasswordHash = pdata.PasswordHash;
            this.Salt = pdata.Salt;
            this.PasswordExpired = false;
            this.FailedPasswordAttemptCount = 0;
            // A new issue date changes what security profiles issued later carry.
            this.IssuedDate = DateTime.UtcNow;
            this.Save();
        }

        public virtual void OnLoginSuccess()
        {
            // Clears the failure run, so five more misses are needed to lock the account.
            this.FailedPasswordAttemptCount = 0;
            this.LastLoginDate = DateTime.UtcNow;
            this.Save();
        }

        public virtual bool IsExpired()
        {
            return this.PasswordExpired;
        }

        public virtual IEnumerable<string> GetProfiles()
        {
            if (this.Profiles != null)
                return this.Profiles;

            return new List<string>(); 
        }

        public virtual DateTime GetIssuedDate()
        {
            return this.IssuedDate;
        }
        #endregion

        #region IStatusContainer Members

        public virtual EntityStatus GetStatus()
        {
            // Lockout outranks approval, so a user that is both locked and unapproved shows as
            // locked.
            if (this.IsLockedOut)
                return new EntityStatus(EntityStatus.StatusSeverity.Critical, "locked");

            if (!this.IsApproved)
                return new EntityStatus(EntityStatus.StatusSeverity.Low, "disabled");

            return new EntityStatus(EntityStatus.StatusSeverity.Medium, "enabled");
        }

        #endregion

        #region DisabledableModelObject Members

        public virtual void Archive()
        {
            // Archiving reuses IsApproved, so an archived user fails IsAllowedLogin and Reset.
            this.IsApproved = false;
            this.Save();
        }

        public virtual bool IsArchived()
        {
            return !this.IsApproved;
        }

        #endregion

        #region ISecurityProfile Members

        public virtual string GetShortName()
        {
            // "jdoe" gives "jd"; shorter names come back whole, the same as in SecurityProfile.
            if (this.UserName.Length > 2) return this.UserName.Substring(0, 2);
            return this.UserName;
        }

        #endregion
    }
}
#endregion
