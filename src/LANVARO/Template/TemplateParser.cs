using System;
using System.IO;
using CALRIBEX.LANVARO.Model;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CALRIBEX.LANVARO.Mapping;

namespace CALRIBEX.LANVARO.Template
{
	/// <summary>
	/// Replaces delimited placeholders with values from extra tags first, then from mapped fields
	/// of an instance.
	/// </summary>
	public class TemplateParser
	{
		/// <summary>
		/// These defaults are always overwritten by the constructor; the public entry points use
		/// "{{" and "}}".
		/// </summary>
		private string _closingPattern = "</var>";
		private string _openingPattern = "<var>";
		private Dictionary<string, TemplateTag> _templateTags = new Dictionary<string, TemplateTag>();
		private Dictionary<string, TemplateTag> _additionalTags = new Dictionary<string, TemplateTag>();

		private TemplateParser(string openPattern, string closingPattern)
		{
			_openingPattern = openPattern;
			_closingPattern = closingPattern;
		}

		/// <summary>
		/// A regex pattern used to find the matches.
		/// </summary>
		public string MatchPattern
		{
			get
			{
				string open = Regex.Escape(_openingPattern);
				string close = Regex.Escape(_closingPattern);
				// Lazy match, so "{{A}} x {{B}}" yields two tokens rather than one spanning both;
				// without Singleline a token cannot span a line break.
				return String.Format("{0}.*?{1}", open, close);
			}
		}

		/// <summary>
		/// A collection of TemplateTags that have been found in this template.
		/// </summary>
		protected Dictionary<string, TemplateTag> TemplateTags
		{
			get { return this._templateTags; }
		}

		static string _defaultClosingPattern = "}}";
		static string _defaultOpeningPattern = "{{";

		/// <summary>
		/// Add a template tag to the TemplateTags collection.  This function gets called
		/// when we find matches from the regular expression.
		/// </summary>
		/// <param name="tag">Found tag</param>
		private void AddTemplateTag(string tag)
		{
			if (!this._templateTags.ContainsKey(tag))
			{
				this._templateTags.Add(tag, new TemplateTag(tag, string.Empty));
			}
		}

		/// <summary>
		/// Adds a manual tag to the list of tags to match in the source file.
		/// </summary>
		/// <param name="name">Name of the tag (i.e. <var><i>name</i></var></param>
		/// <param name="value">Replacement value</param>
		public void AddTag(string name, string value)
		{
			// A duplicate name throws, so passing the same extra tag twice aborts the whole parse.
			if (!_additionalTags.ContainsKey(name))
				_additionalTags.Add(name, new TemplateTag(name, value));
			else
				throw new Exception("Tag already added.");
		}

		/// <summary>
		/// Clears the collection of TemplateTags. This function can be used, if it is desired
		///  to start from a fresh state.
		/// </summary>
		public void ClearTags()
		{
			this._templateTags.Clear();
		}

		/// <summary>
		/// Searches a text string and places the result in the tag collection.
		/// </summary>
		/// <param name="template"></param>
		private void FindTagsInTemplateString(string template)
		{
			foreach (var item in Regex.Matches(template, this.MatchPattern))
			{
				string value = item.ToString();
				value = GetTagName(value);
				this.AddTemplateTag(value);
			}
		}

		/// <summary>
		/// Removes opening / closing to get the tag name.
		/// </summary>
		/// <param name="text">The whole token</param>
		/// <returns></returns>
		private string GetTagName(string text)
		{
			// Strips the delimiters by length and trims, so "{{ Total:c2 }}" gives "Total:c2"; the
			// token must be at least as long as both delimiters together, which every regex match
			// is.
			return text.Substring(_openingPattern.Length, text.Length - (_openingPattern.Length + _closingPattern.Length)).Trim();
		}

		public static string Parse(string text, object instance, params TemplateTag[] extraTags)
		{
			return Parse(text, instance, _defaultOpeningPattern, _defaultClosingPattern, extraTags);
		}

		private static IEnumerable<string> GetTemplateTags(string text, string openingPattern, string closingPattern, params TemplateTag[] extraTags)
		{
			TemplateParser parser = new TemplateParser(openingPattern, closingPattern);
			// Do we have a template? If so, then let us parse out the tags.
			parser.FindTagsInTemplateString(text);

			foreach (TemplateTag tag in extraTags)
				parser.AddTag(tag.Tag, tag.Value);

			List<string> tags = new List<string>();
			tags.AddRange(parser._templateTags.Keys);

			foreach (var key in parser._additionalTags.Keys)
			{
				if (!tags.Contains(key))
					tags.Add(key);
			}

			return tags;
		}

