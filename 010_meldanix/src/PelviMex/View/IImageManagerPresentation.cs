using System;
using PelviMex.Utilities.Ui.Presentation;
using meldanix.controllers;
using System.Windows.Media;
using System.Threading;
using PelviMex.Utilities;

namespace PelviMex.View
{
    /// <summary>
    /// Loads images for the presentation framework.
    /// </summary>
    public interface IImageManagerPresentation
    {
        void GetImage(string imageName, ImageLoadedPresentationDelegate onLoaded);
        void ImageManagerStandardSizes(ImageManagerStandardSizes imageSize, string imageName, ImageLoadedPresentationDelegate onLoaded);
        string ImagesFolder { get; }
    }
}
