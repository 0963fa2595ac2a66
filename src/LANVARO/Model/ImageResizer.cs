using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace CALRIBEX.LANVARO.Model
{
    /// <summary>
    /// ScaleMode, die bei der Größenanpassung benutzt werden kann.
    /// FixedSize: Die Größe des Bildes wird so verändert, dass das komplette Bild in den angegebenen Bereich passt.
    /// Es wird das komplette Bild genutzt, es kann aber die Seitenverhältnisse ändern.
    /// Alle Bildachen fangen bei 0/0 an und gehen bis zur angegebenen Größe.
    /// MaxSize: Die Größe des Bildes wird so verändert, dass die Seitenverhältnisse bleiben und die 
    /// Maximalen Werte nicht überschritten werden. Es wird das komplette Bild benutzt.
    /// Crop: Die Größe des Bildes wird so verändert, dass die Seitenverhältnisse so lange wie möglich erhalten bleiben,
    /// die Maximalen Werte aber nicht überschritten werden. Falls eine Seite von der Maximalen Größe abweicht, wird sie gecropt.
    /// Das Bild wird dabei automatisch mittig ausgeschnitten. Es kann aber auch ein Bereich angegeben werden, der ausgeschnitten
    /// wird. Passen Seitenverhältnisse nicht in die Maximalgröße, so wird mit der FillColor aufgefüllt.
    /// </summary>
    public static class ImageResizer
    {
        #region zentrale methoden

        /// <summary>
        /// Die Größe eines Bildes ändern
        /// </summary>
        /// <param name="data">Bild als ByteArray</param>
        /// <param name="width">gewünschte Breite</param>
        /// <param name="height">gewünschte Höhe</param>
        /// <param name="scaleMode">ScaleMode: siehe Definition</param>
        /// <returns>Bild als ByteArray</returns>
        public static byte[] Resize(byte[] data, int width, int height, ScaleMode scaleMode)
        {
            // Transparency is read from the decoded image's alpha flag, so a PNG without an alpha
            // channel is treated as opaque and padded with black.
            if (IsTransparent(data))
            {
                return Resize(data, width, height, scaleMode, Color.Transparent);
            }
            return Resize(data, width, height, scaleMode, Color.Black);
        }

        /// <summary>
        /// Die Größe eines Bildes ändern mit angegebener FillColor [info: Bezieht sich auf den hintergrund bei SkaleMode Crop oder MaxSize]
        /// </summary>
        /// <param name="data">Bild als ByteArray</param>
        /// <param name="width">gewünschte Breite</param>
        /// <param name="height">gewünschte Höhe</param>
        /// <param name="scaleMode">ScaleMode: siehe Definition</param>
        /// <param name="fillColor">Farbe zum Auffüllen (Crop) oder Hintergrund (MaxSize)</param>
        /// <returns>Bild als ByteArray</returns>
        public static byte[] Resize(byte[] data, int width,
           int height, ScaleMode scaleMode, Color fillColor)
        {
            // The fill colour also chooses the output format further down: Color.Transparent gives
            // PNG, any other colour gives JPEG.
            switch (scaleMode)
            {
                case ScaleMode.Crop:
                    return ScaleByCrop(data, width, height, fillColor);
                case ScaleMode.MaxSize:
                    return ScaleByMaxSize(data, width, height, fillColor);
                case ScaleMode.FixedSize:
                    return ScaleByFixedSize(data, width, height, fillColor);
                case ScaleMode.MaxHeight:
                    return ScaleByFixedHeight(data, height, fillColor);
                default:
                    throw new Exception("Unsupported scalemode.");
            }
        }

        /// <summary>
        /// Die Größe eines Bildes ändern. Mit angegebenem Beschneidungsbereich
        /// </summary>
        /// <param name="data">Bild als ByteArray</param>
        /// <param name="width">gewünschte Breite</param>
        /// <param name="height">gewünschte Höhe</param>
        /// <param name="x">Beschneidungsbereich X</param>
        /// <param name="y">Beschneidungsbereich Y</param>
        /// <param name="areaWidth">Beschneidungsbereich Breite</param>
        /// <param name="areaHeight">Beschneidungsbereich Höhe</param>
        /// <param name="scaleMode">ScaleMode: siehe Definition</param>
        /// <returns>Bild als ByteArray</returns>
        public static byte[] Resize(byte[] data, int width, int height, int x, int y, int areaWidth, int areaHeight, ScaleMode scaleMode)
        {
            // The selected area is cut out before any scaling, so x, y, areaWidth and areaHeight
            // are in pixels of the source image.
            if (IsTransparent(data))
            {
                // This Crop returns the input bytes unchanged when the source already has exactly
                // the area's size, which skips one re-encode.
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
        /// Die Größe eines Bildes ändern. Mit angegebenem Beschneidungsbereich und FillColor
        /// </summary>
        /// <param name="data">Bild als ByteArray</param>
        /// <param name="width">gewünschte Breite</param>
        /// <param name="height">gewünschte Höhe</param>
        /// <param name="x">Beschneidungsbereich X</param>
        /// <param name="y">Beschneidungsbereich Y</param>
        /// <param name="areaWidth">Beschneidungsbereich Breite</param>
        /// <param name="areaHeight">Beschneidungsbereich Höhe</param>
        /// <param name="scaleMode">ScaleMode: siehe Definition</param>
        /// <param name="fillColor">Farbe zum Auffüllen (Crop) oder Hintergrund (MaxSize)</param>
        /// <returns>Bild als ByteArray</returns>
        public static byte[] Resize(byte[] data, int width, int height, int x, int y, int areaWidth, int areaHeight, ScaleMode scaleMode, Color fillColor)
        {
            // As in the overload without a colour, the selected area is cut out before any
            // scaling, so x, y, areaWidth and areaHeight are in pixels of the source image.
            data = Crop(data, areaWidth, areaHeight, x, y, fillColor);
            switch (scaleMode)
            {
                case ScaleMode.Crop:
                    return ScaleByCrop(data, width, height, fillColor);
                case ScaleMode.MaxSize:
                    return ScaleByMaxSize(data, width, height, fillColor);
                case ScaleMode.FixedSize:
                    return ScaleByFixedSize(data, width, height, fillColor);
                case ScaleMode.MaxHeight:
                    return ScaleByFixedHeight(data, height, fillColor);
                default:
                    throw new Exception("Unsupported scalemode.");
            }
        }

        /// <summary>
        /// Qualität eines bildes auf der Seite einstellen zwischen 0 und 100
        /// </summary>
        /// <param name="data">Bild als ByteArray</param>
        /// <param name="quality">Qualität 0-100</param>
        /// <returns>Bild als ByteArray</returns>
        public static byte[] Compress(byte[] data, long quality)
        {
            // The stream wraps data directly, so Write overwrites the buffer with identical bytes
            // and leaves the position at the end; FromStream still decodes from the start.
            using (MemoryStream ms = new MemoryStream(data, 0, data.Length))
            {
                Image image;
                bool transparent = IsTransparent(data);
                ms.Write(data, 0, data.Length);
                image = Image.FromStream(ms, true);

                try
                {
                    using (MemoryStream memory = new MemoryStream())
                    {
                        EncoderParameters encoderParams = GetEncoderParams(quality);

                        // An image with an alpha channel always ends in NotSupportedException,
                        // because only the JPEG path exists and JPEG cannot hold alpha.
                        if (transparent)
                        {
                            throw new NotSupportedException();
                        }
                        else
                        {
                            ImageCodecInfo jgpEncoder = GetEncoderInfo("image/jpeg");
                            // GetEncoderInfo returns null when no JPEG encoder is registered, and
                            // Save then fails.
                            image.Save(memory, jgpEncoder, encoderParams);
                        }

                        return memory.ToArray();
                    }
                }
                catch (Exception)
                {
                    // The rethrow keeps the original stack trace; only the transparency check and
                    // the encoder can raise exceptions here.
                    throw;
                }
                finally
                {
                    image.Dispose();
                }
            }
        }

        #endregion zentrale methoden

        #region Hilfsmethoden

        /// <summary>
        /// Array of Byte zu Bild konvertieren
        /// </summary>
        /// <param name="data">Array of Bytes</param>
        /// <returns>Bild</returns>
        private static Image ConvertByteArrayToImage(byte[] data)
        {
            MemoryStream ms = new MemoryStream(data, 0, data.Length);
            ms.Write(data, 0, data.Length);
            // GDI+ images decoded from a stream need that stream for their whole lifetime, so it
            // is left open here.
            return Image.FromStream(ms, true);
        }

        /// <summary>
        /// Konvertiert ein Bild in ein Array of Bytes
        /// </summary>
        /// <param name="imageToConvert">zu konvertieredes Bild</param>
        /// <param name="hasTransparancy">ob Transparanz vorhanden ist</param>
        /// <returns>Converted Array of Bytes</returns>
        private static byte[] ConvertImageToByteArray(Image imageToConvert, bool hasTransparancy)
        {
            // Having transparency picks PNG, otherwise JPEG with default encoder settings, which
            // means no quality parameter is passed.
            return hasTransparancy ? ConvertImageToByteArray(imageToConvert, ImageFormat.Png) : ConvertImageToByteArray(imageToConvert, ImageFormat.Jpeg);
        }

        /// <summary>
        /// Konvertiert ein Bild in ein Array of Bytes
        /// </summary>
        /// <param name="imageToConvert">zu konvertieredes Bild</param>
        /// <param name="format">Format in dem konvertiert werden soll</param>
        /// <returns>Converted Array of Bytes</returns>
        private static byte[] ConvertImageToByteArray(Image imageToConvert, ImageFormat format)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                imageToConvert.Save(ms, format);
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Bild auf die angegebene Größe zuschneiden. Die Mitte des Bildes wird benutzt
        /// </summary>
        /// <param name="image">Quelle Bild</param>
        /// <param name="width">Breite des neuen Bildes</param>
        /// <param name="height">Höhe des neuen Bildes</param>
        /// <param name="fillColor">Farbe zum Auffüllen</param>
        /// <returns>zugeschnittenes Bild</returns>
        private static Image Crop(Image image, int width,
            int height, Color fillColor)
        {
            // Centres the window: a 1000 px wide source cropped to 600 gives an offset of
            // (1000-600)/2 = 200. A source smaller than the target gives a negative offset, and
            // the edges are padded with fillColor.
            int x = (image.Width - width) / 2;
            int y = (image.Height - height) / 2;
            return Crop(image, width, height, x, y, fillColor);
        }

        /// <summary>
        /// Bild auf die angegebene Größe zuschneiden. Mit Berücksichtigung des Auswahlbereiches
        /// </summary>
        /// <param name="image">Quelle Bild</param>
        /// <param name="width">Breite des neuen Bildes</param>
        /// <param name="height">Höhe des neuen Bildes</param>
        /// <param name="x">Koordinate X des Beschneidungsbereiches</param>
        /// <param name="y">Koordinate Y des Beschneidungsbereiches</param>
        /// <param name="fillColor">Farbe zum Auffüllen</param>
        /// <returns>zugeschnittenes Bild</returns>
        private static Image Crop(Image image, int width,
            int height, int x, int y, System.Drawing.Color fillColor)
        {
            Bitmap retVal = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            retVal.SetResolution(image.HorizontalResolution > 0 ? image.HorizontalResolution : 96, image.VerticalResolution > 0 ? image.VerticalResolution : 96);

            Graphics gfx = Graphics.FromImage(retVal);

            // SourceCopy makes Clear and DrawImage replace pixels rather than blend them, so a
            // transparent fill stays truly transparent.
            gfx.CompositingMode = CompositingMode.SourceCopy;
            gfx.Clear(fillColor);

            gfx.SmoothingMode = SmoothingMode.AntiAlias;
            gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;
            gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // Source and destination rectangles have the same size, so this copies pixels one to
            // one with no scaling.
            gfx.DrawImage(image, new Rectangle(0, 0, width,
               height), x, y, width, height, GraphicsUnit.Pixel);
            gfx.Dispose();

            return retVal;
        }

        /// <summary>
        /// Bild auf angegebene Größe zuschneiden. Mit Berücksichtigung des Auswahlbereiches
        /// </summary>
        /// <param name="data">Quelle Bild als ByteArray</param>
        /// <param name="width">Breite des neuen Bildes</param>
        /// <param name="height">Höhe des neuen Bildes</param>
        /// <param name="x">Koordinate X des Beschneidungsbereiches</param>
        /// <param name="y">Koordinate Y des Beschneidungsbereiches</param>
        /// <param name="fillColor">Farbe zum Auffüllen</param>
        /// <returns></returns>
        private static byte[] Crop(byte[] data, int width,
           int height, int x, int y, System.Drawing.Color fillColor)
        {
            Image image = ConvertByteArrayToImage(data);
            // When the size matches, the original bytes come back even if x or y are non-zero, so
            // the offset is ignored in that case.
            if (image.Width == width && image.Height == height)
            {
                return data;
            }
            else
            {
                return ConvertImageToByteArray(Crop(image, width, height, x, y, fillColor), fillColor == Color.Transparent);
            }
        }

        /// <summary>
        /// Prüft ob die übergebenen Daten ein Bild sind.
        /// </summary>
        /// <param name="bytes">Bild als ByteArray</param>
        /// <returns>True - das ist ein Bild</returns>
        public static bool IsImage(byte[] bytes)
        {
            try
            {
                using (MemoryStream sr = new MemoryStream(bytes))
                {
                    // Only ArgumentException counts as "not an image"; a null array makes
                    // MemoryStream throw ArgumentNullException, which derives from it, so null
                    // also returns false.
                    Image.FromStream(sr).Dispose();
                }
            }
            catch (ArgumentException)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Prüft ob das Bild Transparenz hat.
        /// </summary>
        /// <param name="data">Bild als ByteArray</param>
        /// <returns>True - die Bild hat Transparenz</returns>
        private static bool IsTransparent(byte[] data)
        {
            using (Image image = ConvertByteArrayToImage(data))
            {
                return IsTransparent(image);
            }
        }

        /// <summary>
        /// Prüft ob das Bild Transparenz hat.
        /// </summary>
        /// <param name="image">Bild</param>
        /// <returns>True - die Bild hat Transparenz</returns>
        private static bool IsTransparent(Image image)
        {
            // HasAlpha means the pixel format can hold alpha, not that any pixel is actually
            // transparent.
            return (image.Flags & (int)ImageFlags.HasAlpha) == (int)ImageFlags.HasAlpha;
        }

        /// <summary>
        /// Bild mit Berücksichtigung des Auswahlbereiches auf maximale Größe zuschneiden.
        /// </summary>
        /// <param name="data">Quelle Bild als ByteArray</param>
        /// <param name="width">Breite des neuen Bildes</param>
        /// <param name="height">Höhe des neuen Bildes</param>
        /// <param name="x">Koordinate X des Beschneidungsbereiches</param>
        /// <param name="y">Koordinate Y des Beschneidungsbereiches</param>
        /// <returns>zugeschnittenes Bild als ByteArray</returns>
        private static byte[] ScaleByCrop(byte[] data, int width,
            int height, int x, int y)
        {
            if (IsTransparent(data))
            {
                return ScaleByCrop(data, width, height, x, y, Color.Transparent);
            }
            return ScaleByCrop(data, width, height, x, y, Color.Black);
        }

        /// <summary>
        /// Bild mit Berücksichtigung des Auswahlbereiches mit angegebener FillColor auf maximale Größe zuschneiden.
        /// </summary>
        /// <param name="data">Quelle Bild als ByteArray</param>
        /// <param name="width">Breite des neuen Bildes</param>
        /// <param name="height">Höhe des neuen Bildes</param>
        /// <param name="x">Koordinate X des Beschneidungsbereiches</param>
        /// <param name="y">Koordinate Y des Beschneidungsbereiches</param>
        /// <param name="fillColor">Farbe zum Auffüllen</param>
        /// <returns>zugeschnittenes Bild als ByteArray</returns>
        private static byte[] ScaleByCrop(byte[] data, int width, int height, int x, int y, Color fillColor)
        {
            Image img = ConvertByteArrayToImage(data);

            int areaWidth = 0;
            int areaHeight = 0;

            // Ratios are computed in decimal to avoid float rounding; a height of zero in the
            // image or the target throws DivideByZeroException.
            decimal currentRatio = ((decimal)img.Width / (decimal)img.Height);
            decimal maxRatio = ((decimal)width / (decimal)height);

            // The largest window with the target ratio that fits in the source. For example, a
            // 1200x800 source with a 400x400 target gives ratios 1.5 and 1, so the area is
            // 800x800.
            if (currentRatio < maxRatio)
            {
                areaWidth = img.Width;
                areaHeight = (int)Math.Floor(((decimal)img.Width) / maxRatio);
            }
            else
            {
                areaWidth = (int)Math.Floor((decimal)img.Height * maxRatio);
                areaHeight = img.Height;
            }

            // The crop starts at the caller's x/y, so a window that reaches past the source edge
            // is filled with fillColor.
            img = Crop(img, areaWidth, areaHeight, x, y, fillColor);
            // After the crop the area already has the target ratio, so ScaleByFixedSize only
            // scales it, apart from rounding.
            img = ScaleByFixedSize(img, width, height, fillColor);
            return ConvertImageToByteArray(img, fillColor == Color.Transparent);
        }


        /// <summary>
        /// Bild mit  angegebener FillColor auf maximale Größe zuschneiden.
        /// </summary>
        /// <param name="data">Quelle Bild als ByteArray</param>
        /// <param name="width">Breite des neuen Bildes</param>
        /// <param name="height">Höhe des neuen Bildes</param>
        /// <param name="fillColor">Farbe zum Auffüllen</param>
        /// <returns>zugeschnittenes Bild als ByteArray</returns>
        private static byte[] ScaleByCrop(byte[] data, int width, int height, Color fillColor)
        {
            Image img = ConvertByteArrayToImage(data);

            int areaWidth = 0;
            int areaHeight = 0;

            decimal currentRatio = ((decimal)img.Width / (decimal)img.Height);
            decimal maxRatio = ((decimal)width / (decimal)height);

            if (currentRatio < maxRatio)
            {
                areaWidth = img.Width;
                areaHeight = (int)Math.Floor(((decimal)img.Width) / maxRatio);
            }
            else
            {
                areaWidth = (int)Math.Floor((decimal)img.Height * maxRatio);
                areaHeight = img.Height;
            }

            // Same logic as the overload with an area, but the window is centred instead of placed
            // at x/y.
            img = Crop(img, areaWidth, areaHeight, fillColor);
            img = ScaleByFixedSize(img, width, height, fillColor);
            return ConvertImageToByteArray(img, fillColor == Color.Transparent);
        }


        /// <summary>
        /// Bild mittig auf maximale Größe zuschneiden.
        /// </summary>
        /// <param name="data">Quelle Bild als ByteArray</param>
        /// <param name="width">Breite des neuen Bildes</param>
        /// <param name="height">Höhe des neuen Bildes</param>
        /// <returns>zugeschnittenes Bild als ByteArray</returns>
        private static byte[] ScaleByCrop(byte[] data, int width,
            int height)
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
        /// <summary>
        /// Bild mit Berücksichtigung des Auswahlbereiches zuschneiden.
        /// </summary>
        /// <param name="data">Quelle Bild als ByteArray</param>
        /// <param name="width">Breite des neuen Bildes</param>
        /// <param name="height">Höhe des neuen Bildes</param>
        /// <param name="x">Koordinate X des Beschneidungsbereiches</param>
        /// <param name="y">Koordinate Y des Beschneidungsbereiches</param>
        /// <returns>zugeschnittenes Bild als ByteArray</returns>
        private static byte[] Crop(byte[] data, int width, int height, int x, int y)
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


        /// <summary>
        /// Bild mit fester Höhe auf die maximale Größe zuschneiden.
        /// </summary>
        /// <param name="data">Quelle Bild als ByteArray</param>
        /// <param name="height">Höhe des neuen Bildes</param>
        /// <returns>zugeschnittenes Bild als ByteArray</returns>
        private static byte[] ScaleByFixedHeight(byte[] data, int height)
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

        /// <summary>
        /// Bild mit fester Höhe mit angegebener FillColor auf die maximale Größe zuschneiden.
        /// </summary>
        /// <param name="data">Quelle Bild als ByteArray</param>
        /// <param name="height">Höhe des neuen Bildes</param>
        /// <param name="fillColor">Farbe zum Auffüllen</param>
        /// <returns>zugeschnittenes Bild als ByteArray</returns>
        private static byte[] ScaleByFixedHeight(byte[] data,
            int height, Color fillColor)
        {
            Image img = ConvertByteArrayToImage(data);

            float ratio = (float)img.Width / (float)img.Height;
            // Keeps the aspect ratio: with a 1600x900 source and height 450, the width is
            // Convert.ToInt32(450*1.777...) = 800.
            int width = Convert.ToInt32(height * ratio);

            return ConvertImageToByteArray(ScaleByFixedSize(img, width, height, fillColor), fillColor == Color.Transparent);
        }

        /// <summary>
        /// Bild mit fester Größe auf die maximale Größe zuschneiden.
        /// </summary>
        /// <param name="data">Quelle Bild als ByteArray</param>
        /// <param name="width">Breite des neuen Bildes</param>
        /// <param name="height">Höhe des neuen Bildes</param>
        /// <returns>zugeschnittenes Bild als ByteArray</returns>
        private static byte[] ScaleByFixedSize(byte[] data,
            int width, int height)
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

        /// <summary>
        /// Bild mit fester Größe mit angegebener FillColor auf die maximale Größe zuschneiden.
        /// </summary>
        /// <param name="data">Quelle Bild als ByteArray</param>
        /// <param name="width">Breite des neuen Bildes</param>
        /// <param name="height">Höhe des neuen Bildes</param>
        /// <param name="fillColor">Farbe zum Auffüllen</param>
        /// <returns>zugeschnittenes Bild als ByteArray</returns>
        private static byte[] ScaleByFixedSize(byte[] data,
            int width, int height, Color fillColor)
        {
            Image img = ConvertByteArrayToImage(data);

            return ConvertImageToByteArray(ScaleByFixedSize(img, width, height, fillColor), fillColor == Color.Transparent);
        }

        /// <summary>
        /// Bild mit fester Breite auf die maximale Größe zuschneiden.
        /// </summary>
        /// <param name="data">Quelle Bild als ByteArray</param>
        /// <param name="width">Breite des neuen Bildes</param>
        /// <returns>zugeschnittenes Bild als ByteArray</returns>
        private static byte[] ScaleByFixedWidth(byte[] data, int width)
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

        /// <summary>
        /// Bild mit fester Breite mit angegebener FillColor auf die maximale Größe zuschneiden.
        /// </summary>
        /// <param name="data">Quelle Bild als ByteArray</param>
        /// <param name="width">Breite des neuen Bildes</param>
        /// <param name="fillColor">Farbe zum Auffüllen</param>
        /// <returns>zugeschnittenes Bild als ByteArray</returns>
        private static byte[] ScaleByFixedWidth(byte[] data,
            int width, Color fillColor)
        {
            Image img = ConvertByteArrayToImage(data);

            float ratio = (float)img.Width / (float)img.Height;
            // Keeps the aspect ratio: with a 1600x900 source and width 800, the height is
            // 800/1.777... = 450.
            int height = Convert.ToInt32(width / ratio);

            return ConvertImageToByteArray(ScaleByFixedSize(img, width, height, fillColor), fillColor == Color.Transparent);
        }

        /// <summary>
        /// Bild auf die maximale Größe zuschneiden.
        /// </summary>
        /// <param name="data">Quelle Bild als ByteArray</param>
        /// <param name="maxWidth">Breite des neuen Bildes</param>
        /// <param name="maxHeight">Höhe des neuen Bildes</param>
        /// <returns>zugeschnittenes Bild als ByteArray</returns>
        private static byte[] ScaleByMaxSize(byte[] data, int maxWidth, int maxHeight)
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

        /// <summary>
        /// Bild mit angegebener FillColor auf die maximale Größe zuschneiden.
        /// </summary>
        /// <param name="data">Quelle Bild als ByteArray</param>
        /// <param name="maxWidth">Breite des neuen Bildes</param>
        /// <param name="maxHeight">Höhe des neuen Bildes</param>
        /// <param name="fillColor">Farbe zum Auffüllen</param>
        /// <returns>zugeschnittenes Bild als ByteArray</returns>
        private static byte[] ScaleByMaxSize(byte[] data, int maxWidth,
              int maxHeight, Color fillColor)
        {
            Image img = ConvertByteArrayToImage(data);
            Size newSize = GetMaxSize(maxWidth, maxHeight, img.Width, img.Height);

            // The canvas is exactly newSize and has the source's ratio, so in practice nothing is
            // padded with fillColor.
            return ConvertImageToByteArray(Scale(img, newSize.Width, newSize.Height, fillColor), fillColor == Color.Transparent);
        }

        /// <summary>
        /// Bild mit auf die Minimale Größe zuschneiden.
        /// </summary>
        /// <param name="data">Quelle Bild als ByteArray</param>
        /// <param name="minWidth">Breite des neuen Bildes</param>
        /// <param name="minHeight">Höhe des neuen Bildes</param>
        /// <returns>zugeschnittenes Bild als ByteArray</returns>
        private static byte[] ScaleByMinSize(byte[] data, int minWidth, int minHeight)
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

        /// <summary>
        /// Bild mit angegebener FillColor auf die Minimale Größe zuschneiden.
        /// </summary>
        /// <param name="data">Quelle Bild als ByteArray</param>
        /// <param name="minWidth">Breite des neuen Bildes</param>
        /// <param name="minHeight">Höhe des neuen Bildes</param>
        /// <param name="fillColor">Farbe zum Auffüllen</param>
        /// <returns>zugeschnittenes Bild als ByteArray</returns>
        private static byte[] ScaleByMinSize(byte[] data, int minWidth,
              int minHeight, Color fillColor)
        {
            Image img = ConvertByteArrayToImage(data);

            Size newSize = GetMinSize(minWidth, minHeight, img.Width, img.Height);

            return ConvertImageToByteArray(Scale(img, newSize.Width, newSize.Height, fillColor), fillColor == Color.Transparent);
        }

        /// <summary>
        /// Informationen zu einem bestimmten Mime-Type holen
        /// </summary>
        /// <param name="mimeType">Mime-Type</param>
        /// <returns>ImageCodecInfo</returns>
        private static ImageCodecInfo GetEncoderInfo(String mimeType)
        {
            int j;
            ImageCodecInfo[] encoders;
            encoders = ImageCodecInfo.GetImageEncoders();
            // The MIME type must match exactly, including case.
            for (j = 0; j < encoders.Length; ++j)
            {
                if (encoders[j].MimeType == mimeType)
                    return encoders[j];
            }
            return null;
        }

        /// <summary>
        /// Qualitätsparamter für die Kompremierung erstellen
        /// </summary>
        /// <param name="quality">Qualität (1-100)</param>
        /// <returns>EncoderParameter</returns>
        private static EncoderParameters GetEncoderParams(long quality)
        {
            // The range is 0 to 100 inclusive; the single-string ArgumentOutOfRangeException
            // constructor takes a parameter name, so this text ends up as ParamName.
            if (quality < 0 || quality > 100)
                throw new ArgumentOutOfRangeException("quality must be between 0 and 100.");
            // Create an Encoder object based on the GUID

            EncoderParameter encoderQuality = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);

            // Create an EncoderParameters object.

            EncoderParameters encoderParams = new EncoderParameters(1);

            encoderParams.Param[0] = encoderQuality;

            return encoderParams;
        }

        /// <summary>
        /// Ermittelt die größtmögliche Größe für bestimmte Maximalgrößen und Seitenverhältnisse
        /// </summary>
        /// <param name="maxWidth">maximale Breite</param>
        /// <param name="maxHeight">maximale Länge</param>
        /// <param name="width">aktuelle Breite</param>
        /// <param name="height">aktuelle Höhe</param>
        /// <returns>größtmögliche Größe</returns>
        private static Size GetMaxSize(int maxWidth, int maxHeight, int width, int height)
        {
            // The image is only ever shrunk, never enlarged. For example, 2000x1000 with a maximum
            // of 800x800 gives width 800 and height 400, so the second check does not apply.
            decimal ratio = ((decimal)width / (decimal)height);

            if (width > maxWidth)
            {
                width = maxWidth;
                height = Convert.ToInt32((decimal)width / ratio);
            }

            // This runs after the width clamp and uses the updated height, so both limits hold.
            // For example, 1000x2000 with a maximum of 800x800 first becomes 800x1600, then
            // 400x800.
            if (height > maxHeight)
            {
                height = maxHeight;
                width = Convert.ToInt32((decimal)height * ratio);
            }


            return new Size(width, height);
        }

        /// <summary>
        /// Ermittelt die kleinstmögliche Größe für bestimmte Minimalgrößen und Seitenverhältnisse
        /// </summary>
        /// <param name="width">aktuelle Breite</param>
        /// <param name="height">aktuelle Höhe</param>
        /// <param name="minWidth">minimale Breite</param>
        /// <param name="minHeight">minimale Höhe</param>
        /// <returns>kleinstmögliche Größe</returns>
        private static Size GetMinSize(int minWidth, int minHeight, int width, int height)
        {
            decimal ratio = ((decimal)width / (decimal)height);

            // For landscape images the height is fixed to minHeight, otherwise the width is fixed
            // to minWidth. Either way the size can shrink as well as grow.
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
        /// Bild auf die angegebene Größe aufblähen. Der Beschneidungsbereich ist die komplette Bildgröße.
        /// </summary>
        /// <param name="image">Bild</param>
        /// <param name="width">gewünschte Breite</param>
        /// <param name="height">gewünschte Höhe</param>
        /// <param name="fillColor">Farbe zum Auffüllen</param>
        /// <returns>Bild</returns>
        private static Image Scale(Image image, int width, int height, Color fillColor)
        {
            Bitmap retVal = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            retVal.SetResolution(image.HorizontalResolution > 0 ? image.HorizontalResolution : 96, image.VerticalResolution > 0 ? image.VerticalResolution : 96);

            Graphics gfx = Graphics.FromImage(retVal);

            gfx.CompositingMode = CompositingMode.SourceCopy;
            gfx.Clear(fillColor);

            gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;

            // The whole source is stretched onto the whole canvas, so a different ratio distorts
            // the image.
            gfx.DrawImage(image, new Rectangle(0, 0, width,
               height), new Rectangle(0, 0, image.Width, image.Height), GraphicsUnit.Pixel);
            gfx.Dispose();

            // Copies the result into a new Bitmap and releases the intermediate retVal.
            using (retVal)
            {
                return new Bitmap(retVal);
            }
        }



        /// <summary>
        /// Bild auf angegebene Größe zuschneiden
        /// </summary>
        /// <param name="image">Quelle Bild</param>
        /// <param name="width">Breite des neuen Bildes</param>
        /// <param name="height">Höhe des neuen Bildes</param>
        /// <param name="fillColor">Farbe zum Auffüllen</param>
        /// <returns>Bild</returns>
        private static Image ScaleByFixedSize(Image image, int width,
            int height, Color fillColor)
        {
            int originalWidth = image.Width;
            int originalHeight = image.Height;
            int left = 0;
            int top = 0;
            int renderedLeft = 0;
            int renderedTop = 0;
            float scaleRatio = 0;
            float wScale = 0;
            float hScale = 0;

            wScale = (float)width / (float)originalWidth;
            hScale = (float)height / (float)originalHeight;
            // Fits by the smaller scale factor, so the whole image fits and the other axis is
            // centred. For example, 800x400 into 400x400: hScale is 1 and wScale is 0.5, so 0.5 is
            // used, giving 400x200 drawn at top 100.
            if (hScale < wScale)
            {
                scaleRatio = hScale;
                // Convert.ToInt16 throws OverflowException for offsets outside ±32767.
                renderedLeft = System.Convert.ToInt16((width - (originalWidth * scaleRatio)) / 2);
            }
            else
            {
                scaleRatio = wScale;
                renderedTop = System.Convert.ToInt16(((height - (originalHeight * scaleRatio)) / 2));
            }

            int imageWidth = (int)(originalWidth * scaleRatio);
            int imageHeight = (int)(originalHeight * scaleRatio);

            Bitmap retVal = new Bitmap(width, height, PixelFormat.Format32bppArgb);
            retVal.SetResolution(image.HorizontalResolution > 0 ? image.HorizontalResolution : 96, image.VerticalResolution > 0 ? image.VerticalResolution : 96);

            Graphics gfx = Graphics.FromImage(retVal);
            gfx.CompositingMode = CompositingMode.SourceCopy;
            gfx.Clear(fillColor);

            gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;

            // The destination is shifted 2 px up and left and made 10 px larger, so the drawn
            // image slightly overfills its area. This covers the fill-coloured seams at the edges
            // that bicubic sampling would otherwise leave.
            gfx.DrawImage(image, new Rectangle(renderedLeft - 2, renderedTop - 2, imageWidth + 10, imageHeight + 10),
               new Rectangle(left, top, originalWidth, originalHeight),
               GraphicsUnit.Pixel);
            gfx.Dispose();


            return new Bitmap(retVal);
        }
        #endregion Hilfsmethoden
    }
}
