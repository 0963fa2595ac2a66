// Stand-in for the MimeMapping package (not served by the registry here): the one member the
// framework calls, handing on to ASP.NET Core's table of file extensions.
using Microsoft.AspNetCore.StaticFiles;

namespace MimeMapping
{
    public static class MimeUtility
    {
        public const string UnknownMimeType = "application/octet-stream";

        private static readonly FileExtensionContentTypeProvider Provider = new FileExtensionContentTypeProvider();

        /// <summary>
        /// The MIME type for the file name's extension; unknown extensions give
        /// application/octet-stream.
        /// </summary>
        public static string GetMimeMapping(string file)
        {
            string contentType;
            return file != null && Provider.TryGetContentType(file, out contentType) ? contentType : UnknownMimeType;
        }
    }
}
