/*
 * Draws text and image watermarks onto System.Drawing images, scales thumbnails, and writes
 * results as JPEG to the HTTP response or to a file. The alignment overloads turn an Align/VAlign
 * choice and a margin into pixel offsets through GetLeft and GetTop, then call the two core
 * drawing methods. For text, width is estimated from character counts by GetWidth. Both core
 * methods redraw indexed and other awkward pixel formats onto a new 32-bit bitmap first, so the
 * image returned may be a different object from the one passed in. Both get their transparency
 * from GetDiaphaneity's alpha-scaling matrix. The drawing, writing and saving methods dispose some
 * objects passed to them (brush, watermark, image), so callers must not use those afterwards.
 */
using System;
using System.Drawing;
using System.Web;
using System.IO;
using FenbeNor.Components.Business;
using System.Drawing.Imaging;


namespace FenbeNor.Components.Utility
{
    /// <summary>
    /// CYVORIAImage 的摘要说明
    /// </summary>
    public class CYVORIAImage
    {
        /// <summary>
        /// Filled only by the upload constructor; the drawing and sizing methods work on the image
        /// passed to them as a parameter, not on this field.
        /// </summary>
        private System.Drawing.Image img;

        /// <summary>
        /// 构造函数
        /// </summary>
        public CYVORIAImage()
        {

        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="file">要处理的图片</param>
        public CYVORIAImage(HttpPostedFile file)
        {
            // Decodes the uploaded file's stream as an image; Image.FromStream throws
            // ArgumentException when the bytes are not a recognised image format.
            img = System.Drawing.Image.FromStream(file.InputStream);
        }



        /// <summary>
        /// 绘画文字
        /// </summary>
        /// <param name="image">绘画文字的图片</param>
        /// <param name="str">绘画的文字</param>
        /// <param name="option">透明度0-10，则画文字时，自动转化为24位色images的高清图像，以增加文字的质量，否则将保留原有的透明度格式，值越小越不透明</param>
        /// <param name="font">文字格式</param>
        /// <param name="bursh">文字颜色</param>
        /// <param name="stringFormat"></param>
        /// <param name="left">添加文字的位置 X轴</param>
        /// <param name="top">添加文字的位置 Y轴</param>
        public Image DrawingString(Image image, string str, int option, Font font, Brush bursh, System.Drawing.StringFormat stringFormat, float left, float top)
        {
            Graphics g;



            //检测是否为索引图片格式
            if (image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed || image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format4bppIndexed || image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed
                || image.PixelFormat == System.Drawing.Imaging.PixelFormat.DontCare || image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppGrayScale || image.PixelFormat == System.Drawing.Imaging.PixelFormat.Undefined
                || image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppArgb1555)
            {
                //原有格式则转为32位色，以方便处理GIF，BMP文件等                
                Bitmap bitmap = new Bitmap(image.Width, image.Height);
                // Graphics.FromImage throws for indexed pixel formats, so such images are first
                // redrawn at the same size onto a new Bitmap, whose default format is 32bpp ARGB.
                g = Graphics.FromImage(bitmap);
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                g.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
                // From here on the copy is drawn on and returned; the caller's image is left
                // unchanged.
                image = bitmap;
                // Released because a fresh Graphics is made after the branch for both cases, and
                // the text is drawn with that one.
                g.Dispose();
            }
            else
            {
                g = Graphics.FromImage(image);
                g.Dispose();

            }

            // From here on, image is either the caller's original or the converted bitmap, and the
            // quality settings are applied again to this new surface.
            g = Graphics.FromImage(image);
            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            // With option 10 the text is drawn once at full strength; any other value blends a
            // copy of the untouched picture back over the text.
            if (option != 10)
            {
                // The clone is taken before the text is drawn, so it holds the picture without
                // text and can be laid back over it.
                Image gpimg = (Image)image.Clone();
                g.DrawString(str, font, bursh, left, top);

                //下面的图片将是最后的结果图片
                ImageAttributes imageAttributes = new ImageAttributes();
                // Example: option 3 gives GetDiaphaneity(7), so the text-free copy is drawn at 70%
                // alpha over the image and the text keeps about 30% of its strength; option 0
                // covers it fully.
                imageAttributes.SetColorMatrix(GetDiaphaneity(10 - option), ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                g.DrawImage(gpimg, new Rectangle(0, 0, gpimg.Width, gpimg.Height), 0
                                            , 0, gpimg.Width, gpimg.Height, GraphicsUnit.Pixel, imageAttributes);
                //释放对象
                gpimg.Dispose();
                imageAttributes.Dispose();

            }
            else
            {
                g.DrawString(str, font, bursh, left, top);
            }
            // The caller's brush is disposed here, so the same brush cannot be passed to a second
            // call; the font is left alone.
            bursh.Dispose();
            g.Dispose();
            // For converted formats this is the new bitmap, not the image the caller passed in, so
            // callers must use the return value.
            return image;
        }
        /// <summary>
        /// 绘画文字
        /// </summary>
        /// <param name="image">绘画文字的图片</param>
        /// <param name="str">绘画的文字</param>
        /// <param name="option">透明度0-10，则画文字时，自动转化为24位色images的高清图像，以增加文字的质量，否则将保留原有的透明度格式，值越小越不透明</param>
        /// <param name="font">文字格式</param>
        /// <param name="bursh">文字颜色</param>
        /// <param name="stringFormat"></param>
        /// <param name="align">对齐方式 ——大图像相对于小图像的位置 x方向</param>
        /// <param name="valign">对齐方式 ——大图像相对于小图像的位置 y方向</param>
        /// <param name="margin">边距</param>
        public Image DrawingString(Image image, string str, int option, Font font, Brush bursh, System.Drawing.StringFormat stringFormat, Align align, VAlign valign, float margin)
        {
            // Horizontal offset uses the estimated text width. Example: "ab中" at size 10 is 26
            // wide, so Center in a 200-wide image gives 87.
            float left = GetLeft(image.Width, str, font.Size, align, margin);
            // This call binds to the numeric GetTop overload, so the text block's height is taken
            // as font.Size. Example: height 300, size 20, Bottom, margin 10 gives top 270.
            float top = GetTop(image.Height, font.Size, valign, margin);
            return DrawingString(image, str, option, font, bursh, stringFormat, left, top);
        }


        /// <summary>
        /// 绘画文字
        /// </summary>
        /// <param name="image">绘画文字的图片</param>
        /// <param name="str">绘画的文字</param>
        /// <param name="option">文字透明度0-10，则画文字时，自动转化为24位色images的高清图像，以增加文字的质量，否则将保留原有的透明度格式，值越小越不透明</param>
        /// <param name="font">文字格式</param>
        /// <param name="bursh">文字颜色</param>
        /// <param name="stringFormat"></param>
        /// <param name="align">对齐方式 ——大图像相对于小图像的位置 x方向</param>
        /// <param name="valign">对齐方式 ——大图像相对于小图像的位置 y方向</param>
        /// <param name="marginX">x方向离边框的距离</param>
        /// <param name="marginY">y方向离边框的距离</param>
        public Image DrawingString(Image image, string str, int option, Font font, Brush bursh, System.Drawing.StringFormat stringFormat, Align align, VAlign valign, float marginX, float marginY)
        {
            // Same placement as above, but with separate horizontal and vertical margins.
            float left = GetLeft(image.Width, str, font.Size, align, marginX);
            float top = GetTop(image.Height, font.Size, valign, marginY);
            return DrawingString(image, str, option, font, bursh, stringFormat, left, top);
        }

        /// <summary>
        /// 兼容方法 返回X方向位置((返回结果受粗体等影响 建议改写方法影响)
        /// </summary>
        /// <param name="imgWidth">背景图片的宽度</param>
        /// <param name="str">水印文字</param>
        /// <param name="fontSize">水印文字的文字大小</param>
        /// <param name="al">放置的方式</param>
        /// <param name="margin">文字离边沿的位置的距离</param>
        /// <returns></returns>
        public float GetLeft(float imgWidth, string str, float fontSize, Align al, float margin)
        {
            // The width is an estimate from character counts, not a measurement, so bold or
            // unusual fonts can make the placement drift.
            float inWidth = GetWidth(str, fontSize);
            return GetLeft(imgWidth, inWidth, al, margin);
        }

        /// <summary>
        /// 返回X方向位置()
        /// </summary>
        /// <param name="outWidth">背景图片的宽度</param>
        /// <param name="inWidth">水印文字</param>
        /// <param name="al">放置的方式</param>
        /// <param name="margin">文字离边沿的位置的距离</param>
        /// <returns></returns>
        public float GetLeft(float outWidth, float inWidth, Align al, float margin)
        {
            // Any Align value other than the three handled leaves the offset at 0, that is, the
            // left edge.
            float left = 0;
            //如果是靠左对齐
            switch (al)
            {
                case Align.Left:
                    left = margin;
                    break;
                case Align.Center:
                    // Centering ignores the margin. A block wider than the image gives a negative
                    // offset, for example (100 - 140) / 2 = -20.
                    left = (outWidth - inWidth) / 2;
                    break;
                case Align.Right:
                    // Example: image 200, block 26, margin 5 gives 169, so the right edge of the
                    // block sits 5 pixels inside the image.
                    left = outWidth - inWidth - margin;
                    break;
            }
            return left;
        }
        /// <summary>
        /// 兼容方法 返回Y方向位置((返回结果受粗体等影响 建议改写方法影响)
        /// </summary>
        /// <param name="imgHeight">背景图片的高度</param>
        /// <param name="fontSize">水印文字的文字大小</param>
        /// <param name="val">放置的方式</param>
        /// <param name="margin">文字离边沿的位置的距离</param>
        /// <returns></returns>
        public float GetTop(float imgHeight, string str, float fontSize, VAlign val, float margin)
        {
            // The block height is taken as the estimated width of one wide character, 1.4 ×
            // fontSize; size 20 gives 28.
            float inHeight = GetWidth("返", fontSize);
            return GetTop(imgHeight, inHeight, val, margin);
        }

        /// <summary>
        /// 返回Y方向位置()
        /// </summary>
        /// <param name="outHeight">背景图片的高度</param>
        /// <param name="inHeight">文字块的高度</param>
        /// <param name="val">放置的方式</param>
        /// <param name="margin">文字离边沿的位置的距离</param>
        /// <returns></returns>
        public float GetTop(float outHeight, float inHeight, VAlign val, float margin)
        {
            float top = 0;
            switch (val)
            {
                case VAlign.Top:
                    top = margin;
                    break;
                case VAlign.Center:
                    // As with GetLeft, centering ignores the margin; an outHeight of 300 and an
                    // inHeight of 28 give 136.
                    top = (outHeight - inHeight) / 2;
                    break;
                case VAlign.Bottom:
                    // Example: height 300, block 28, margin 10 gives 262.
                    top = outHeight - inHeight - margin;
                    break;
            }


            return top;

        }

        /// <summary>
        /// 得到文字的宽度（已经计算中英文）
        /// </summary>
        /// <returns></returns>
        public float GetWidth(string str, float fontSize)
        {
            int Chinese = 0;
            ///中问字符的个数
            int English = 0;
            ///英文字符的个数
            for (int i = 0; i < str.Length; i++)
            {
                // Any char above 128 counts as wide and anything up to and including 128 as
                // narrow, so accented Latin letters are measured like Chinese ones.
                if (str[i] > 128)
                    Chinese++;
                else
                    English++;
            }
            float width = 0;
            // Wide characters count 1.4 × size and narrow ones 0.6 × size. Example: "ab中" at size
            // 10 gives 14 + 12 = 26. An empty string gives 0, and null throws.
            width = (float)(Chinese * (fontSize + fontSize * 0.4));
            width += (float)(English * (fontSize - fontSize * 0.4));
            return width;
        }


        /// <summary>
        /// 按照指定宽高得到缩小图
        /// </summary>
        /// <param name="image">图片</param>
        /// <param name="w">宽度</param>
        /// <param name="h">高度</param>
        /// <returns>缩小好的图片</returns>
        public Image GetThumbnailImage(Image image, int w, int h)
        {
            // There is no abort callback and no callback data; the image is scaled to exactly w ×
            // h, with no attempt to keep its proportions.
            return image.GetThumbnailImage(w, h, null, System.IntPtr.Zero);
        }

        /// <summary>
        /// 依据最长边比例得到缩小图
        /// </summary>
        /// <param name="image">图片</param>
        /// <param name="maxSize">最长边</param>
        /// <returns></returns>
        public Image GetThumbnailImage(Image image, int maxSize)
        {
            // Example: 800×600 with maxSize 200 becomes 200×150 before scaling.
            Size newsize = GetNewSize(image.Size, maxSize);
            return GetThumbnailImage(image, newsize.Width, newsize.Height);
        }

        /// <summary>
        /// 依据最长边比例得到缩小图的大小
        /// </summary>
        /// <param name="oldSize">图片大小</param>
        /// <param name="maxSize">最长边的大小</param>
        /// <returns></returns>
        public Size GetNewSize(Size oldSize, float maxSize)
        {
            float longSide;
            // A square image takes its width as the long side, which gives the same result.
            if (oldSize.Height > oldSize.Width)
                longSide = oldSize.Height;
            else
                longSide = oldSize.Width;




            // The factor fits the long side to maxSize, and it can also enlarge: 100×50 with
            // maxSize 200 gives n = 2 and 200×100. The int casts truncate, so 333×100 with maxSize
            // 100 gives 100×30.
            float n = maxSize / longSide;
            oldSize.Width = (int)(oldSize.Width * n);
            oldSize.Height = (int)(oldSize.Height * n);
            // Size is a struct, so only the local copy was changed; the caller's Size is
            // untouched.
            return oldSize;
        }
        /// <summary>
        /// 以左上角为原点
        /// </summary>
        /// <param name="image">原图</param>
        /// <param name="waterImage">水印</param>
        /// <param name="left">X方向的相对于原点的位置</param>
        /// <param name="top">Y方向的相对于原点的位置</param>
        /// <param name="transparence">透明度 1-10</param>
        /// <returns></returns>
        public Image DrawingImage(Image image, Image waterImage, int transparence, int left, int top)
        {

            Graphics g;
            //检测是否为索引图片格式
            if (image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format1bppIndexed || image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format4bppIndexed || image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format8bppIndexed
                || image.PixelFormat == System.Drawing.Imaging.PixelFormat.DontCare || image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppGrayScale || image.PixelFormat == System.Drawing.Imaging.PixelFormat.Undefined
                || image.PixelFormat == System.Drawing.Imaging.PixelFormat.Format16bppArgb1555)
            {
                //原有格式则转为32位色，以方便处理GIF，BMP文件等                
                Bitmap bitmap = new Bitmap(image.Width, image.Height);
                // Same conversion as in DrawingString, except that this Graphics on the converted
                // bitmap is kept and used to draw the watermark.
                g = Graphics.FromImage(bitmap);
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                g.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
                image = bitmap;

            }
            else
            {
                g = Graphics.FromImage(image);

            }

            g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            // The watermark is drawn at its own pixel size, so interpolation hardly matters;
            // nearest-neighbour avoids smoothing its pixels.
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            //下面的图片将是最后的结果图片
            ImageAttributes imageAttributes = new ImageAttributes();
            // Example: a transparence of 6 draws the watermark at 60% alpha, and 10 draws it fully
            // opaque.
            imageAttributes.SetColorMatrix(GetDiaphaneity(transparence), ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            //0, 0, waterImage.Width, waterImage.Height是水印的区域，单位是个矩形长度 Pixel:像素
            g.DrawImage(waterImage, new Rectangle(left, top, waterImage.Width, waterImage.Height), 0
            , 0, waterImage.Width, waterImage.Height, GraphicsUnit.Pixel, imageAttributes, null, IntPtr.Zero);
            //释放对象
            g.Dispose();
            // The caller's watermark image is disposed, so a watermark reused across several
            // pictures must be reloaded or cloned for each call.
            waterImage.Dispose();

            // As in DrawingString, this may be the converted bitmap rather than the caller's
            // image.
            return image;

        }

        /// <summary>
        /// 得到画图的位置
        /// </summary>
        /// <param name="align">对齐方式</param>
        /// <param name="vAlign">纵向对齐方式</param>
        /// <param name="marginLeft">左边距离</param>
        /// <param name="marginTop">顶边的距离</param>
        /// <returns></returns>
        public Image DrawingImage(Image image, Image waterImage, int transparence, Align align, VAlign vAlign, float marginLeft, float marginTop)
        {
            // Offsets are truncated to int. Example: image 400×300, watermark 100×50,
            // Right/Bottom, margins 10 give (290, 240).
            int left = (int)GetLeft(image.Width, waterImage.Width, align, marginLeft);
            int top = (int)GetTop(image.Height, waterImage.Height, vAlign, marginTop);
            return DrawingImage(image, waterImage, transparence, left, top);
        }
        /// <summary>
        /// Applies one margin to both axes.
        /// </summary>
        public Image DrawingImage(Image image, Image waterImage, int transparence, Align align, VAlign vAlign, float margin)
        {
            return DrawingImage(image, waterImage, transparence, align, vAlign, margin, margin);
        }

        /// <summary>
        /// Takes the horizontal margin from margin.Width and the vertical margin from
        /// margin.Height.
        /// </summary>
        public Image DrawingImage(Image image, Image waterImage, int transparence, Align align, VAlign vAlign, Size margin)
        {
            return DrawingImage(image, waterImage, transparence, align, vAlign, margin.Width, margin.Height);
        }

        /// <summary>
        /// 得到画图的位置
        /// </summary>
        /// <param name="align">对齐方式</param>
        /// <param name="vAlign">纵向对齐方式</param>
        /// <returns></returns>
        public Image DrawingImage(Image image, Image waterImage, int transparence, Align align, VAlign vAlign)
        {
            // Places the watermark flush against the chosen edges, with zero margins.
            return DrawingImage(image, waterImage, transparence, align, vAlign, 0);
        }



        /// <summary>
        /// 输出
        /// </summary>
        /// <param name="obj">图片</param>
        public void Write(Image obj)
        {
            // Drops any output already buffered, so the response body holds only the JPEG bytes.
            HttpContext.Current.Response.Clear();
            MemoryStream ms = new MemoryStream();
            // Encodes with the default JPEG settings, not the quality-100 encoder parameters used
            // by Save.
            obj.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            if (HttpContext.Current != null)
                HttpContext.Current.Response.BinaryWrite(ms.ToArray());
            ms.Close();
            // The image is disposed once its bytes are written, so the caller must not use it
            // after Write.
            obj.Dispose();
            // Response.End stops the request by throwing ThreadAbortException, so no code after
            // the call to Write runs.
            if (HttpContext.Current != null)
                HttpContext.Current.Response.End();
        }

        /// <summary>
        /// 获取imageEncoders集合
        /// </summary>
        /// <param name="codecInfo">编码格式</param>
        /// <returns>所求集合</returns>
        public ImageCodecInfo GetImageCodecInfo(string codecInfo)
        {
            ImageCodecInfo[] icis = ImageCodecInfo.GetImageEncoders();
            ImageCodecInfo ici = null;

            // Upper-cases the name and compares it exactly with each encoder's FormatDescription,
            // so "Jpeg" matches an encoder described as "JPEG". A null name throws.
            codecInfo = codecInfo.ToUpper();
            for (int i = 0; i < icis.Length; i++)
            {
                if (icis[i].FormatDescription.Equals(codecInfo))
                {
                    ici = icis[i];
                    break;
                }
            }
            // Null when no encoder's description matches.
            return ici;
        }


        /// <summary>
        /// 获取编码器参数
        /// </summary>
        /// <returns></returns>
        public EncoderParameters GetEncoderParameters()
        {
            // The parameterless EncoderParameters has one slot, which is filled with JPEG quality
            // 100.
            EncoderParameters encoderParameters = new EncoderParameters();
            System.Drawing.Imaging.Encoder myEncoder = Encoder.Quality;
            EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, 100L);
            encoderParameters.Param[0] = myEncoderParameter;
            return encoderParameters;
        }

        /// <summary>
        /// 得到一个矩阵
        /// </summary>
        /// <param name="d">值域</param>
        /// <returns>矩阵</returns>
        public ColorMatrix GetDiaphaneity(int d)
        {
            // The identity matrix except for the alpha factor d/10; d = 7 gives 0.7, so every
            // pixel keeps 70% of its alpha while its colours stay the same.
            float[][] colorMatrixElements = { new float[]{ 1, 0, 0, 0, 0}, 
                                            new float[]{ 0, 1, 0, 0, 0}, 
                                            new float[]{ 0, 0, 1, 0, 0},
                                            new float[]{ 0, 0, 0, (float)d/10, 0}, 
                                            new float[]{ 0, 0, 0, 0, 1}};

            ColorMatrix cm = new ColorMatrix(colorMatrixElements);
            return cm;
        }

        /// <summary>
        /// 保存一个图片
        /// </summary>
        /// <param name="filePath">保存的文件路径</param>
        /// <param name="image"></param>
        public void Save(string filePath, ref Image image)
        {
            MemoryStream ms = new MemoryStream();
            try
            {
                // Encoding into memory first means that a failed encode leaves the target file
                // untouched.
                image.Save(ms, GetImageCodecInfo("Jpeg"), GetEncoderParameters());
            }
            catch
            {
                SFile.AppendLog("出错:CYVORIAImage.Save,文件:" + filePath);
                // On a failed encode, the method returns without disposing the image, so the
                // caller still owns it.
                return;
            }

            // After a successful encode the caller's image is disposed, although the ref variable
            // still refers to it.
            image.Dispose();
            // Makes the target folder first, so the FileStream does not fail on a missing
            // directory.
            SFile.CreateDirectoryByPathAndFileName(filePath);
            FileStream fs = null;
            try
            {
                fs = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            }
            catch
            {
                // An open failure is logged; outside debug mode the image is then not saved.
                SFile.AppendLog("出错:CYVORIAImage.Save,文件:" + filePath);
                if (Sit.IsDebug) throw;
            }

            byte[] buffer = ms.ToArray();
            // A null stream means the open failed outside debug mode; the encoded bytes are then
            // dropped.
            if (fs != null)
            {
                fs.Write(buffer, 0, buffer.Length);
                fs.Close();
            }
            ms.Close();

        }
    }
}
