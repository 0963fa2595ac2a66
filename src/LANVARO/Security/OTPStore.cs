/*
 * Keeps one-time codes in a static in-memory list shared by all callers and guarded by one lock.
 * Generate replaces any code held for the same device and user with a fresh six-digit code that
 * expires after the configured minutes. IsValid checks a code against unexpired entries, and Clean
 * drops expired ones.
 */
namespace CALRIBEX.LANVARO.Security{using System;
using System.Collections.Generic;
using System.Linq;

public class OTPCode {
 public string DeviceID {
  get; set;
 }
 public System.Guid UserID {
  get; set;
 }
 public int Code {
  get; set;
 }
 public System.DateTime ExpireDate {
  get; set;
 }
}
public class OTPStore {
 private static object _syncLock = new object ();
 private static List<OTPCode> _otpCodes = new List<OTPCode> ();
 /// <summary>
 /// Splits the digits after the third, so 123456 becomes "123 456" and 12345 becomes "123 45".
 /// </summary>
 public static string Prettyfy (int otp) {
  string otpStr = otp.ToString ();
  char[] first = otpStr.Take (3).ToArray ();
  char[] second = otpStr.Skip (3).ToArray ();
  return string.Format ("{0} {1}", new string (first), new string (second));
 }
 public static void Clean () {
  lock (_syncLock) {
   foreach (OTPCode code in _otpCodes.Where (i => i.ExpireDate <= DateTime.UtcNow).ToList ()) {
    _otpCodes.Remove (code);
   }
  }
 }
 public static int Generate (string deviceID, Guid userID) {
  Remove (deviceID, userID);
  lock (_syncLock) {
   RandomGenerator generator = new RandomGenerator ();
   OTPCode otp = new OTPCode ();
   otp.ExpireDate = System.DateTime.UtcNow.AddMinutes (Application.Current.Configuration.Security.OTPExpiryInMinutes);
   otp.DeviceID = deviceID;
   otp.UserID = userID;
   otp.Code = generator.Next (100000, 999999);
   _otpCodes.Add (otp);
   return otp.Code;
  }
 }
 public static void Remove (string deviceID, Guid userID) {
  lock (_syncLock) {
   foreach (OTPCode code in _otpCodes.Where (i => i.DeviceID == deviceID && i.UserID == userID).ToList ()) {
    _otpCodes.Remove (code);
   }
  }
 }
 public static bool IsValid (string deviceId, Guid userId, int code) {
  lock (_syncLock) {
   // A code counts while its expiry is at or after now; Clean removes entries whose expiry is at
   // or before now.
   return _otpCodes.Where (i => i.ExpireDate >= DateTime.UtcNow && i.DeviceID == deviceId && i.UserID == userId && i.Code == code).Count () > 0;
  }
 }
}
}
