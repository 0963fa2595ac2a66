using System;

namespace CALRIBEX.LANVARO.Template
{
	/// <summary>
	/// Name/value pair; setters raise change events only when the value actually differs.
	/// </summary>
	public class TemplateTag
	{
		private string _tag;
		private string _value;

		public TemplateTag()
		{
			_tag = string.Empty;
			_value = string.Empty;
		}

		/// <summary>
		/// Creates a template tag with specific values.
		/// </summary>
		/// <param name="tag">Tag that is found in a template.</param>
		/// <param name="value">Value that is used to replace the tag on output.</param>
		public TemplateTag(string tag, string value)
		{
			_tag = tag;
			_value = value;
		}

		/// <summary>
		/// Gets and sets a tag.
		/// </summary>
		public string Tag
		{
			get
			{
				return _tag;
			}
			set
			{
				// Ordinal string comparison, so a case-only change still counts as a change.
				if (_tag != value)
				{
					_tag = value;
					OnTagChanged();
				}
			}
		}

		/// <summary>
		/// Gets and sets a replacement value.
		/// </summary>
		public string Value
		{
			get
			{
				return _value;
			}
			set
			{
				if (_value != value)
				{
					_value = value;
					OnValueChanged();
				}
			}
		}

		//Events
		public event EventHandler TagChanged;
		public event EventHandler ValueChanged;

		protected virtual void OnTagChanged()
		{
			if (TagChanged != null)
				TagChanged(this, EventArgs.Empty);
		}

		protected virtual void OnValueChanged()
		{
			if (ValueChanged != null)
				ValueChanged(this, EventArgs.Empty);
		}
	}
}
