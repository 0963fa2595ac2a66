/*
 * Event arguments carrying a message, plus extension methods that let any object log through the
 * static Logging class under its own type.
 */
using System;


namespace CALRIBEX.ASF.Diagnostics {
	///<summary>
	/// Class containing event arguments. Used by Logging in event notifications. 
	///</summary>
	public class LoggingEventArgs : EventArgs {
		///<summary>
		/// Get or sets the message content
		///</summary>
		public String Message{get;set;}
		
	}

	/// <summary>
	/// Each method ignores the sender value and passes typeof(T), the compile-time type at the call
	/// site, so a call on a variable typed as a base class logs under that base class; sender may
	/// be null.
	/// </summary>
	public static class LoggingExtension
	{
		public static void TraceCritical<T>(this T sender, Exception error) { Logging.TraceCritical(typeof(T), error); }
		public static void TraceDebug<T>(this T sender, String message, params Object[] args) { Logging.TraceDebug(typeof(T), message, args); }
		public static void TraceError<T>(this T sender, String format, params Object[] args) { Logging.TraceError(typeof(T), format, args); }
		public static void TraceError<T>(this T sender, Exception error)  { Logging.TraceError(typeof(T), error); }
		public static void TraceInformation<T>(this T sender, String format, params Object[] args) { Logging.TraceInformation(typeof(T), format, args); }
		public static void TraceWarning<T>(this T sender, String format, params Object[] args) { Logging.TraceWarning(typeof(T), format, args); }
		
	}
}
