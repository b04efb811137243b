using System;
using meldanix.models.properties;

namespace meldanix.apps.networkapp
{
    /// <summary>
    /// Composes overlay icons by drawing the second image over the first, with both anchored at the
    /// top-left corner.
    /// </summary>
    internal class ImageHelper
    {
        /// <summary>
        /// Merges two images into one, useful for windows 7 and legacy overlays
        /// </summary>
        /// <param name="mainImage">The Image name which will go on the bottom</param>
        /// <param name="imposeImage">The image which will overlay the main image</param>
        /// <param name="xFudge">How much room to add to the width of the new image</param>
        /// <param name="yFudge">How much room to add to the height of the new image </param>
        /// <param name="bitmapSize">The basic size measurement of the images</param>
        /// <returns>An image that is the composite of the main and imposed images</returns>
        public static System.Drawing.Image MergeImage(String mainImage, String imposeImage, int xFudge, int yFudge, int bitmapSize)
        {
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(bitmapSize + xFudge, bitmapSize + yFudge);
            using (System.Drawing.Graphics gRef = System.Drawing.Graphics.FromImage(bitmap))
            {
                // The base image comes from GetImage and the overlay from GetImage24; the overlay
                // is drawn second so that it ends up on top.
                System.Drawing.Image mImage = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage(mainImage);

                System.Drawing.Image iImage = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage24(imposeImage);

                gRef.DrawImage(mImage, 0, 0, mImage.Width, mImage.Height);
                gRef.DrawImage(iImage, 0, 0, iImage.Width, iImage.Height);

                // Only the Graphics object is disposed; the bitmap is returned, and the caller
                // owns it.
                return bitmap;
            }
        }


        /// <summary>
        /// Merges two images into one, useful for windows 7 and legacy overlays
        /// </summary>
        /// <param name="mainImage">The Image name which will go on the bottom</param>
        /// <param name="imposeImage">The image which will overlay the main image</param>
        /// <param name="bitmapSize">The basic size measurement of the images</param>
        /// <returns>An Image Image that is the composite of the main and imposed images</returns>
        public static System.Drawing.Image MergeImage(String mainImage, String imposeImage, int bitmapSize)
        {
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(bitmapSize, bitmapSize);
            using (System.Drawing.Graphics gRef = System.Drawing.Graphics.FromImage(bitmap))
            {
                System.Drawing.Image mImage = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage(mainImage);

                System.Drawing.Image iImage = ImageManagerBase<System.Drawing.Image, ImageManagerFactory>.GetImage24(imposeImage);

                gRef.DrawImage(mImage, 0, 0, mImage.Width, mImage.Height);
                gRef.DrawImage(iImage, 0, 0, iImage.Width, iImage.Height);

                return bitmap;
            }
        }
    }
}
