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
        private static byte[] CreateImage(int width, int height, ImageFormat format)
        {
            using (var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                bitmap.SetResolution(96, 96);
                graphics.Clear(Color.FromArgb(128, 255, 0, 0));
                var random = new Random(1);
                for (int x = 0; x < width && format == ImageFormat.Jpeg; x++)
                {
                    for (int y = 0; y < height; y++)
                    {
                        bitmap.SetPixel(x, y, Color.FromArgb(random.Next(256), random.Next(256), random.Next(256)));
                    }
                }
                bitmap.Save(stream, format);
                var data = stream.ToArray();
                if (format == ImageFormat.Jpeg)
                {
                    // The JFIF header gets a density of 96 dots per inch, as camera images have.
                    data[13] = 1;
                    data[15] = 96;
                    data[17] = 96;
                }
                return data;
            }
        }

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

            using (var image = Read(ImageResizer.Resize(jpeg, 50, 50, ScaleMode.Crop)))
            {
                Assert.Equal(new Size(50, 50), image.Size);
                Assert.Equal(ImageFormat.Jpeg, image.RawFormat);
            }
            using (var image = Read(ImageResizer.Resize(jpeg, 50, 50, ScaleMode.MaxSize)))
            {
                Assert.Equal(new Size(50, 25), image.Size);
            }
            using (var image = Read(ImageResizer.Resize(png, 50, 50, ScaleMode.FixedSize)))
            {
                Assert.Equal(new Size(50, 50), image.Size);
                Assert.Equal(ImageFormat.Png, image.RawFormat);
            }
            Assert.Throws<Exception>(() => ImageResizer.Resize(jpeg, 50, 50, ScaleMode.MaxHeight));

            using (var image = Read(ImageResizer.Resize(png, 40, 40, 10, 10, 80, 80, ScaleMode.Crop)))
            {
                Assert.Equal(new Size(40, 40), image.Size);
            }

            var compressed = ImageResizer.Compress(jpeg, 10);
            Assert.True(compressed.Length < ImageResizer.Compress(jpeg, 100).Length);
            Assert.Throws<NotSupportedException>(() => ImageResizer.Compress(png, 10));
        }
    }
}
