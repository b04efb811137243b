/*
 * WPF image loading for the view layer. The factory and ImageManagerPresentation plug into the
 * shared ImageManagerBase, loading and caching one ImageSource per path. There are two
 * IImageManagerPresentation variants. The synchronous one loads on the caller's thread and calls
 * back immediately. The asynchronous one loads on a thread-pool thread, freezes the result and
 * calls back through UISynchronization.QueueTask. Both map a standard size to a loader through the
 * shared MethodForEnum table.
 */
namespace PelviMex.View
{
    using System;
    using PelviMex.Utilities.Ui.Presentation;
    using meldanix.controllers;
    using System.Windows.Media;
    using System.Threading;
    using PelviMex.Utilities;

    internal class ImageManagerPresentationFactory : meldanix.models.properties.IImageManagerFactory<System.Windows.Media.ImageSource>
    {
        public meldanix.models.properties.IImageManager<ImageSource> CreateInstance(string imagePath)
        {
            return new ImageManagerPresentation(imagePath);
        }
    }
    internal class ImageManagerPresentation : meldanix.models.properties.ImageManagerBase<ImageSource, ImageManagerPresentationFactory>
    {
        internal ImageManagerPresentation(string path)
            : base(path)
        {
        }
        public override ImageSource GetImage()
        {
            // Only a successful load is cached; a null result is not stored, so each later call
            // retries the load.
            if (this.image == null)
            {
                LogDebug("Requested uncached image from path " + this.filePath);
                this.image = BitmapImageIgnoreProfile.GetBitmapImage(this.filePath);
                if (image == null)
                    return null;
                var imageWidth = this.image.Width;//account for it taking some amount of time to stretch (at least the first time)
            }
            return this.image;
        }
    }

    internal class ImageManagerPresentationBase
    {
        private static readonly object methodSync = new Object();
        /// <summary>
        /// Built once, under a lock, and then reused. It is indexed by
        /// (int)ImageManagerStandardSizes, so the enum values 0 to 4 select sizes 16, 24, 32, 48
        /// and 64. Any other value throws IndexOutOfRangeException.
        /// </summary>
        protected static LoadImageDelegate[] MethodForEnum
        {
            get
            {
                lock (methodSync)
                {
                    if (_methodForEnum == null)
                        _methodForEnum = new LoadImageDelegate[]
                        {
                            meldanix.models.properties.ImageManagerBase<ImageSource, ImageManagerPresentationFactory>.GetImage16,
                            meldanix.models.properties.ImageManagerBase<ImageSource, ImageManagerPresentationFactory>.GetImage24,
                            meldanix.models.properties.ImageManagerBase<ImageSource, ImageManagerPresentationFactory>.GetImage32,
                            meldanix.models.properties.ImageManagerBase<ImageSource, ImageManagerPresentationFactory>.GetImage48,
                            meldanix.models.properties.ImageManagerBase<ImageSource, ImageManagerPresentationFactory>.GetImage64
                        };
                    return _methodForEnum;
                }
            }
        }
        protected delegate ImageSource LoadImageDelegate(string imageName);
        static LoadImageDelegate[] _methodForEnum;

    }
    internal class SyncImageManagerPresentation : ImageManagerPresentationBase, IImageManagerPresentation
    {
        public void GetImage(string imageName, ImageLoadedPresentationDelegate onLoaded)
        {
            // A null or empty name still invokes the callback, with a null image.
            if (String.IsNullOrEmpty(imageName))
            {
                OnImageLoaded(null, onLoaded);
                return;                
            }
            // The name is lowercased before substitution, so "{Downloads}" matches too, and the
            // whole lowercased path is what gets loaded.
            imageName = ReplaceWithDownloads(imageName.ToLowerInvariant(), "{downloads}");
            OnImageLoaded(meldanix.models.properties.ImageManagerBase<ImageSource, ImageManagerPresentationFactory>.GetImage(imageName), onLoaded);
        }

        private static string ReplaceWithDownloads(string imageName, string substr)
        {
            if (imageName.Contains(substr) == true)
            {
                string src = MainController.Instance.AddOnDownloadManager.GetContentDirectory();
                if (substr.EndsWith("\\"))
                {
                    src = src + "\\";//ensure the slash gets added back so this is backwards compatible.                   
                }
                // For example, "{downloads}icon.png" becomes the content directory followed by
                // "icon.png".
                imageName = imageName.Replace(substr, src);
            }
            return imageName;
        }


        public void ImageManagerStandardSizes(ImageManagerStandardSizes imageSize, string imageName, ImageLoadedPresentationDelegate onLoaded)
        {
            // Unlike GetImage, this path does no lowercasing or placeholder substitution.
            OnImageLoaded(MethodForEnum[(int)imageSize](imageName), onLoaded);
        }


        public string ImagesFolder
        {
            get
            {
                return meldanix.models.properties.ImageManagerBase<ImageSource, ImageManagerPresentationFactory>.ImagesFolder;
            }
        }
        static void OnImageLoaded(ImageSource imageSource, ImageLoadedPresentationDelegate onLoaded)
        {
            // A null callback is skipped, but the image has still been loaded.
            if (onLoaded != null)
                onLoaded(imageSource);
        }
    }
    internal class ASyncImageManagerPresentation : ImageManagerPresentationBase, IImageManagerPresentation
    {
        public void GetImage(string imageName, ImageLoadedPresentationDelegate onLoaded)
        {
            // No empty-name check or placeholder substitution happens here; the name is passed to
            // the loader as given.
            QueueLoadImage(imageName, meldanix.models.properties.ImageManagerBase<ImageSource, ImageManagerPresentationFactory>.GetImage, onLoaded);
            
        }


        public void ImageManagerStandardSizes(ImageManagerStandardSizes imageSize, string imageName, ImageLoadedPresentationDelegate onLoaded)
        {
            QueueLoadImage(imageName, MethodForEnum[(int)imageSize], onLoaded);
        }

        public string ImagesFolder
        {
            get { return meldanix.models.properties.ImageManagerBase<ImageSource, ImageManagerPresentationFactory>.ImagesFolder; }
        }
        private void QueueLoadImage(string imageName, LoadImageDelegate loadFunc, ImageLoadedPresentationDelegate onLoaded)
        {
            // With a null callback or loader nothing is queued, so no load happens at all.
            if (loadFunc != null && onLoaded != null)
                ThreadPool.QueueUserWorkItem((o) => QueueLoadImageImp(imageName, loadFunc, onLoaded));
        }
        private void QueueLoadImageImp(string imageName, LoadImageDelegate loadFunc, ImageLoadedPresentationDelegate onLoaded)
        {
            ImageSource img;
            // The lock is per instance. It serialises loads made through this manager, while other
            // instances may load concurrently.
            lock (sync)
            {
                img = loadFunc(imageName);
            }
            if (img != null)
                img.Freeze();
            //queue it back on the UI thread so it completes.
            Core.Instance.UISynchronization.QueueTask(() => onLoaded(img));
        }
        readonly object sync = new object();
    }
}
