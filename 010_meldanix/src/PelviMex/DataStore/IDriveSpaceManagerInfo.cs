using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using meldanix.models.properties;

namespace PelviMex.DataStore
{
    /// <summary>
    /// Stored drive space information.
    /// </summary>
    public interface IDriveSpaceManagerInfo
    {
        List<ICategoryInfo> Categories { get; set; }
        List<ICategoryInfo> DefaultCategories { get; }
        string GetLocalizedCategoryName(string key);
        string GetCategoryNameKey(string value);
        void RegisterForVisualChange(ExecuteOperationDelegate onChanged);
        void UnregisterForVisualChange(ExecuteOperationDelegate onChanged);
        void RegisterForCategoryChange(ExecuteOperationDelegate onChanged);
        void UnregisterForCategoryChange(ExecuteOperationDelegate onChanged);
        bool CategoriesChanged(List<ICategoryInfo> categories);
    }
}
