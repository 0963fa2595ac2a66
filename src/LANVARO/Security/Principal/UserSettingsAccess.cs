/*
 * Holds two persisted access flags for user settings, plus an account exception whose message is a
 * fixed verification text.
 */
namespace CALRIBEX.LANVARO.Security.Principal{using System;
using CALRIBEX.LANVARO.Model.Attribute;

public class UserSettingsAccess {
 [PersistedState]
 public virtual bool Processes {
  get; set;
 }
 [PersistedState]
 public virtual bool Packages {
  get; set;
 }
}
public class VerificationRequiredException: AccountException  {
 public override string Message {
  get {
   return "Verification required";
  }
 }
}
}
