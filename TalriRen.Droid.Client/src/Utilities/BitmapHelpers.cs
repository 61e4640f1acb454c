using System;
using Android.Graphics;

namespace TalriRen.Droid.Client.Utilities
{
    public static class BitmapHelpers
    {
        /// <summary>
        /// Loads a picture file scaled down, keeping its proportions, to fit in width x height.
        /// A picture that already fits is returned as it is; a missing file gives null.
        /// </summary>
        public static Bitmap LoadAndResizeBitmap(string fileName, int width, int height)
        {
            var bitmap = BitmapFactory.DecodeFile(fileName);
            if (bitmap == null || (bitmap.Width <= width && bitmap.Height <= height))
                return bitmap;

            float scale = Math.Min((float)width / bitmap.Width, (float)height / bitmap.Height);
            var resized = Bitmap.CreateScaledBitmap(bitmap, Math.Max(1, (int)(bitmap.Width * scale)), Math.Max(1, (int)(bitmap.Height * scale)), true);
            bitmap.Recycle();
            return resized;
        }

        /// <summary>
        /// The centre square of the picture, its shorter side long, as a contact row shows it.
        /// </summary>
        public static Bitmap GetCroppedBitmap(Bitmap bitmap)
        {
            int side = Math.Min(bitmap.Width, bitmap.Height);
            var output = Bitmap.CreateBitmap(side, side, Bitmap.Config.Argb8888);
            var canvas = new Canvas(output);
            var paint = new Paint { AntiAlias = true };

            // The picture is drawn shifted so its centre falls on the square's centre; the parts
            // outside the square are cut off.
            canvas.DrawBitmap(bitmap, (side - bitmap.Width) / 2f, (side - bitmap.Height) / 2f, paint);
            return output;
        }
    }
}
