/*
 * Checks the image helper against images made in memory: a PNG of one flat half-transparent red
 * and a JPEG of seeded random noise, both 200x100. Each image is resized through both Resize
 * overloads in every scale mode and checked for size and format. A square source region is then
 * cropped, and the JPEG is compressed at two qualities.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using CALRIBEX.LANVARO.Model;
using Xunit;

namespace CALRIBEX.LANVARO.Tests
{
    public class ImageTests
    {
        /// <summary>
        /// Encodes a width by height image at 96 dpi. The pixel loop checks the format in its
        /// condition, so it runs only for JPEG and a PNG keeps the single cleared color.
        /// </summary>
        private static byte[] CreateImage(int width, int height, ImageFormat format)
        {
            using (var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                bitmap.SetResolution(96, 96);
                graphics.Clear(Color.FromArgb(128, 255, 0, 0));
                // The fixed seed gives the same noise on each run, so the JPEG sizes compared at
                // the end stay steady.
                var random = new Random(1);
                for (int x = 0; x < width && format == ImageFormat.Jpeg; x++)
                {
                    for (int y = 0; y < height; y++)
                    {
                        bitmap.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
                    }
                }
                bitmap.Save(stream, format);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// The stream is left open because Image.FromStream needs it for as long as the image
        /// lives.
        /// </summary>
        private static Image Read(byte[] data)
        {
            return Image.FromStream(new MemoryStream(data));
        }

        [Fact]
        public void ResizeCropAndCompressPngAndJpeg()
        {
            var png = CreateImage(200, 100, ImageFormat.Png);
            var jpeg = CreateImage(200, 100, ImageFormat.Jpeg);
            Assert.True(ImageResizer.IsImage(png));
            Assert.True(ImageResizer.IsImage(jpeg));
            Assert.False(ImageResizer.IsImage(new byte[] { 1, 2, 3 }));

            // Each mode into 60x40, through both switches: MaxHeight keeps the 2:1 ratio at height 40.
            foreach (var (data, format) in new[] { (png, ImageFormat.Png), (jpeg, ImageFormat.Jpeg) })
            {
                // Expected sizes for a 200x100 source in a 60x40 box. Crop and FixedSize fill the
                // box exactly, MaxSize fits the width so the height becomes 30, and MaxHeight fits
                // the height so the width becomes 80.
                foreach (var (mode, size) in new[] { (ScaleMode.Crop, new Size(60, 40)), (ScaleMode.MaxSize, new Size(60, 30)), (ScaleMode.FixedSize, new Size(60, 40)), (ScaleMode.MaxHeight, new Size(80, 40)) })
                {
                    using (var image = Read(ImageResizer.Resize(data, 60, 40, mode)))
                    using (var framed = Read(ImageResizer.Resize(data, 60, 40, 0, 0, 200, 100, mode, Color.Black)))
                    {
                        Assert.Equal(size, image.Size);
                        Assert.Equal(size, framed.Size);
                        Assert.Equal(format, image.RawFormat);
                    }
                }
            }

            // Both source regions are square (80x80 and 50x50 at 10,10). Crop into 40x40 fills it,
            // and MaxSize within 60x40 is bounded by the height, so it also gives 40x40.
            using (var image = Read(ImageResizer.Resize(png, 40, 40, 10, 10, 80, 80, ScaleMode.Crop)))
            using (var framed = Read(ImageResizer.Resize(png, 60, 40, 10, 10, 50, 50, ScaleMode.MaxSize, Color.Transparent)))
            {
                Assert.Equal(new Size(40, 40), image.Size);
                Assert.Equal(new Size(40, 40), framed.Size);
            }

            var compressed = ImageResizer.Compress(jpeg, 10);
            // Quality 10 must encode smaller than quality 100. The noise keeps the JPEG from
            // shrinking to almost nothing at either quality.
            Assert.True(compressed.Length < ImageResizer.Compress(jpeg, 100).Length);
            // Compress is expected to refuse PNG input with a NotSupportedException.
            Assert.Throws<NotSupportedException>(() => ImageResizer.Compress(png, 10));
        }
    }
}
