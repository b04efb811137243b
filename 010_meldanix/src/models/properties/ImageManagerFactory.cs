using System.Drawing;

namespace meldanix.models.properties
{
    using System.Drawing;

    /// <summary>
    /// Supplies ImageManager instances to ImageManagerBase through the new() constraint; it has to
    /// reach the internal constructor, so it lives in the same assembly.
    /// </summary>
    public class ImageManagerFactory : IImageManagerFactory<Image>
    {
        #region IImageManagerFactory<Image> Members

        public IImageManager<Image> CreateInstance(string imagePath)
        {
            return new ImageManager(imagePath);
        }

        #endregion
    }
}
