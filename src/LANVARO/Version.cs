#region Using Directives

using System;
using System.Linq;

#endregion Using Directives

namespace CALRIBEX.LANVARO
{
    /// <summary>
    /// A version read from an assembly's version text, which may be free-form such as
    /// "1.2.3-beta+build"; the numeric parts are taken from the leading dotted numbers.
    /// </summary>
    public class Version
    {
        private readonly string _text;

        private Version(string text, int[] parts)
        {
            _text = text;
            Major = parts.ElementAtOrDefault(0);
            Minor = parts.ElementAtOrDefault(1);
            Build = parts.ElementAtOrDefault(2);
            Revision = parts.ElementAtOrDefault(3);
        }

        public int Major { get; private set; }
        public int Minor { get; private set; }
        public int Build { get; private set; }
        public int Revision { get; private set; }

        public static Version Parse(string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException(nameof(text));
            }
            var numeric = new string(text.TakeWhile(c => char.IsDigit(c) || c == '.').ToArray());
            var parts = numeric.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
            return new Version(text, parts);
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
