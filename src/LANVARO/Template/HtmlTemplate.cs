/*
 * Loads HTML templates from the application's Templates directory and fills in their tags. Load
 * reads the file and takes From from its <from> element and Subject from <title>. Parse runs
 * TemplateParser over the subject and body with an object and extra tags, then removes the <from>
 * element from the body.
 */
using System;
using System.IO;
using CALRIBEX.LANVARO.Model;
using CALRIBEX.LANVARO.Diagnostics;
using System.Text.RegularExpressions;

namespace CALRIBEX.LANVARO.Template
{
	public class HtmlTemplate
	{
		public static DirectoryInfo TemplateRootDirectory
		{
			get { return Application.Current.ResolveDirectory("Templates"); }
		}

		public static string GetTitle(string html)
		{
			// Matching is case-sensitive. Without RegexOptions.Singleline, '.' stops at line
			// breaks, so a title whose text spans lines is not found and gives an empty string.
			Match match = Regex.Match(html, "<title>\\s*(.+?)\\s*</title>");
			return match.Success ? match.Groups[1].Value : "";
		}

		public static string GetFrom(string html)
		{
			Match match = Regex.Match(html, "<from>\\s*(.+?)\\s*</from>");
			return match.Success ? match.Groups[1].Value : "";
		}

		public static string GetHead(string html)
		{
			Match match = Regex.Match(html, "<head>\\s*(.+?)\\s*</head>");
			// Group 0 is the whole match, so head and body come back with their own tags included,
			// unlike title and from, which return only the inner text.
			return match.Success ? match.Groups[0].Value : "";
		}

		public static string GetBody(string html)
		{
			Match match = Regex.Match(html, "<body>\\s*(.+?)\\s*</body>");
			return match.Success ? match.Groups[0].Value : "";
		}

		private static string GetTemplateLocation(string templatePath)
		{
			// Template paths are written with backslashes; they become this system's separators.
			return System.IO.Path.Combine(TemplateRootDirectory.FullName, templatePath.Replace('\\', System.IO.Path.DirectorySeparatorChar));
		}

		public static bool Exists(string templatePath)
		{
			return File.Exists(GetTemplateLocation(templatePath));
		}

		/// <summary>
		/// Returns null when the file is missing.
		/// </summary>
		public static HtmlTemplate Load(string templatePath)
		{
			if (Exists(templatePath))
			{
				HtmlTemplate template = new HtmlTemplate();
				string file = File.ReadAllText(GetTemplateLocation(templatePath));
				template.Body = file;
				template.From = GetFrom(file);
				template.Subject = GetTitle(file);
				return template;
			}

			return null;
		}

		public static HtmlTemplate Parse(string templatePath, object instance, params TemplateTag[] extraTags)
		{
			HtmlTemplate template = Load(templatePath);

			try
			{
				// Each part is parsed in its own try. A failure in the subject is logged and
				// leaves it unparsed while the body is still processed.
				template.Subject = TemplateParser.Parse(template.Subject, instance, extraTags);
			}
			catch (Exception ex)
			{
				Logging.TraceCritical(typeof(HtmlTemplate), ex);
			}

			try
			{
				template.Body = TemplateParser.Parse(template.Body, instance, extraTags);
				// The <from> element is removed after tag replacement; From itself keeps the raw
				// text read by Load.
				template.Body = Regex.Replace(template.Body, "<from>\\s*(.+?)\\s*</from>", "");
			}
			catch (Exception ex)
			{
				Logging.TraceCritical(typeof(HtmlTemplate), ex);
			}

			return template;
		}

		public virtual string From { get; set; }
		public virtual string Subject { get; set; }
		public virtual string Body { get; set; }
	}
}
