/*
 * Abstracts image loading: a factory creates a manager for one image path, and that manager's
 * GetImage returns an image of the generic type.
 */
using System;
using meldanix.models.properties;

namespace meldanix.models.properties {
    public interface IImageManagerFactory<ImageType> {
        IImageManager<ImageType> CreateInstance(String imagePath);
    }

    public interface IImageManager<ImageType> {
        ImageType GetImage();
    }
}
