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
