#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

#endregion Using Directives

namespace CALRIBEX.LANVARO
{
    /// <summary>
    /// A dotted path through the model, such as "Customer.Address.City". Strings convert to a path
    /// and the path prints back as the same dotted text, which dynamic LINQ also accepts.
    /// </summary>
    public struct Path
    {
        public static readonly Path Empty = new Path(new string[0]);

        private readonly string[] _parts;

        public Path(string path)
            : this(string.IsNullOrEmpty(path) ? new string[0] : path.Split('.'))
        {
        }

        public Path(string first, string second)
            : this(new[] { first, second })
        {
        }

        public Path(params string[] parts)
            : this((IEnumerable<string>)parts)
        {
        }

        public Path(IEnumerable<string> parts)
        {
            _parts = parts == null ? new string[0] : parts.Where(i => !string.IsNullOrEmpty(i)).ToArray();
        }

        /// <summary>
        /// The names along the path, first to last.
        /// </summary>
        public IEnumerable<string> Parts
        {
            get { return _parts ?? new string[0]; }
        }

        public bool IsEmpty
        {
            get { return !Parts.Any(); }
        }

        public string First
        {
            get { return Parts.FirstOrDefault(); }
        }

        /// <summary>
        /// The path after its first name.
        /// </summary>
        public Path Rest
        {
            get { return new Path(Parts.Skip(1)); }
        }

        public static implicit operator Path(string path)
        {
            return new Path(path);
        }

        public override string ToString()
        {
            return string.Join(".", Parts);
        }

        public override bool Equals(object obj)
        {
            return obj is Path && string.Equals(ToString(), obj.ToString(), StringComparison.OrdinalIgnoreCase);
        }

        public override int GetHashCode()
        {
            return ToString().ToLowerInvariant().GetHashCode();
        }
    }
}