		public static bool ValidateTemplateText(string text, object instance, params TemplateTag[] extraTags)
		{
			return ValidateTemplateText(text, instance, _defaultOpeningPattern, _defaultClosingPattern, extraTags);
		}
		public static bool ValidateTemplateText(string text, object instance, string openingPattern, string closingPattern, params TemplateTag[] extraTags)
		{
			// Only tags found in the text are checked; those that an extra tag supplies need no field.
			var tags = GetTemplateTags(text, openingPattern, closingPattern);

			if (tags != null)
			{
				foreach (var tag in tags)
				{
					// An empty tag such as "{{}}" fails validation, and with an instance every other
					// tag must be a mapped field of the store type, without its ":format" suffix.
					if (String.IsNullOrEmpty(tag))
						return false;
					else if (instance != null && !Array.Exists(extraTags ?? new TemplateTag[0], i => i != null && i.Tag == tag) && !MappingStore.Exists(EntityStore.GetStoreType(instance.GetType()), tag.Split(':')[0].Trim()))
						return false;
				}
			}

			return true;
		}

		public static string Parse(string text, object instance, string openingPattern, string closingPattern, params TemplateTag[] extraTags)
		{
			// Null, empty and whitespace text come back unchanged.
			if (String.IsNullOrWhiteSpace(text))
				return text;

			TemplateParser parser = new TemplateParser(openingPattern, closingPattern);
			// Do we have a template? If so, then let us parse out the tags.
			parser.FindTagsInTemplateString(text);

			if (extraTags != null)
			{
				foreach (TemplateTag tag in extraTags)
				{
					if (tag != null)
						parser.AddTag(tag.Tag, tag.Value);
				}
			}

			// Use the template tags and sync with the instance, but only if not already defined in Extra Tags
			// Iterate through each of the tags, and set the value.
			foreach (var item in parser.TemplateTags)
			{
				var tag = item.Value;

				// If the tag already exists in AdditionalTags, just skip this section.
				if (parser._additionalTags.ContainsKey(tag.Tag))
					continue;

				if (instance != null)
				{
					var instanceType = instance.GetType();

					// Look for the template tag on the object.
					string[] parts;
					string format = null;

					// check to see if we have an applied format string (i.e. <var>Total:c2</var>)
					parts = tag.Tag.Split(':', 2);
					string applyTag = parts[0].Trim();

					if (parts.Length > 1)
						format = "{0:" + parts[1].Trim() + "}";

					// Tags that are not mapped on the store type keep their empty value, so they
					// render as empty text.
					if (MappingStore.Exists(EntityStore.GetStoreType(instanceType), applyTag))
					{
						object value = ValueRetriever.GetLabel(instance, applyTag);

						if (value != null)
						{
							// The format string is built from template text; an invalid specifier
							// throws a FormatException, which HtmlTemplate catches and logs.
							if (!String.IsNullOrEmpty(format))
								tag.Value = String.Format(format, value);
							else
								tag.Value = value.ToString();
						}
						else
							tag.Value = string.Empty;
					}
				}
			}

			return parser.ParseTemplateString(text);
		}

		// Used to parse a template file from disk into a string
		/// <summary>
		/// Reads a template from disk and returns a string with all tags replaced with their
		///  respective values.
		/// </summary>
		/// <param name="templateFilename">Path to the template file.</param>
		/// <returns>Text of the parsed template.</returns>
		private string ParseTemplateFile(string templateFilename)
		{
			string templateBuffer;

			templateBuffer = FileToBuffer(templateFilename);

			return ParseTemplateString(templateBuffer);
		}


		// Used to parse a template that has been loaded into a buffer
		/// <summary>
		/// Takes a template and replaces all tag matches with their respective values.
		/// </summary>
		/// <param name="template">Template that will be parsed.</param>
		/// <returns>Text of the parsed template.</returns>
		private string ParseTemplateString(string template)
		{
			// Create our MatchEvaluator
			MatchEvaluator evaluator = new MatchEvaluator(ReplaceTagHandler);

			// Use the replace function to build the new text buffer from the parsed buffer.
			return Regex.Replace(template, this.MatchPattern, evaluator);
		}

		/// <summary>
		/// Removes a tag from the TemplateTags collection.
		/// </summary>
		/// <param name="tag">Tag to remove.</param>
		public void RemoveTag(string tag)
		{
			this._templateTags.Remove(tag);
		}

		/// <summary>
		/// Loads a file into a string
		/// </summary>
		/// <param name="filename">Path to file being read.</param>
		/// <returns></returns>
		private static string FileToBuffer(string filename)
		{
			if (!File.Exists(filename))
				throw new ArgumentNullException(filename, "Template file does not exist");

			StreamReader sr = new StreamReader(filename);

			string buffer = sr.ReadToEnd();
			sr.Close();

			return buffer;
		}

		/// <summary>
		/// Match evaluator function matching tags with TemplateTags and returning
		/// the tag's value.
		/// </summary>
		/// <param name="token">Token found by regex</param>
		/// <returns>Tag's value</returns>
		private string ReplaceTagHandler(Match token)
		{
			// Lookups use the trimmed name, so spaces inside delimiters do not matter but case
			// does.
			string tag = GetTagName(token.Value);

			if (_additionalTags.ContainsKey(tag))
				return _additionalTags[tag].Value;
			else if (_templateTags.ContainsKey(tag))
				return _templateTags[tag].Value;

			return string.Empty;
		}
	}
}
