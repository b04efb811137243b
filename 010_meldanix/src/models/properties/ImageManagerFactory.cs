using System.Drawing;

namespace meldanix.models.properties
{
    using System.Drawing;

    /// <summary>
    /// Supplies ImageManager instances to ImageManagerBase through the new() constraint; it has to
    /// reach the internal constructor, so it lives in the same assembly.
    /// </summary>
    /// <summary>
    /// Also an ImageManager, so callers reach the image lookups (GetImage, GetImage16...) through
    /// this name too.
    /// </summary>
    public class ImageManagerFactory : ImageManager, IImageManagerFactory<Image>
    {
        public ImageManagerFactory()
            : base(null)
        {
        }

        #region IImageManagerFactory<Image> Members

        public IImageManager<Image> CreateInstance(string imagePath)
        {
            return new ImageManager(imagePath);
        }

        #endregion
    }
}
