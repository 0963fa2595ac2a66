/*
 * Brings images into the media store and removes unused ones. GetFromUrl downloads the bytes,
 * rejects non-images, saves the record and writes the file into the media folder of its ID.
 * Cleanup gathers the IDs of images that any stored entity refers to, then deletes every other
 * stored image with its folder.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using CALRIBEX.LANVARO.Model.Attribute;

#endregion Using Directives

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// An image kept in the media store, in the media folder of its ID like any EntityFile.
    /// </summary>
    [PersistedPoco]
    public class EntityImage : EntityFile
    {
        /// <summary>
        /// Downloads the image at the address into the media store and stores it at once.
        /// </summary>
        public static EntityImage GetFromUrl(string url)
        {
            byte[] data;
            using (var client = new HttpClient())
            {
                data = client.GetByteArrayAsync(url).GetAwaiter().GetResult();
            }
            // Checked before saving, so a non-image address leaves no record.
            if (!ImageResizer.IsImage(data))
            {
                throw new ModelException(string.Format("The address {0} does not give an image", url));
            }
            var name = System.IO.Path.GetFileName(new Uri(url).LocalPath);
            // The name is the last path segment: "/pics/cat.png" gives "cat.png"; a path ending in
            // "/" gives an empty name, so the file becomes "image" and the title stays empty.
            var image = new EntityImage { Filename = string.IsNullOrEmpty(name) ? "image" : name, Title = name };
            // Saved before the file is written, so a failed write leaves a record without a file.
            image.SaveEager();
            Directory.CreateDirectory(GetMediaDirectory(image.ID));
            File.WriteAllBytes(image.GetFileLocation(), data);
            return image;
        }

        /// <summary>
        /// Deletes the stored images, with their media folders, that no stored entity refers to.
        /// </summary>
        public static void Cleanup()
        {
            var referenced = new HashSet<Guid>();
            // Covers every registered class, regardless of the current user's read rights.
            foreach (var mapping in Application.Current.Mapping.Model.GetModel(false))
            {
                var items = mapping.AllItems().Where(i => i.ContentType.Inherits<EntityImage>()).ToList();
                if (items.Count == 0)
                {
                    continue;
                }
                foreach (var entity in EntityStore.Query(mapping.ContentType))
                {
                    foreach (var item in items)
                    {
                        var value = item.GetValue(entity);
                        // An item holds one image or a collection of them; nulls are dropped.
                        var images = value is IEnumerable ? ((IEnumerable)value).OfType<EntityImage>() : new[] { value as EntityImage };
                        referenced.UnionWith(images.Where(i => i != null).Select(i => i.ID));
                    }
                }
            }
            foreach (var image in PocoStore.Query<EntityImage>().ToList().Where(i => !referenced.Contains(i.ID)))
            {
                var directory = GetMediaDirectory(image.ID);
                image.DeleteEager();
                // A missing folder is skipped, since Directory.Delete would throw on it.
                if (Directory.Exists(directory))
                {
                    Directory.Delete(directory, true);
                }
            }
        }
    }
}
