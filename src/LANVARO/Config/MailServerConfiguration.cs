#region Using Directives

using System.Net;
using System.Net.Mail;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Config
{
    /// <summary>
    /// SMTP settings and a factory for a client built from them.
    /// </summary>
    public class MailServerConfiguration
    {
        public string Server { get; set; }

        public SmtpClient GetMailClient()
        {
            var mailClient = new SmtpClient(Server);
            mailClient.EnableSsl = EnableSsl;

            // Zero or less keeps the client's default port.
            if (Port > 0)
                mailClient.Port = Port;

            // Credentials are set when either value is present, so an empty counterpart is sent as
            // given.
            if (!string.IsNullOrEmpty(Username) || !string.IsNullOrEmpty(Password))
                mailClient.Credentials = new NetworkCredential(Username, Password);

            return mailClient;
        }

        public string From { get; set; }
        public int Port { get; set; }
        public bool EnableSsl { get; set; }

        /// <summary>
        /// The username for authenticating against the mail server
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// The password for authenticating against the mail server
        /// </summary>
        public string Password { get; set; }
    }
}
