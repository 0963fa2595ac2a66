using System;
using System.IO;
using CALRIBEX.LANVARO.Model.Attribute;

namespace CALRIBEX.LANVARO.Model
{
    [PersistedPoco]
    public class EntityFile : Poco
    {
        [PersistedState]
        public virtual string Filename { get; set; }
        [PersistedState]
        public virtual string Copyright { get; set; }
        [PersistedState]
        public virtual string Title { get; set; }
        
        /// <summary>
        /// Prueft, ob datei existiert
        /// </summary>
        public virtual bool Exists()
        {
            // Without an ID or a filename there is no location to build, so false is returned
            // before the disk is touched.
            if (ID == Guid.Empty)
            {
                return false;
            }

            if (String.IsNullOrEmpty(Filename))
            {
                return false;
            }

            return System.IO.File.Exists(GetFileLocation());
        }

        public static string GetMediaDirectory(Guid id)
        {
            return Application.Current.ResolveLocation("media", id.ToString());
        }

        public virtual string GetFileLocation()
        {
            return System.IO.Path.Combine(GetMediaDirectory(ID), Filename);
        }
    }
}
