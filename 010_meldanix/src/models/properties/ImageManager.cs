/// <summary>
/// The types that comprise the image caching facilities.
/// </summary>
namespace meldanix.models.properties
{
    using System.Drawing;
    using meldanix.interfaces;

    /// <summary>
    /// Facilitates image caching.
    /// </summary>
    /// <h1>Image Caching</h1>
    /// <p>
    ///     The objects stored in the image cache are of type <link href="UICuiMainModule.Image.ImageManagerBase.html">ImageManagerBase</link> and you should never need to create an a object of type ImageManagerBase manually. An object of type <link href="UICuiMainModule.Image.ImageManagerBase.html">ImageManagerBase</link> will be created automatically if it doesn't already exist in the image cache. Once ImageManagerBase for a given image is loaded into the cache, it should not be necessary to load it again.
    /// </p>
    /// <p>
    ///     Use GetImage() to get an image without worrying about whether or not that image has been added to the cache yet. This method will return the image from the cache if it exists, or will load the image from the disk and add it to the cache. Avoid calling GetImage() repeatedly in any loops or functions that will run often as this may be a noticeable performance hit.
    /// <p>
    /// </p>
    /// <h2>Sample code</h2>
    /// <pre>
    /// Image image = ImageManager.GetImage("cui/datastore/images/tests/icon_failed");
    /// </pre>
    /// <p>
    /// </p>
    /// 
    public class ImageManager : ImageManagerBase<Image, ImageManagerFactory>
    {
        #region members
        #endregion

        #region Methods
        /// <summary>
        ///     Creates an image manager for the image at the given path.
        /// </summary>
        /// <param name="path">The path to the image that will be instantiated.</param>
        internal ImageManager(string path)
            : base(path)
        {
        }

        /// <summary>
        /// Retrieve the <see cref="ImageManager"/> cached image if it exists. Otherwise, load the image from the file path.
        /// </summary>
        /// <returns>Returns the Image object.</returns>
        public override Image GetImage()
        {
            // Loads on first request only; later calls return the same Image object, so callers
            // share it and must not dispose it.
            if (image == null)
            {
                LOG.Debug(string.Format("Requested uncached image from path {0}", filePath));

                // load the image into memory, look up the path that is provided and actually load it
                image = Image.FromFile(filePath);
            }

            return image;
        }
        #endregion
    }
}
