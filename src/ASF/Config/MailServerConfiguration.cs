/*
 * Outbound mail settings read from attributes; GetMailClient turns them into a configured
 * SmtpClient.
 */
using System.Net;
using System.Net.Mail;
using System.Xml.Serialization;

namespace CALRIBEX.ASF.Config
{
    public class MailServerConfiguration
    {
        /// <summary>
        /// Gets or sets the server to send the outbound email
        /// </summary>
        [XmlAttribute("server")]
        public string Server { get; set; }

        /// <summary>
        /// Port is kept as text, so a non-numeric value makes int.Parse throw FormatException.
        /// "587" sets client.Port to 587, while an empty, absent, zero or negative value leaves
        /// SmtpClient's own default. Credentials are set when either the user name or the password
        /// is given, so a password alone is sent with a null user name. Each call builds a new
        /// client.
        /// </summary>
        public SmtpClient GetMailClient()
        {
            int port = 0;
            if (!string.IsNullOrEmpty(Port))
            {
                port = int.Parse(Port);
            }
            SmtpClient client = new SmtpClient(Server);
            client.EnableSsl = EnableSsl;
            if (port > 0)
            {
                client.Port = port;
            }
            if (!string.IsNullOrEmpty(Username) || !string.IsNullOrEmpty(Password))
            {
                client.Credentials = new NetworkCredential(Username, Password);
            }
            return client;
        }

        [XmlAttribute("from")]
        public string From { get; set; }

        /// <summary>
        /// Gets or sets the server port, if not specified defaults to 25
        /// </summary>
        [XmlAttribute("port")]
        public string Port { get; set; }

        [XmlAttribute("enableSsl")]
        public bool EnableSsl { get; set; }

        [XmlAttribute("username")]
        public string Username { get; set; }

        [XmlAttribute("password")]
        public string Password { get; set; }
    }
}
