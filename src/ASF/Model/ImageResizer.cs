/*
 * Resizes, crops and recompresses encoded images held as byte arrays using System.Drawing. The
 * public Resize overloads pick a fill colour, transparent when the source has an alpha channel and
 * black otherwise, and dispatch by ScaleMode to ScaleByCrop, ScaleByMaxSize or ScaleByFixedSize.
 * Each scaler decodes the bytes into an Image, draws onto a new 32-bit ARGB bitmap cleared to the
 * fill colour, and re-encodes it as PNG when the fill is transparent and as JPEG otherwise. The
 * fill colour therefore sets both the background of any padding and the output format. Compress
 * re-encodes an opaque image as JPEG at a given quality.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace CALRIBEX.ASF.Model
{
    public static class ImageResizer
    {
        #region NetBlocks.Imaging.ImageResizer 

        /// <summary>
        /// The source is decoded here only to read its alpha flag and is decoded again by the
        /// chosen scaler; the fill colour picked here also sets the output format.
        /// </summary>
        public static byte[] Resize(byte[] data, int width, int height, ScaleMode scaleMode)
        {
            if (IsTransparent(data))
            {
                return Resize(data, width, height, scaleMode, Color.Transparent);
            }
            else
            {
                return Resize(data, width, height, scaleMode, Color.Black);
            }
        }

        public static byte[] Resize(byte[] data, int width, int height, ScaleMode scaleMode, Color fillColor)
        {
            // Crop fills the exact target after cutting the source to the target's aspect ratio,
            // MaxSize shrinks within the limits keeping the ratio so the output can be smaller
            // than width by height, and FixedSize returns exactly width by height with fill bands
            // where the ratios differ.
            switch (scaleMode)
            {
                case ScaleMode.Crop:
                    return ScaleByCrop(data, width, height, fillColor);
                case ScaleMode.MaxSize:
                    return ScaleByMaxSize(data, width, height, fillColor);
                case ScaleMode.FixedSize:
                    return ScaleByFixedSize(data, width, height, fillColor);
                default:
                    throw new Exception("Unsupported scalemode.");
            }
        }

        /// <summary>
        /// The area of size areaWidth by areaHeight at (x, y) is cut first and the cut is then
        /// scaled; the alpha check runs on the original data, so both steps share one fill colour.
        /// </summary>
        public static byte[] Resize(byte[] data, int width, int height, int x, int y, int areaWidth, int areaHeight, ScaleMode scaleMode)
        {
            if (IsTransparent(data))
            {
                data = Crop(data, areaWidth, areaHeight, x, y, Color.Transparent);
                return Resize(data, width, height, scaleMode, Color.Transparent);
            }
            else
            {
                data = Crop(data, areaWidth, areaHeight, x, y, Color.Black);
                return Resize(data, width, height, scaleMode, Color.Black);
            }
        }

        /// <summary>
        /// Cuts the area at (x, y) first and then scales that area, as the overload without a
        /// colour does.
        /// </summary>
        public static byte[] Resize(byte[] data, int width, int height, int x, int y, int areaWidth, int areaHeight, ScaleMode scaleMode, Color fillColor)
        {
            data = Crop(data, areaWidth, areaHeight, x, y, fillColor);
            switch (scaleMode)
            {
                case ScaleMode.Crop:
                    return ScaleByCrop(data, width, height, fillColor);
                case ScaleMode.MaxSize:
                    return ScaleByMaxSize(data, width, height, fillColor);
                case ScaleMode.FixedSize:
                    return ScaleByFixedSize(data, width, height, fillColor);
                default:
                    throw new Exception("Unsupported scalemode.");
            }
        }

        public static byte[] Compress(byte[] data, long quality)
        {
            // The image is read from the sources stream, so the finally block disposes the image
            // before the using statement closes both streams; GDI+ needs the stream open while the
            // image lives.
            using (MemoryStream sources = new MemoryStream(data, 0, data.Length), targets = new MemoryStream())
            {
                var hasTransparency = IsTransparent(data);

                sources.Write(data, 0, data.Length);
                var image = Image.FromStream(sources, true);

                try
                {
                    // Quality is checked before the alpha branch, so a value outside 0 to 100
                    // throws ArgumentOutOfRangeException whatever the image.
                    var encoderParams = GetEncoderParams(quality);
                    if (hasTransparency)
                    {
                        throw new NotImplementedException();
                    }
                    else
                    {
                        // Finds the installed JPEG codec by MIME type and hands it the single
                        // quality parameter.
                        var jpegCodeInfo = GetEncoderInfo("image/jpeg");
                        image.Save(targets, jpegCodeInfo, encoderParams);
                        return targets.ToArray();
                    }
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    image.Dispose();
                }
            }
        }

        /// <summary>
        /// The stream is left open, since GDI+ may need it for later reads of the image.
        /// </summary>
        static Image ConvertByteArrayToImage(byte[] data)
        {
            var stream = new MemoryStream(data, 0, data.Length);
            stream.Write(data, 0, data.Length);
            // validateImageData is true, so bytes that are not a decodable image make
            // Image.FromStream throw ArgumentException.
            return Image.FromStream(stream, true);
        }

        /// <summary>
        /// PNG keeps the alpha channel, which JPEG cannot store.
        /// </summary>
        static byte[] ConvertImageToByteArray(Image imageToConvert, bool hasTransparancy)
        {
            if (hasTransparancy)
            {
                return ConvertImageToByteArray(imageToConvert, ImageFormat.Png);
            }
            else
            {
                return ConvertImageToByteArray(imageToConvert, ImageFormat.Jpeg);
            }
        }

        static byte[] ConvertImageToByteArray(Image imageToConvert, ImageFormat format)
        {
            using (var stream = new MemoryStream())
            {
                imageToConvert.Save(stream, format);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Centres the cut: for an 800x600 image cut to 600x600, x is (800 - 600) / 2 = 100 and y
        /// is 0; integer division drops odd halves, so a width of 801 also gives 100.
        /// </summary>
        static Image Crop(Image image, int width, int height, Color fillColor)
        {
            //center cropping
            int x = (image.Width - width) / 2;
            int y = (image.Height - height) / 2;

            return Crop(image, width, height, x, y, fillColor);
        }

        /// <summary>
        /// Creates a width by height ARGB bitmap, copies the source region starting at (x, y) onto
        /// it at scale 1:1, and falls back to 96 DPI when the source reports no resolution.
        /// </summary>
        static Image Crop(Image image, int width, int height, int x, int y, Color fillColor)
        {
            var bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            bmp.SetResolution(image.HorizontalResolution > 0 ? image.HorizontalResolution : 96, image.VerticalResolution > 0 ? image.VerticalResolution : 96);

            var gfx = Graphics.FromImage(bmp);
            // SourceCopy writes the source pixels with their alpha instead of blending them over
            // the fill, so transparent areas of the source stay transparent.
            gfx.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
            gfx.Clear(fillColor);
            gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            gfx.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            gfx.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            gfx.DrawImage(image, new Rectangle(0, 0, width, height), x, y, width, height, GraphicsUnit.Pixel);
            gfx.Dispose();

            return bmp;
        }

        static byte[] Crop(byte[] data, int width, int height, int x, int y, Color fillColor)
        {
            Image image = ConvertByteArrayToImage(data);

            // When the image already has the requested size the original bytes come back
            // unchanged, so x and y are ignored and the input format is kept without re-encoding.
            if (image.Width == width && image.Height == height)
            {
                return data;
            }

            // PNG is chosen only for the named Color.Transparent; a colour built with
            // Color.FromArgb and alpha 0 compares unequal to it and gives JPEG.
            return ConvertImageToByteArray(Crop(image, width, height, x, y, fillColor), fillColor == Color.Transparent);
        }

        static bool IsTransparent(byte[] data)
        {
            using (var image = ConvertByteArrayToImage(data))
            {
                return IsTransparent(image);
            }
        }

        /// <summary>
        /// HasAlpha comes from the decoded pixel format having an alpha channel, so this does not
        /// check whether any pixel is actually see-through.
        /// </summary>
        static bool IsTransparent(Image image)
        {
            return (image.Flags & (int)ImageFlags.HasAlpha) > 0;
        }

        /// <summary>
        /// Like the other private overloads without a colour, this picks a transparent fill for
        /// sources with alpha and black otherwise.
        /// </summary>
        static byte[] ScaleByCrop(byte[] data, int width, int height, int x, int y)
        {
            if (IsTransparent(data))
            {
                return ScaleByCrop(data, width, height, x, y, Color.Transparent);
            }
            else
            {
                return ScaleByCrop(data, width, height, x, y, Color.Black);
            }
        }

        /// <summary>
        /// Makes the same cut as the centred overload below, but the region's top-left corner is
        /// (x, y) instead of the centre.
        /// </summary>
        static byte[] ScaleByCrop(byte[] data, int width, int height, int x, int y, Color fillColor)
        {
            Image fullsizeImage = ConvertByteArrayToImage(data);

            int cropX = 0;
            int cropY = 0;

            // A zero height, of the source or of the target, makes this decimal division throw
            // DivideByZeroException.
            decimal imageRatio = (decimal)fullsizeImage.Width / (decimal)fullsizeImage.Height;
            decimal thumbnailRatio = (decimal)width / (decimal)height;

            if (imageRatio < thumbnailRatio)
            {
                cropX = fullsizeImage.Width;
                cropY = (int)Math.Floor((decimal)(fullsizeImage.Width) / thumbnailRatio);
            }
            else
            {
                cropX = (int)Math.Floor((decimal)(fullsizeImage.Height) * thumbnailRatio);
                cropY = fullsizeImage.Height;
            }

            fullsizeImage = Crop(fullsizeImage, cropX, cropY, x, y, fillColor);
            fullsizeImage = ScaleByFixedSize(fullsizeImage, width, height, fillColor);

            return ConvertImageToByteArray(fullsizeImage, fillColor == Color.Transparent);
        }

        static byte[] ScaleByCrop(byte[] data, int width, int height, Color fillColor)
        {
            Image fullsizeImage = ConvertByteArrayToImage(data);

            int cropX = 0;
            int cropY = 0;

            // The cut is the largest region with the target's aspect ratio: a 1000x500 source for
            // a 200x200 target has ratio 2 against 1, so the cut is 500x500; a 500x1000 source for
            // 200x100 has 0.5 against 2, so the cut is 500 wide and floor(500 / 2) = 250 high.
            decimal imageRatio = (decimal)fullsizeImage.Width / (decimal)fullsizeImage.Height;
            decimal thumbnailRatio = (decimal)width / (decimal)height;

            // A source narrower than the target ratio keeps its full width and loses height;
            // otherwise it keeps its full height and loses width.
            if (imageRatio < thumbnailRatio)
            {
                cropX = fullsizeImage.Width;
                cropY = (int)Math.Floor((decimal)(fullsizeImage.Width) / thumbnailRatio);
            }
            else
            {
                cropX = (int)Math.Floor((decimal)(fullsizeImage.Height) * thumbnailRatio);
                cropY = fullsizeImage.Height;
            }

            fullsizeImage = Crop(fullsizeImage, cropX, cropY, fillColor);
            // The cut already has the target's aspect ratio, so the fixed-size step leaves at most
            // rounding-sized bands of fill.
            fullsizeImage = ScaleByFixedSize(fullsizeImage, width, height, fillColor);

            return ConvertImageToByteArray(fullsizeImage, fillColor == Color.Transparent);
        }

        static byte[] ScaleByCrop(byte[] data, int width, int height)
        {
            if (IsTransparent(data))
            {
                return ScaleByCrop(data, width, height, Color.Transparent);
            }
            else
            {
                return ScaleByCrop(data, width, height, Color.Black);
            }
        }

        static byte[] Crop(byte[] data, int width, int height, int x, int y)
        {
            if (IsTransparent(data))
            {
                return Crop(data, width, height, x, y, Color.Transparent);
            }
            else
            {
                return Crop(data, width, height, x, y, Color.Black);
            }
        }

        static byte[] ScaleByFixedHeight(byte[] data, int height)
        {
            if (IsTransparent(data))
            {
                return ScaleByFixedHeight(data, height, Color.Transparent);
            }
            else
            {
                return ScaleByFixedHeight(data, height, Color.Black);
            }
        }

        static byte[] ScaleByFixedHeight(byte[] data, int height, Color fillColor)
        {
            Image fullsizeImage = ConvertByteArrayToImage(data);

            float ratio = (float)fullsizeImage.Width / (float)fullsizeImage.Height;
            // Width follows the source ratio: a 1024x768 source at height 300 gets width 300 x
            // 1.333 = 400; Convert.ToInt32 rounds halves to the even integer.
            int width = Convert.ToInt32(height * ratio);

            var newImage = ScaleByFixedSize(fullsizeImage, width, height, fillColor);

            return ConvertImageToByteArray(newImage, fillColor == Color.Transparent);
        }

        static byte[] ScaleByFixedSize(byte[] data, int width, int height)
        {
            if (IsTransparent(data))
            {
                return ScaleByFixedSize(data, width, height, Color.Transparent);
            }
            else
            {
                return ScaleByFixedSize(data, width, height, Color.Black);
            }
        }

        static byte[] ScaleByFixedSize(byte[] data, int width, int height, Color fillColor)
        {
            Image fullsizeImage = ConvertByteArrayToImage(data);

            var newImage = ScaleByFixedSize(fullsizeImage, width, height, fillColor);

            return ConvertImageToByteArray(newImage, fillColor == Color.Transparent);
        }

        static byte[] ScaleByFixedWidth(byte[] data, int width)
        {
            if (IsTransparent(data))
            {
                return ScaleByFixedWidth(data, width, Color.Transparent);
            }
            else
            {
                return ScaleByFixedWidth(data, width, Color.Black);
            }
        }

        static byte[] ScaleByFixedWidth(byte[] data, int width, Color fillColor)
        {
            Image fullsizeImage = ConvertByteArrayToImage(data);

            float ratio = (float)fullsizeImage.Width / (float)fullsizeImage.Height;
            // Height follows the source ratio: a 1024x768 source at width 512 gets height 512 /
            // 1.333 = 384.
            int height = Convert.ToInt32(width / ratio);

            var newImage = ScaleByFixedSize(fullsizeImage, width, height, fillColor);

            return ConvertImageToByteArray(newImage, fillColor == Color.Transparent);
        }

        static byte[] ScaleByMaxSize(byte[] data, int maxWidth, int maxHeight)
        {
            if (IsTransparent(data))
            {
                return ScaleByMaxSize(data, maxWidth, maxHeight, Color.Transparent);
            }
            else
            {
                return ScaleByMaxSize(data, maxWidth, maxHeight, Color.Black);
            }
        }

        static byte[] ScaleByMaxSize(byte[] data, int maxWidth, int maxHeight, Color fillColor)
        {
            Image fullsizeImage = ConvertByteArrayToImage(data);

            Size size = GetMaxSize(maxWidth, maxHeight, fullsizeImage.Width, fullsizeImage.Height);

            // Scale stretches to exactly the computed size, which already keeps the source ratio,
            // so no fill bands appear.
            return ConvertImageToByteArray(Scale(fullsizeImage, size.Width, size.Height, fillColor), fillColor == Color.Transparent);
        }

        static byte[] ScaleByMinSize(byte[] data, int minWidth, int minHeight)
        {
            if (IsTransparent(data))
            {
                return ScaleByMinSize(data, minWidth, minHeight, Color.Transparent);
            }
            else
            {
                return ScaleByMinSize(data, minWidth, minHeight, Color.Black);
            }
        }

        static byte[] ScaleByMinSize(byte[] data, int minWidth, int minHeight, Color fillColor)
        {
            Image fullsizeImage = ConvertByteArrayToImage(data);

            // Unlike the max-size path this can enlarge, because the result is computed from the
            // minimums whatever the source size.
            Size size = GetMinSize(minWidth, minHeight, fullsizeImage.Width, fullsizeImage.Height);

            return ConvertImageToByteArray(Scale(fullsizeImage, size.Width, size.Height, fillColor), fillColor == Color.Transparent);
        }

        private static ImageCodecInfo GetEncoderInfo(string mimeType)
        {
            ImageCodecInfo[] encoders;
            encoders = ImageCodecInfo.GetImageEncoders();
            // Searches the installed encoders one by one and returns null when none has the MIME
            // type.
            for (int j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }

        private static EncoderParameters GetEncoderParams(long quality)
        {
            // For the JPEG encoder, 0 gives the strongest compression and 100 the best quality.
            if (quality < 0 || quality > 100)
                throw new ArgumentOutOfRangeException("quality must be between 0 and 100.");

            EncoderParameter qualityParam = new EncoderParameter(Encoder.Quality, quality);
            EncoderParameters encoderParams = new EncoderParameters(1);
            encoderParams.Param[0] = qualityParam;

            return encoderParams;
        }

        /// <summary>
        /// Only shrinks, keeping the ratio: width is capped first, then height, so both limits hold
        /// at the end. A 2000x1000 source with limits 800x800 becomes 800x400; a 1000x2000 source
        /// first becomes 800x1600 and then 400x800. A source within both limits keeps its own size.
        /// </summary>
        private static Size GetMaxSize(int maxWidth, int maxHeight, int width, int height)
        {
            // keep aspect ratio

            // keep width-height-ratio
            decimal ratio = (decimal)width / (decimal)height;

            // resize if needed
            if (width > maxWidth)
            {
                width = maxWidth;
                height = Convert.ToInt32((decimal)width / ratio);
            }

            if (height > maxHeight)
            {
                height = maxHeight;
                width = Convert.ToInt32((decimal)height * ratio);
            }

            return new Size(width, height);
        }

        private static Size GetMinSize(int minWidth, int minHeight, int width, int height)
        {
            // keep aspect ratio

            // keep width-height-ratio
            decimal ratio = (decimal)width / (decimal)height;

            // A landscape source takes the minimum height and derives its width, and anything else
            // takes the minimum width: 1600x900 with minimums 300x300 gives 533x300, since 300 x
            // 1.777 = 533.3 rounds down.
            if (ratio > 1)
            {
                height = minHeight;
                width = Convert.ToInt32((decimal)height * ratio);
            }
            else
            {
                width = minWidth;
                height = Convert.ToInt32((decimal)width / ratio);
            }

            return new Size(width, height);
        }

        /// <summary>
        /// Stretches the whole source onto exactly width by height without keeping its ratio;
        /// unlike Crop, the source resolution is copied without a 96 DPI fallback.
        /// </summary>
        private static Image Scale(Image image, int width, int height, Color fillColor)
        {
            var bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            bmp.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            var gfx = Graphics.FromImage(bmp);
            gfx.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
            gfx.Clear(fillColor);
            gfx.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            gfx.DrawImage(image, new Rectangle(0, 0, width, height), new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
            gfx.Dispose();

            // Copies the bitmap so the returned image is independent of the drawing surface, and
            // releases the drawing surface.
            using (bmp)
            {
                return new Bitmap(bmp);
            }
        }

        /// <summary>
        /// Fits the whole image inside width by height and centres it, leaving fill-coloured bands
        /// on the other axis. For 800x600 into 200x200 the factors are 0.25 and 0.333; the smaller
        /// one, 0.25, gives a 200x150 picture placed at y = (200 - 150) / 2 = 25.
        /// </summary>
        private static Image ScaleByFixedSize(Image image, int width, int height, Color fillColor)
        {
            var cropX = image.Width;
            var cropY = image.Height;

            var sourceX = 0;
            var sourceY = 0;

            var destX = 0;
            var destY = 0;

            float nPercent = 0;

            var nPercentW = ((float)width / (float)cropX);
            var nPercentH = ((float)height / (float)cropY);

            if (nPercentH < nPercentW)
            {
                nPercent = nPercentH;
                // Convert.ToInt16 rounds the offset and throws OverflowException if it falls
                // outside the short range.
                destX = System.Convert.ToInt16((width - (cropX * nPercent)) / 2);
            }
            else
            {
                nPercent = nPercentW;
                destY = System.Convert.ToInt16((height - (cropY * nPercent)) / 2);
            }

            var destWidth = (int)(cropX * nPercent);
            var destHeight = (int)(cropY * nPercent);

            var bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            bmp.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            var gfx = Graphics.FromImage(bmp);
            gfx.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceCopy;
            gfx.Clear(fillColor);
            gfx.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            // The destination starts 2 pixels before the computed offset and is 10 pixels larger
            // each way, so the drawing reaches up to 8 pixels past the computed area on the right
            // and bottom.
            gfx.DrawImage(image, new Rectangle(destX - 2, destY - 2, destWidth + 10, destHeight + 10), new Rectangle(sourceX, sourceY, cropX, cropY), GraphicsUnit.Pixel);
            gfx.Dispose();

            return new Bitmap(bmp);
        }

        #endregion

    }
}
