/*
 * Runs an aiosmtpd process as a mail sink for tests and reads back the mail it delivered. The
 * constructor asks the OS for a free loopback port, starts aiosmtpd on that port with its Mailbox
 * handler writing into a per-instance temp folder, and then polls the port until it accepts
 * connections. Use points an application's mail settings at the server, Messages reads and decodes
 * the delivered files, and Dispose kills the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;

namespace CALRIBEX.LANVARO.Tests
{
    /// <summary>
    /// A local SMTP server (Debian's aiosmtpd) on 127.0.0.1 that keeps the mail it gets in a
    /// mail folder.
    /// </summary>
    public sealed class SmtpServer : IDisposable
    {
        private readonly Process _process;
        /// <summary>
        /// Each instance gets its own folder from a Guid in "N" form (32 hex digits, no dashes), so
        /// two servers never read each other's mail.
        /// </summary>
        private readonly string _folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "lanvaro-mail-" + Guid.NewGuid().ToString("N"));

        public SmtpServer()
        {
            // Binding port 0 makes the OS choose an unused port; the listener is stopped at once
            // so aiosmtpd can bind the same number.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _process = Process.Start(new ProcessStartInfo("aiosmtpd", $"-n -l 127.0.0.1:{Port} -c aiosmtpd.handlers.Mailbox {_folder}") { UseShellExecute = false });
            // Polls up to 100 times with 100 ms pauses, about ten seconds in all; the first
            // connection that succeeds ends the constructor, and running out of attempts throws.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", Port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("The SMTP server did not start");
        }

        public int Port { get; private set; }

        /// <summary>
        /// The text of each mail received, oldest first, with quoted-printable text decoded.
        /// </summary>
        public string[] Messages
        {
            get
            {
                // The Mailbox handler stores mail in maildir layout, where delivered messages land
                // in "new"; before any mail arrives the folder may not exist, so an empty array is
                // returned.
                var folder = System.IO.Path.Combine(_folder, "new");
                return Directory.Exists(folder) ? Directory.GetFiles(folder).OrderBy(File.GetLastWriteTimeUtc).Select(i => Decode(File.ReadAllText(i))).ToArray() : new string[0];
            }
        }

        private static string Decode(string text)
        {
            // Removes quoted-printable soft line breaks, an "=" at the end of a line with either
            // CRLF or LF after it.
            text = Regex.Replace(text, "=\r?\n", "");
            // Each "=XX" with uppercase hex becomes the char with that code, so "=3D" becomes "=";
            // lowercase hex pairs are left as they are.
            return Regex.Replace(text, "=([0-9A-F]{2})", i => ((char)Convert.ToInt32(i.Groups[1].Value, 16)).ToString());
        }

        /// <summary>
        /// Points the application's mail server at this one.
        /// </summary>
        public void Use(Application application)
        {
            application.Variables.MailServer.Server = "127.0.0.1";
            application.Variables.MailServer.Port = Port;
        }

        public void Dispose()
        {
            // Waiting after Kill makes sure the process has ended before the test moves on.
            _process.Kill();
            _process.WaitForExit();
        }
    }
}
