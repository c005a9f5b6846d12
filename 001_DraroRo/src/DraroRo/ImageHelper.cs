/*
 * Builds and compresses listing images with System.Drawing. SavePropImg scales a product image and
 * a background to 800 pixels wide. It then either captions the product with two red texts through
 * AddTextToImage and shrinks it into the background's top-right third with CombinImage, or sets it
 * beside the background with CombinImage2. ResizeImage has two forms, an exact stretch and a width
 * cap, and CompressImage saves a width-capped JPEG copy of a file on disk. Every drawing method
 * returns a new Bitmap and leaves its inputs unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq.Expressions;
using System.Text;

namespace DraroRo
{
    public static class ImageHelper
    {
        /// <summary>
        /// 生成图片
        /// </summary>
        /// <param name="imgBack"></param>
        /// <param name="img"></param>
        /// <param name="xDeviation"></param>
        /// <param name="yDeviation"></param>
        /// <returns></returns>
        public static Bitmap SavePropImg(System.Drawing.Image imgBack, System.Drawing.Image img, int xDeviation = 0, int yDeviation = 0, String ljf = "", String skuname = "", string comtype = "1")
        {

            // Only the exact string "1" takes the captioned overlay path; any other value,
            // including null, gets the uncaptioned side-by-side layout.
            if (comtype == "1")
            {
                var ewidht = 800;
                // Height keeps the aspect ratio at width 800 in integer steps: 1000x750 gives
                // 800000/1000=800, times 750 is 600000, over 1000 is 600. Truncation drifts, so
                // 1200x900 gives 666*900/1000=599, and a zero width throws DivideByZeroException.
                var v = 800000 / img.Width * img.Height / 1000;
                var img2 = ResizeImage(img, ewidht, v, 0);
                var img1 = img2;
                // The ljf caption goes at the top at size 90, then skuname at the bottom at size
                // 70, each call returning a fresh bitmap.
                img2 = AddTextToImage(img1, ljf, 90, 0);
                img1.Dispose();
                img1 = img2;
                img2 = AddTextToImage(img1, skuname, 70, 1);
                img1.Dispose();
                var ewidht2 = 800;
                var v2 = 800000 / imgBack.Width * imgBack.Height / 1000;
                var img4 = ResizeImage(imgBack, ewidht2, v2, 0);
                var result = CombinImage(img4, img2, xDeviation, yDeviation);
                img4.Dispose();
                img2.Dispose();
                return result;
            }
            else
            {
                var ewidht = 800;
                var v = 800000 / img.Width * img.Height / 1000;
                var img2 = ResizeImage(img, ewidht, v, 0);
                var ewidht2 = 800;
                var v2 = 800000 / imgBack.Width * imgBack.Height / 1000;
                var img4 = ResizeImage(imgBack, ewidht2, v2, 0);
                var result = CombinImage2(img4, img2, xDeviation, yDeviation);
                img4.Dispose();
                img2.Dispose();
                return result;
            }
        }

        /// <summary>
        /// 生成图片 右上方
        /// </summary>
        /// <param name="imgBack"></param>
        /// <param name="img"></param>
        /// <param name="xDeviation"></param>
        /// <param name="yDeviation"></param>
        /// <returns></returns>
        public static Bitmap CombinImage(System.Drawing.Image imgBack, System.Drawing.Image img, int xDeviation = 0, int yDeviation = 0)
        {
            // The result keeps the background's size, so the overlay never widens the canvas.
            Bitmap bitmap = new Bitmap(imgBack.Width, imgBack.Height);
            Graphics g = Graphics.FromImage(bitmap);
            g.Clear(Color.White);
            g.DrawImage(imgBack, 0, 0, imgBack.Width, imgBack.Height);
            // Integer division places the overlay: on an 800x600 background it is drawn 266x200
            // starting at x=532, leaving a 2-pixel strip of background at the right.
            g.DrawImage(img, imgBack.Width / 3 * 2, 0, imgBack.Width / 3, imgBack.Height / 3);
            g.Dispose();
            GC.Collect();
            return bitmap;
        }

        /// <summary>
        /// 生成图片 右边
        /// </summary>
        /// <param name="imgBack"></param>
        /// <param name="img"></param>
        /// <param name="xDeviation"></param>
        /// <param name="yDeviation"></param>
        /// <returns></returns>
        public static Bitmap CombinImage2(System.Drawing.Image imgBack, System.Drawing.Image img, int xDeviation = 0, int yDeviation = 0)
        {
            // Width is the sum of both images and height is the taller of the two. An 800x600
            // background with an 800x1000 image gives 1600x1000, leaving white below the
            // background, while a shorter image leaves white below it.
            Bitmap bitmap = new Bitmap(imgBack.Width+img.Width, Math.Max(imgBack.Height, img.Height));
            Graphics g = Graphics.FromImage(bitmap);
            g.Clear(Color.White);
            g.DrawImage(imgBack, 0, 0, imgBack.Width, imgBack.Height);
            g.DrawImage(img, (imgBack.Width), 0, img.Width, img.Height);
            g.Dispose();
            GC.Collect();
            return bitmap;
        }

        //缩放图片
        /// <param name="bmp">原图Image对象</param>
        /// <param name="newW">新图的宽度</param>
        /// <param name="mode">生成新图模式</param>
        /// <returns>新图Image对象</returns>
        public static Image ResizeImage(Image bmp, int newW, int newH, int mode)
        {
            // Stretches to exactly newW by newH, ignoring aspect ratio; any failure, such as a
            // zero or negative size, returns null instead of throwing, so callers must check.
            try
            {
                Bitmap bmpdata = new Bitmap(newW, newH);
                Graphics g = Graphics.FromImage(bmpdata);
                //设置高质量插值法
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                //在指定位置并且按指定大小绘制原图片的指定部分
                g.DrawImage(bmp, new Rectangle(0, 0, newW, newH), new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
                g.Dispose();
                return bmpdata;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 图片按比例缩放
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        public static Image ResizeImage(Image bmp, ref Boolean bEdit)
        {
            try
            {
                // Only widths above 600 are rescaled, and always to 800, so a 700-pixel-wide image
                // is enlarged. For 1200x900, 900*1000/1200=750, and 750*800/1000=600, giving
                // 800x600.
                int newW = bmp.Width;
                int newH = bmp.Height;
                if (newW > 600)
                {
                    newH = ((newH * 1000) / newW * 800) / 1000;
                    newW = 800;
                    Bitmap bmpdata = new Bitmap(newW, newH);
                    Graphics g = Graphics.FromImage(bmpdata);
                    //设置插值法
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Low;
                    //在指定位置并且按指定大小绘制原图片的指定部分
                    g.DrawImage(bmp, new Rectangle(0, 0, newW, newH), new Rectangle(0, 0, bmp.Width, bmp.Height), GraphicsUnit.Pixel);
                    g.Dispose();
                    bEdit = true;
                    return bmpdata;
                }
                // A null return with bEdit false tells the caller to keep the original image; any
                // exception ends the same way.
                bEdit = false;
                return null;
            }
            catch
            {
                bEdit = false;
                return null;
            }
        }

        /// <summary>  
        /// Indicates a compressed image.
        /// 指示压缩图象
        /// </summary>  
        /// <param name="originalFileFullName">Sources: express source image file address. eg: D:\ 360.jpg
        /// 原始：表达源图像文件的地址空间。如： D:\ 360.jpg </param>  
        /// <param name="afterConversionFileFullName">After Transformation: represents the destination image after a compressed expression that is saved file address. eg: D:\ 360.800.600.jpg 
        /// 转换后：表达目标图像经过压缩后，保存的文件地址。 如：D:\ 360.800.600.jpg </param>  
        /// <param name="flag">Compression Quality: 1-100  like 75
        /// 压缩品质：1-100之间的数字，如75 </param>  
        /// <returns></returns>  
        public static bool CompressImage(string originalFileFullName, string afterConversionFileFullName, int flag = 90, int size = 300, Boolean isFirst = true)
        {
            // Image.FromFile keeps the source file locked until disposal, which is why every path
            // below disposes iSource. Errors opening the file are thrown to the caller, not turned
            // into false.
            System.Drawing.Image iSource = System.Drawing.Image.FromFile(originalFileFullName);

            ImageFormat tFormat = iSource.RawFormat;
            FileInfo file = new FileInfo(originalFileFullName);

            int ow = iSource.Width;
            int oh = iSource.Height;
            if (ow > 600)
            {
                // Same width cap as ResizeImage but with a 10000 scale: for 1600x1200,
                // 1200*10000/1600=7500, and 7500*800/10000=600, so the canvas is 800x600.
                oh = ((oh * 10000) / ow * 800) / 10000;
                ow = 800;

                int desWidth = 0;
                int desHeight = 0;
                Size tem_size = new Size(iSource.Width, iSource.Height);

                // A source narrower than both canvas sides is drawn at its own size. For 700x2000,
                // oh=2285, both tests fail, and it is drawn 700x2000 on an 800x2285 canvas.
                if ((tem_size.Width > oh || tem_size.Width > ow))
                {
                    // Width is positive, so this only asks whether oh exceeds ow; either branch
                    // then sizes the picture to roughly fill the canvas, so 1600x1200 is drawn
                    // 800x600.
                    if ((tem_size.Width * oh) > (tem_size.Width * ow))
                    {
                        desWidth = ow;
                        desHeight = (ow * tem_size.Height) / tem_size.Width;
                    }
                    else
                    {
                        desHeight = oh;
                        desWidth = (tem_size.Width * oh) / tem_size.Height;
                    }
                }
                else
                {
                    desWidth = tem_size.Width;
                    desHeight = tem_size.Height;
                }

                Bitmap ob = new Bitmap(ow, oh);
                Graphics g = Graphics.FromImage(ob);
                g.Clear(Color.WhiteSmoke);
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                // The vertical margin is rounded up to even so halving it is exact: the 700x2000
                // case has 285 spare rows, made 286, giving a top offset of 143.
                int ndy = oh - desHeight;
                if (ndy % 2 != 0)
                {
                    ndy++;
                }


                g.DrawImage(iSource, new Rectangle((ow - desWidth) / 2, ndy / 2, desWidth, desHeight), 0, 0, iSource.Width, iSource.Height, GraphicsUnit.Pixel);
                g.Dispose();

                EncoderParameters ep = new EncoderParameters();
                long[] qy = new long[1];
                qy[0] = flag;
                EncoderParameter eParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, qy);
                ep.Param[0] = eParam;

                try
                {
                    // Looks up the JPEG encoder by its description and applies flag as its quality
                    // level. If none is found, the canvas is saved in the source's own format
                    // without the quality setting.
                    ImageCodecInfo[] arrayICI = ImageCodecInfo.GetImageEncoders();
                    ImageCodecInfo jpegICIinfo = null;
                    for (int x = 0; x < arrayICI.Length; x++)
                    {
                        if (arrayICI[x].FormatDescription.Equals("JPEG"))
                        {
                            jpegICIinfo = arrayICI[x];
                            break;
                        }
                    }
                    if (jpegICIinfo != null)
                    {
                        ob.Save(afterConversionFileFullName, jpegICIinfo, ep);
                    }
                    else
                    {
                        ob.Save(afterConversionFileFullName, tFormat);
                    }

                    return true;
                }
                catch
                {
                    // Any save error, such as a bad path or a locked target, becomes false.
                    return false;
                }
                finally
                {
                    iSource.Dispose();
                    ob.Dispose();
                }
            }
            else
            {
                // Images 600 pixels wide or less are copied byte for byte. CopyTo does not
                // overwrite, so an existing target throws instead of returning.
                iSource.Dispose();
                file.CopyTo(afterConversionFileFullName);
                return true;
            }
        }


        public static Bitmap AddTextToImage(Image image, String text, float fontsize, int iType)
        {
            // Draws onto a same-size copy of the image, leaving the input untouched; text must not
            // be null, since its length is read.
            Bitmap bg = new Bitmap(image, image.Width, image.Height);

            //获取画布
            Graphics g1 = Graphics.FromImage(bg);
            // 实例化一个输入文字的字体样式
            float f1 = fontsize;
            // The box is sized from this bold font. Its width is fontsize per character plus twice
            // the line height, and its height is fontsize/72*96 pixels, so size 90 gives a
            // 120-pixel-tall box.
            Font drawTextFont1 = new Font("加粗", f1, FontStyle.Bold);
            //计算长度
            float fSzieW1 = text.Length * f1 + drawTextFont1.Height * 2;
            //计算高度
            float fSzieH1 = f1 / 72 * 96;

            float x1 = 0;
            float y1 = 0;
            // iType 0 puts the caption at the top-left corner; any other value puts it 5 pixels
            // above the bottom edge.
            if (iType == 0)
            {
                x1 = 2;
                y1 = 2;
            }
            else
            {
                x1 = 2;
                // At size 90 the box is 120 pixels tall, so on a 600-pixel-tall image it starts at
                // y=475.
                y1 = bg.Height - fSzieH1 - 5;
            }

            //文字的遮罩精度
            RectangleF drawRect1 = new RectangleF(x1, y1, fSzieW1, fSzieH1);
            Brush drawRF = new SolidBrush(Color.Red);
            Brush drawRF3 = new SolidBrush(Color.Transparent);
            g1.FillRectangle(drawRF3, x1, x1, fSzieW1, fSzieH1);
            // Text is drawn in red, wrapped or clipped to the estimated box.
            g1.DrawString(text, drawTextFont1, drawRF, drawRect1);
            g1.Dispose();
            drawTextFont1.Dispose();
            drawRF.Dispose();
            drawRF3.Dispose();

            GC.Collect();
            return bg;
        }
    }
}
