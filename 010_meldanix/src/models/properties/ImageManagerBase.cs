using System;
using System.Collections.Generic;
using System.IO;
using meldanix.interfaces;

namespace meldanix.models.properties
{
    /// <summary>
    /// Base class for ImageManager
    /// </summary>
    public abstract class ImageManagerBase<ImageType,DerivedFactory> : IImageManager<ImageType> where DerivedFactory : meldanix.models.properties.IImageManagerFactory<ImageType>, new()
    {
        /// <summary>
        /// Path the image is loaded from; it is also the key this instance is stored under in the
        /// shared cache.
        /// </summary>
        protected readonly String filePath;
        /// <summary>
        /// Stays default (null for a class type) until the derived GetImage loads it, so loading
        /// happens on first use rather than at construction.
        /// </summary>
        protected ImageType image;

        #region Static variables and functions
        /// <summary>
        /// Appended to every image name in the GetImageNN helpers, so names are given without
        /// their extension.
        /// </summary>
        protected static string imageFormat = ".png";
        protected static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ImageManagerBase<ImageType, DerivedFactory>));
        // Image object cache. This maps the full path of the image with appropriate ImageManager.
        protected static Dictionary<string, IImageManager<ImageType>> cachedImages = new Dictionary<string, IImageManager<ImageType>>();
        /// <summary>
        /// The new() constraint lets the base create derived managers without knowing the concrete
        /// type; it is built before the UNKNOWN_IMAGE fields below, which call it.
        /// </summary>
        private static readonly DerivedFactory derivedFactory = new DerivedFactory();

        /// <summary>
        /// Folder names come from localized strings, so this static initializer depends on
        /// MeldanixLocalization being usable when the type is first touched.
        /// </summary>
        public static readonly string ImagesFolder = MeldanixLocalization.GetString("ui.dir.images");
        public static readonly string ImagesFolder16_16 = MeldanixLocalization.GetString("ui.dir.images.16_16");
        public static readonly string ImagesFolder24_24 = MeldanixLocalization.GetString("ui.dir.images.24_24");
        public static readonly string ImagesFolder32_32 = MeldanixLocalization.GetString("ui.dir.images.32_32");
        public static readonly string ImagesFolder48_48 = MeldanixLocalization.GetString("ui.dir.images.48_48");
        public static readonly string ImagesFolder64_64 = MeldanixLocalization.GetString("ui.dir.images.64_64");

        /// <summary>
        /// Fallback managers are created, but no file is read until GetImage is called on them. If
        /// unknown.png is itself missing, that call fails rather than returning null.
        /// </summary>
        public static readonly IImageManager<ImageType> UNKNOWN_IMAGE = derivedFactory.CreateInstance(ImagesFolder + "\\unknown.png");
        public static readonly IImageManager<ImageType> UNKNOWN_IMAGE_16_16 = derivedFactory.CreateInstance(ImagesFolder16_16 + "\\unknown.png");
        public static readonly IImageManager<ImageType> UNKNOWN_IMAGE_24_24 = derivedFactory.CreateInstance(ImagesFolder24_24 + "\\unknown.png");
        public static readonly IImageManager<ImageType> UNKNOWN_IMAGE_32_32 = derivedFactory.CreateInstance(ImagesFolder32_32 + "\\unknown.png");
        public static readonly IImageManager<ImageType> UNKNOWN_IMAGE_48_48 = derivedFactory.CreateInstance(ImagesFolder48_48 + "\\unknown.png");
        public static readonly IImageManager<ImageType> UNKNOWN_IMAGE_64_64 = derivedFactory.CreateInstance(ImagesFolder64_64 + "\\unknown.png");

        protected static void LogDebug(string toLog)
        {
            LOG.Debug(toLog);
        }
        #endregion

        /// <summary>
        /// protected constructor initalizes the object
        /// </summary>
        /// <param name="path"></param>
        protected ImageManagerBase(string path)
        {
            // The code names images with '\' paths; the platform's separator finds them here too.
            this.filePath = path == null ? null : path.Replace('\\', Path.DirectorySeparatorChar);
            image = default(ImageType);
        }

        /// <summary>
        /// Method returns existing instance from the cache if any and/or creates ne instance of the specified derived IImageManager and store it in the cache. This made internal (Is NOT visible to external consumer) to avoid creating instamce using "new" keyword
        /// </summary>
        /// <param name="imagePath">Path of the file relative or absolute</param>
        /// <returns>the image</returns>
        public static ImageType _GetImage(string imagePath)
        {
            // if exist in the cache check and return
            if (cachedImages.ContainsKey(imagePath))
            {
                return cachedImages[imagePath].GetImage();
            }

            // Check the file physically exist in the disk
            if (!File.Exists(imagePath.Replace('\\', Path.DirectorySeparatorChar)))
            {
                // A missing file is not cached, so every later request for it checks the disk
                // again.
                return default(ImageType);
            }

            // if image exist but not in the cache, create an ImageManager object & place into the cache for future use. This save loading of the image repeatedly
            IImageManager<ImageType> imageManager;

            // Creaqte ImageManager using derivedFactory object
            imageManager = derivedFactory.CreateInstance(imagePath);

            // Cache it. WARNING!!! It would be dangearous to use indexer to add new element to cache, but will work in this case because duplicate does not exist in the disk and controlled by the FILE_PATH
            cachedImages[imagePath] = imageManager;

            // The manager is cached before its image is loaded. If loading throws, the manager
            // stays in the cache and the next request tries the load again.
            return imageManager.GetImage();
        }

        /// <summary>
        /// Returns Image object of the file specified by imageName. Image type could be one of the supported extensions like .png, .bmp, .jpg etc. Defaukt image type is image.pnng
        /// </summary>
        /// <param name="imageName">The name of the image</param>
        /// <returns>Image object</returns>
        public static ImageType GetImage(string imageName)
        {
            // Compose image path
            string imagePath = imageName + imageFormat;

            // Check the image exist in the images folder
            ImageType image = ImageManagerBase<ImageType, DerivedFactory>._GetImage(imagePath);

            // If image is not null return it
            if (image != null)
            {
                // For a value type, image is never null here, so this branch always returns, even
                // the default value.
                return image;
            }

            // (try to find image in default location) if image does not exist in actual path, try in ImagesFolder
            imagePath = ImagesFolder + @"\" + imageName + imageFormat;

            image = ImageManagerBase<ImageType, DerivedFactory>._GetImage(imagePath);
            if (image != null)
            {
                return image;
            }

            // both failed return unknown.png
            LOG.Warn("Missing Image" + imagePath + ". Returning widget image");
            // Both lookups failed; the warning names only the second path tried.
            return UNKNOWN_IMAGE.GetImage();
        }

        /// <summary>
        /// Sized variants look only in their own size folder, with no fallback to the base images
        /// folder; a miss returns the unknown image for that size.
        /// </summary>
        public static ImageType GetImage16(string imageName)
        {
            // Compose image path
            string imagePath = ImagesFolder16_16 + @"\" + imageName + imageFormat;

            // if image does not exist in actual path, try in IMAGES
            ImageType image = ImageManagerBase<ImageType, DerivedFactory>._GetImage(imagePath);
            if (image != null)
            {
                return image;
            }

            // both failed just return unknown.png
            LOG.Warn("Missing Image" + imagePath + ". Returning widget image");
            return UNKNOWN_IMAGE_16_16.GetImage();
        }

        public static ImageType GetImage24(string imageName)
        {
            // Compose image path
            string imagePath = ImagesFolder24_24 + @"\" + imageName + imageFormat;

            // if image does not exist in actual path, try in IMAGES
            ImageType image = ImageManagerBase<ImageType, DerivedFactory>._GetImage(imagePath);
            if (image != null)
            {
                return image;
            }

            // both failed just return unknown.png
            LOG.Warn("Missing Image" + imagePath + ". Returning widget image");
            return UNKNOWN_IMAGE_24_24.GetImage();
        }

        public static ImageType GetImage32(string imageName)
        {
            // Compose image path
            string imagePath = ImagesFolder32_32 + @"\" + imageName + imageFormat;

            // if image does not exist in actual path, try in IMAGES
            ImageType image = ImageManagerBase<ImageType, DerivedFactory>._GetImage(imagePath);
            if (image != null)
            {
                return image;
            }

            // both failed just return unknown.png
            LOG.Warn("Missing Image" + imagePath + ". Returning widget image");
            return UNKNOWN_IMAGE_32_32.GetImage();
        }

        public static ImageType GetImage48(string imageName)
        {
            // Compose image path
            string imagePath = ImagesFolder48_48 + @"\" + imageName + imageFormat;

            // if image does not exist in actual path, try in IMAGES
            ImageType image = ImageManagerBase<ImageType, DerivedFactory>._GetImage(imagePath);
            if (image != null)
            {
                return image;
            }

            // both failed just return unknown.png
            LOG.Warn("Missing Image" + imagePath + ". Returning widget image");
            return UNKNOWN_IMAGE_48_48.GetImage();
        }

        public static ImageType GetImage64(string imageName)
        {
            // Compose image path
            string imagePath = ImagesFolder64_64 + @"\" + imageName + imageFormat;

            // if image does not exist in actual path, try in IMAGES
            ImageType image = ImageManagerBase<ImageType, DerivedFactory>._GetImage(imagePath);
            if (image != null)
            {
                return image;
            }

            // both failed just return unknown.png
            LOG.Warn("Missing Image" + imagePath + ". Returning widget image");
            return UNKNOWN_IMAGE_64_64.GetImage();
        }

        /// <summary>
        /// Derived types load and hold the actual image for filePath.
        /// </summary>
        public abstract ImageType GetImage();
    }
}
