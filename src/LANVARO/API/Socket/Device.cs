/*
 * Describes a client by its remote host plus three parts: user agent, operating system and device
 * type. The constructor always creates all three parts, and their setters are private, so the
 * references are never null after construction. Callers fill in details by setting properties on
 * those objects. Each part's ToString builds a readable label from whichever fields are set.
 */
using System;

namespace CALRIBEX.LANVARO.API.Socket
{
    public class Device
    {
        public Device(String remoteHost)
        {
            this.RemoteHost = remoteHost;
            // The parts are created here because their setters are private; this is the only place
            // the references get assigned.
            this.DeviceType = new DeviceDeviceType();
            this.UserAgent = new DeviceUserAgent();
            this.OperatingSystem = new DeviceOperatingSystem();
        }

        public virtual DeviceUserAgent UserAgent
        {
            get;
            private set;
        }

        public String RemoteHost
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
            public virtual String Family
            {
                get;
                set;
            }

            public virtual String Major
            {
                get;
                set;
            }

            public virtual String Minor
            {
                get;
                set;
            }

            public override String ToString()
            {
                // Fields are used in order, and formatting stops at the first empty one. Family
                // "Os", Major "5", Minor "1" gives "Os 5.1". With Minor empty it gives "Os 5".
                // With Family empty it gives "Unknown".
                if (String.IsNullOrEmpty(this.Family))
                {
                    return "Unknown";
                }
                else if (String.IsNullOrEmpty(Major))
                {
                    return String.Format("{0}", this.Family);
                }
                else if (String.IsNullOrEmpty(Minor))
                {
                    return String.Format("{0} {1}", this.Family, this.Major);
                }
                else
                {
                    return String.Format("{0} {1}.{2}", this.Family, this.Major, this.Minor);
                }
            }
        }

        public class DeviceUserAgent
        {
            public virtual String Family
            {
                get;
                set;
            }

            public virtual String Major
            {
                get;
                set;
            }

            public virtual String Minor
            {
                get;
                set;
            }

            public override String ToString()
            {
                // Follows the same step-by-step fallback as DeviceOperatingSystem.ToString, so the
                // two labels have matching shapes.
                if (String.IsNullOrEmpty(this.Family))
                {
                    return "Unknown";
                }
                else if (String.IsNullOrEmpty(Major))
                {
                    return String.Format("{0}", this.Family);
                }
                else if (String.IsNullOrEmpty(Minor))
                {
                    return String.Format("{0} {1}", this.Family, this.Major);
                }
                else
                {
                    return String.Format("{0} {1}.{2}", this.Family, this.Major, this.Minor);
                }
            }
        }

        public class DeviceDeviceType
        {
            public virtual String Brand
            {
                get;
                set;
            }

            public virtual String Model
            {
                get;
                set;
            }

            public virtual String Family
            {
                get;
                set;
            }

            public override String ToString()
            {
                // Returns Family unchanged, which means null when it is unset, unlike the other
                // two parts that return "Unknown". Brand and Model are not included.
                return this.Family;
            }
        }
    }
}
