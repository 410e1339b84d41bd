/*
 * Turns an Image into a PNG FileStreamResult by redrawing it into a bitmap sized to fit the
 * requested width and height while keeping the source aspect ratio.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web.Mvc;

namespace Decisions.Web.Mvc.Host.Controllers
{
    public class ImageResult : FileStreamResult
    {
        public ImageResult(Image input)
           : this(input, input.Width, input.Height)
        {
        }

        public ImageResult(Image input, int width, int height)
            : base(GetMemoryStream(input, width, height, ImageFormat.Png), "image/png")
        {
        }

        private static MemoryStream GetMemoryStream(Image input, int width, int height, ImageFormat fmt)
        {
            MemoryStream ms = new MemoryStream();
            try
            {
                // The wider side keeps its requested length and the other side is derived by
                // integer division; for example, a 400x200 image asked for width 100 gets height
                // 200*100/400 = 50.
                if (input.Width > input.Height)
                    height = input.Height * width / input.Width;
                else
                    width = input.Width * height / input.Height;

                using (Bitmap Bmp = new Bitmap(input, width, height))
                {
                    Bmp.Save(ms, ImageFormat.Png);
                    // Rewinds the stream so that the result is sent from its first byte.
                    ms.Position = 0;
                }

            }
            catch (Exception)
            {
            }
            return ms;
        }
    }
}
