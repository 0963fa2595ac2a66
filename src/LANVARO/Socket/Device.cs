/*
 * Describes a device as three parts, user agent, operating system and device type, each a record
 * of name and version fields that callers fill in after construction. The constructor only creates
 * the three empty parts. Callers reach them through properties that can't be reassigned from
 * outside. The ToString overrides turn the filled fields into display text.
 */
using System;
using System.Security.Cryptography;
using System.Web;

namespace CALRIBEX.LANVARO.Socket
{
	public class Device
	{
		public Device(string remoteHost)
		{
			this.DeviceType = new DeviceDeviceType();
			this.UserAgent = new DeviceUserAgent();
			this.OperatingSystem = new DeviceOperatingSystem();
		}

		public virtual DeviceUserAgent UserAgent
		{
			get;
			private set;
		}

		public virtual DeviceDeviceType DeviceType
		{
			get;
			private set;
		}

		public virtual DeviceOperatingSystem OperatingSystem
		{
			get;
			private set;
		}

		public class DeviceOperatingSystem
		{
			/// <summary>
			/// Version parts are checked in order, so a Minor without a Major is dropped: Family
			/// "A", Major empty and Minor "2" gives "A", while Major "5" with it gives "A 5.2".
			/// </summary>
			public override string ToString()
			{
				if (String.IsNullOrEmpty(Family))
					return "Unknown";
				else if (String.IsNullOrEmpty(Major))
					return String.Format("{0}", Family);
				else if (String.IsNullOrEmpty(Minor))
					return String.Format("{0} {1}", Family, Major);
				else
					return String.Format("{0} {1}.{2}", Family, Major, Minor);
			}

			public virtual string Family
			{
				get;
				set;
			}

			public virtual string Major
			{
				get;
				set;
			}

			public virtual string Minor
			{
				get;
				set;
			}
		}

		public class DeviceUserAgent
		{
			public override string ToString()
			{
				// Same fallbacks as the operating system text; an empty Family gives "Unknown"
				// whatever the version fields hold.
				if (String.IsNullOrEmpty(Family))
					return "Unknown";
				else if (String.IsNullOrEmpty(Major))
					return String.Format("{0}", Family);
				else if (String.IsNullOrEmpty(Minor))
					return String.Format("{0} {1}", Family, Major);
				else
					return String.Format("{0} {1}.{2}", Family, Major, Minor);
			}

			public virtual string Family
			{
				get;
				set;
			}

			public virtual string Major
			{
				get;
				set;
			}

			public virtual string Minor
			{
				get;
				set;
			}
		}

		public class DeviceDeviceType
		{
			public override string ToString()
			{
				// Returns Family unchanged, so an unset type gives null rather than "Unknown".
				return Family;
			}

			public virtual string Brand
			{
				get;
				set;
			}

			public virtual string Model
			{
				get;
				set;
			}

			public virtual string Family
			{
				get;
				set;
			}
		}
	}
}
