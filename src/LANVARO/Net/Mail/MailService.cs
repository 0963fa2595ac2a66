/*
 * Builds and sends mail over the SMTP client configured in the application's mail server settings.
 * The shorter SendTemplate overloads all funnel into the six-argument form, which renders an
 * HtmlTemplate and sends it. The Parse methods instead render .html files from the templates
 * location into MailMessage objects without sending them. Every path that sends ends in
 * Send(MailMessage), which supplies the configured sender when none is set.
 */
using CALRIBEX.LANVARO.Template;
using System;
using System.Linq;
using System.Net.Mail;
using System.Text.RegularExpressions;

namespace CALRIBEX.LANVARO.Net.Mail
{
    public class MailService
    {
        public static bool CanSendTemplate(string templatePath)
        {
            return HtmlTemplate.Exists(templatePath);
        }

        public static void SendTemplate(string templatePath, string to, params TemplateTag[] extraValues)
        {
            MailService.SendTemplate(templatePath, null, null, to, null, extraValues);
        }

        public static void SendTemplate(string templatePath, string to, object instance, params TemplateTag[] extraValues)
        {
            MailService.SendTemplate(templatePath, null, null, to, instance, extraValues);
        }

        public static void SendTemplate(string templatePath, string from, string to, object instance, params TemplateTag[] extraValues)
        {
            MailService.SendTemplate(templatePath, from, null, to, instance, extraValues);
        }

        public static void SendTemplate(string templatePath, string from, string replyTo, string to, object instance, params TemplateTag[] extraValues)
        {
            HtmlTemplate htmlTemplate = HtmlTemplate.Parse(templatePath, instance, extraValues);
            // A null parse result means nothing is sent.
            if (htmlTemplate != null)
            {
                MailMessage message = new MailMessage();
                message.IsBodyHtml = true;

                // The sender falls back in order: the argument, then the template's From, then the
                // mail server's configured From.
                if (String.IsNullOrEmpty(from))
                {
                    from = htmlTemplate.From;
                }

                if (String.IsNullOrEmpty(from))
                {
                    from = Application.Current.Variables.MailServer.From;
                }

                if (!String.IsNullOrEmpty(replyTo))
                {
                    message.ReplyToList.Add(replyTo);
                }

                message.From = new MailAddress(from);
                // Unlike in the other Send overloads, to is added as a raw string, which
                // MailAddressCollection parses and which may hold several comma-separated
                // addresses.
                message.To.Add(to);
                message.Subject = htmlTemplate.Subject;
                message.Body = htmlTemplate.Body;
                MailService.Send(message);
            }
        }

        public static void Send(string to, string subject, string body)
        {
            MailService.Send(null, to, subject, body);
        }

        public static void Send(string from, string to, string subject, string body)
        {
            MailMessage message = new MailMessage();

            // A missing from is left null here so that Send(MailMessage) fills in the configured
            // sender.
            if (!String.IsNullOrEmpty(from))
            {
                message.From = new MailAddress(from);
            }

            message.To.Add(new MailAddress(to));
            message.Subject = subject;
            message.Body = body;
            MailService.Send(message);
        }

        /// <summary>
        /// Reads templates/&lt;name&gt;.html through the application's location resolver and
        /// renders it with the context and tags. A missing file yields an empty string rather than
        /// an error.
        /// </summary>
        private static string LoadTemplate(string template, object context, params TemplateTag[] additionalTags)
        {
            string path = Application.Current.ResolveLocation("templates", String.Format("{0}.html", template));

            if (System.IO.File.Exists(path))
            {
                string content = System.IO.File.ReadAllText(path);
                return TemplateParser.Parse(content, context, additionalTags);
            }

            return String.Empty;
        }

        public static MailMessage ParseGeneralTemplate(string template, string subject, string html)
        {
            return MailService.ParseGeneralTemplate(template, subject, html, null, new TemplateTag[] { });
        }

        public static MailMessage ParseGeneralTemplate(string template, string subject, string html, object context, params TemplateTag[] additionalTags)
        {
            // The caller's html is rendered first with its context and tags. It is then injected
            // as the text tag into the general layout, which is itself rendered without a context.
            html = TemplateParser.Parse(html, context, additionalTags);
            MailMessage message = new MailMessage();
            message.IsBodyHtml = true;
            message.Subject = subject;
            message.Body = MailService.LoadTemplate(template, null, new TemplateTag("text", html));

            return message;
        }

        public static MailMessage ParseTemplate(string template)
        {
            return MailService.ParseTemplate(template, null, new TemplateTag[] { });
        }

        public static MailMessage ParseTemplate(string template, object context, params TemplateTag[] templateTags)
        {
            string html = MailService.LoadTemplate(template, context, templateTags);

            MailMessage message = new MailMessage();
            message.IsBodyHtml = true;
            // The subject comes from the rendered page's title element, so the template controls
            // it.
            message.Subject = MailService.GetTitle(html);
            message.Body = html;

            return message;
        }

        private static string GetTitle(string html)
        {
            // The lazy group drops surrounding whitespace, so <title>  Welcome  </title> gives
            // Welcome. Without single-line mode the dot does not match newlines, so a title whose
            // text spans lines yields an empty subject.
            Match match = Regex.Match(html, "<title>\\s*(.+?)\\s*</title>");
            if (match.Success)
            {
                return match.Groups[1].Value;
            }

            return "";
        }

        public static void Send(MailMessage mail)
        {
            SmtpClient client = Application.Current.Variables.MailServer.GetMailClient();

            if (mail.From == null)
            {
                mail.From = new MailAddress(Application.Current.Variables.MailServer.From);
            }

            client.Send(mail);
        }
    }
}
