using System;
using System.Windows.Media.Imaging;

namespace PelviMex.Utilities.Ui.Presentation
{
    /// <summary>
    /// Loads bitmap images for the WPF views without applying their embedded colour profile.
    /// </summary>
    public static class BitmapImageIgnoreProfile
    {
        public static BitmapImage GetBitmapImageIgnoreProfile(string uri)
        {
            BitmapImage image = new BitmapImage();
            image.BeginInit();
            image.CreateOptions = BitmapCreateOptions.IgnoreColorProfile;
            image.UriSource = new Uri(uri, UriKind.RelativeOrAbsolute);
            image.EndInit();
            return image;
        }

        public static BitmapImage GetBitmapImage(string filePath)
        {
            return GetBitmapImageIgnoreProfile(filePath);
        }
    }
}
