/*
 * Holds a named file's bytes in memory. MimeType is not stored: each read looks it up from Name
 * through MimeMapping, so changing the name changes the reported type.
 */
namespace CALRIBEX.LANVARO.Model
{
    public class FileContent
    {
        public FileContent()
        {
        }

        public FileContent(string name, byte[] content)
        {
            Name = name;
            Content = content;
        }

        public string Name { get; set; }

        public byte[] Content { get; set; }

        public string MimeType
        {
            get
            {
                return MimeMapping.MimeUtility.GetMimeMapping(Name);
            }
        }
    }
}
