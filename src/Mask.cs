using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace MyDuneMusic
{
    /// <summary>
    /// Cuts loadedImage to the shape of originalMaskImage (same size). The callers set the two
    /// inputs, call PrepareMaskImage, draw maskedImage, then dispose and null all three.
    /// </summary>
    static class Mask
    {
        public static Bitmap loadedImage;
        public static Bitmap originalMaskImage;
        public static Bitmap maskedImage;

        /// <summary>
        /// maskedImage = new 32bppArgb bitmap with the RGB of loadedImage and, as alpha, the mask's
        /// alpha times its luminance, so a transparent mask and a black/white mask both work.
        /// </summary>
        public static void PrepareMaskImage()
        {
            Rectangle Zone = new Rectangle(0, 0, loadedImage.Width, loadedImage.Height);
            maskedImage = new Bitmap(Zone.Width, Zone.Height, PixelFormat.Format32bppArgb);

            BitmapData DataImage = loadedImage.LockBits(Zone, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            BitmapData DataMask = originalMaskImage.LockBits(Zone, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            BitmapData DataResult = maskedImage.LockBits(Zone, ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);

            // Rows of 4 bytes per pixel, in B, G, R, A order.
            byte[] Pixels = new byte[DataImage.Stride * Zone.Height];
            byte[] PixelsMask = new byte[DataMask.Stride * Zone.Height];
            Marshal.Copy(DataImage.Scan0, Pixels, 0, Pixels.Length);
            Marshal.Copy(DataMask.Scan0, PixelsMask, 0, PixelsMask.Length);

            for (int y = 0; y < Zone.Height; y++)
            {
                for (int x = 0; x < Zone.Width; x++)
                {
                    int i = y * DataImage.Stride + x * 4;
                    int m = y * DataMask.Stride + x * 4;
                    int Luminance = (PixelsMask[m + 2] * 299 + PixelsMask[m + 1] * 587 + PixelsMask[m] * 114) / 1000;
                    Pixels[i + 3] = (byte)(PixelsMask[m + 3] * Luminance / 255);
                }
            }

            Marshal.Copy(Pixels, 0, DataResult.Scan0, Pixels.Length);
            maskedImage.UnlockBits(DataResult);
            originalMaskImage.UnlockBits(DataMask);
            loadedImage.UnlockBits(DataImage);
        }
    }
}
