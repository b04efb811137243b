/*
 * Persists the drive-space pie chart's categories (name, color, extensions, flags) to
 * piesetting.xml under a settings directory, and maps their English names to localized display
 * names. Reading Categories loads the file once into a locked cache, falls back to built-in
 * defaults when nothing loads, adds a Recycle Bin entry if one is missing, and returns copies.
 * Assigning Categories saves each category and rewrites the whole file. It then empties the cache
 * so the next read reloads it, and runs either the collection-change or the visual-change
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using meldanix.models.properties;

namespace PelviMex.DataStore
{
    public class DriveSpaceManagerInfo : IDriveSpaceManagerInfo
    {
        /// <summary>
        /// Keys are the fixed English category names used in the file and the defaults. Values are
        /// the display strings from MeldanixLocalization.
        /// </summary>
        protected Dictionary<string, string> localizedNames;
        /// <summary>
        /// Run after a save when some category is savable but the count is unchanged and no rescan
        /// is demanded.
        /// </summary>
        private readonly Utilities.ExecuteOperationCollection onChangeVisual = new Utilities.ExecuteOperationCollection();
        /// <summary>
        /// Run after a save that changed the category count or that holds a savable category
        /// demanding a rescan. These take precedence over the visual callbacks.
        /// </summary>
        private readonly Utilities.ExecuteOperationCollection onChangeCollection = new Utilities.ExecuteOperationCollection();
        protected string dirPath = "";
        private const string filePath = "piesetting.xml";
        /// <summary>
        /// Cache filled by GetCategories and emptied by WriteCategories. It is also the object both
        /// methods lock on.
        /// </summary>
        private List<ICategoryInfo> savedCategories = new List<ICategoryInfo>();

        /// <summary>
        /// Leaves localizedNames null, so a subclass using this must set it before the name lookups
        /// run, or they throw NullReferenceException.
        /// </summary>
        protected DriveSpaceManagerInfo()
        {
        }

        /// <summary>
        /// settingsPath need not end in a backslash, because one is appended on the first file
        /// access. "Backups" gets a display name here although no default category uses it.
        /// </summary>
        public DriveSpaceManagerInfo(string settingsPath)
        {
            dirPath = settingsPath;
            localizedNames = new Dictionary<string, string>();
            localizedNames["Pictures"] = MeldanixLocalization.GetString("drivespace.pie.category.pictures");
            localizedNames["Music/Audio"] = MeldanixLocalization.GetString("drivespace.pie.category.audio");
            localizedNames["Video"] = MeldanixLocalization.GetString("drivespace.pie.category.video");
            localizedNames["Documents"] = MeldanixLocalization.GetString("drivespace.pie.category.documents");
            localizedNames["Programs"] = MeldanixLocalization.GetString("drivespace.pie.category.programs");
            localizedNames["Windows"] = MeldanixLocalization.GetString("drivespace.pie.category.windows");
            localizedNames["Web Files"] = MeldanixLocalization.GetString("drivespace.pie.category.web");
            localizedNames["CD/DVD Images"] = MeldanixLocalization.GetString("drivespace.pie.category.cddvd");
            localizedNames["Compressed"] = MeldanixLocalization.GetString("drivespace.pie.category.compressed");
            localizedNames["Other"] = MeldanixLocalization.GetString("drivespace.pie.category.other");
            localizedNames["Unscanned"] = MeldanixLocalization.GetString("drivespace.pie.category.unscanned");
            localizedNames["Free space"] = MeldanixLocalization.GetString("drivespace.pie.category.freespace");
            localizedNames["Recycle Bin"] = MeldanixLocalization.GetString("drivespace.pie.category.recyclebin");
            localizedNames["Backups"] = MeldanixLocalization.GetString("drivespace.pie.category.backup");
        }

        /// <summary>
        /// The getter touches the disk only while the cache is empty. It always returns new
        /// CategoryInfo objects, so edits to them reach the file only when the list is assigned
        /// back.
        /// </summary>
        public List<ICategoryInfo> Categories
        {
            get
            {
                return GetCategories();
            }
            set
            {
                WriteCategories(value);
            }
        }

        /// <summary>
        /// Builds a fresh default list on every read and ignores both the file and the cache.
        /// </summary>
        public List<ICategoryInfo> DefaultCategories
        {
            get
            {
                return FillDefaultCategories();
            }
        }
        
        /// <summary>
        /// Reading Categories for the count comparison loads the file before anything is written.
        /// Then every category saves its values, the file is rewritten, the cache is emptied, and
        /// at most one callback set runs.
        /// </summary>
        private void WriteCategories(ICollection<ICategoryInfo> value)
        {
            bool noRefresh = false;
            bool refresh = false;
            //determine list of results that are now empty...i.e. a category unsaved now because the results were empty
            //Why? We need to remove them from the collection and we need to do a collection change so they get removed
            if (value.Count != Categories.Count)
            {
                // Example: with 13 saved categories and 12 passed in, this is set, and the
                // collection callbacks run even if no category is savable.
                noRefresh = true;
            }

            foreach (CategoryInfo ci in value)
            {
                if (ci.IsSavable)
                {
                    refresh = true;
                    // A savable category that demands a rescan raises the notification from a
                    // visual change to a collection change.
                    if (ci.CategoryChangeDemandsReScan)
                    {
                        noRefresh = true;
                    }
                }
                ci.SaveCategoryValues();
            }

            // Items that are not CategoryInfo are logged and left out of the file.
            var categories = new List<CategoryInfo>();
            foreach (var categoryInfo in value)
            {
                if (categoryInfo is CategoryInfo)
                {
                    categories.Add((CategoryInfo)categoryInfo);
                }
                else
                {
                    LOG.Error("Could not cast ICategoryInfo to CategoryInfo...Category: " + categoryInfo.Name);
                }
            }

            EnsureSettingFileExists();

            try
            {
                XmlDocument xDoc = new XmlDocument();
                // The document is assembled as text from each category's GetXml fragment under an
                // ArrayOfCategoryInfo root. LoadXml parses it before Save, so a malformed fragment
                // throws, gets logged, and leaves the existing file as it was.
                string xml = "<ArrayOfCategoryInfo>\n";

                foreach (CategoryInfo info in categories)
                {
                    xml += info.GetXml();
                    xml += "\n";
                }
                xml += "</ArrayOfCategoryInfo>";
                xDoc.LoadXml(xml);
                xDoc.Save(dirPath + filePath);
            }
            catch (Exception e)
            {
                LOG.Error("Could not save DSM settings to file: : ", e);
            }

            lock (savedCategories)
            {
                // Cleared even when saving failed, so the next read reloads whatever the file then
                // holds.
                savedCategories.Clear();
            }

            if (noRefresh)
            {
                onChangeCollection.Execute();
            }
            else if (refresh)
            {
                onChangeVisual.Execute();
            }
        }

        private List<ICategoryInfo> GetCategories()
        {
            lock (savedCategories)
            {
                if (savedCategories.Count == 0)
                {
                    // A newly created file is empty, and loading it throws XmlException. That is
                    // logged at Info level below, and the defaults take over.
                    EnsureSettingFileExists();

                    try
                    {
                        var doc = new XmlDocument();
                        doc.Load(dirPath + filePath);
                        foreach (XmlNode node in doc.GetElementsByTagName("CategoryInfo"))
                        {
                            if (node.Name == "CategoryInfo")
                            {
                                savedCategories.Add(new CategoryInfo(node));
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        LOG.Info("Could not load DSM settings from file: ", e);
                    }
                    //if nothing is loaded...then load default...
                    if (savedCategories.Count == 0)
                    {
                        // Defaults are not written back here. The file stays empty until
                        // Categories is assigned.
                        savedCategories = FillDefaultCategories();
                    }
                }
            }

            //this must always be added later, since we added it to the default list earlier...
            AddRecycleBin(savedCategories);
            // AddRecycleBin runs on the cached list, outside the lock, so callers always see a
            // Recycle Bin entry. The caller gets a copy rather than the cache itself.
            return CopyList(savedCategories);
        }

        /// <summary>
        /// Each copy is built from Name, Color, Extensions, IsCustom and IsVisible only.
        /// </summary>
        private static List<ICategoryInfo> CopyList(IEnumerable<ICategoryInfo> list)
        {
            var retVal = new List<ICategoryInfo>();
            foreach (var ci in list)
            {
                var newCi = new CategoryInfo(ci.Name, ci.Color, ci.Extensions, ci.IsCustom, ci.IsVisible);
                retVal.Add(newCi);
            }

            return retVal;
        }

        /// <summary>
        /// Changes dirPath in place. For example, "C:\Settings" becomes "C:\Settings\", giving
        /// "C:\Settings\piesetting.xml". It then creates the directory and an empty file if they
        /// are missing.
        /// </summary>
        private void EnsureSettingFileExists()
        {
            if (!dirPath.EndsWith("\\"))
            {
                dirPath += "\\";
            }
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            if (!File.Exists(dirPath + filePath))
            {
                // Closing the stream releases the handle so that the later Load and Save calls can
                // open the file.
                var stream = File.Create(dirPath + filePath);
                stream.Close();
            }
        }

        /// <summary>
        /// Virtual so that a subclass can supply its own defaults. It builds 13 categories with
        /// colors and extension lists from AppSetting, and the last four have no extensions.
        /// </summary>
        protected virtual List<ICategoryInfo> FillDefaultCategories()
        {
            var retVal = new List<ICategoryInfo>();

            CategoryInfo info = new CategoryInfo("Pictures",
                AppSetting.DRIVESPACE_PIECAT_PICTURES_COLOR.ColorValue.ToArgb(),
                AppSetting.DRIVESPACE_PIECAT_PICTURES_EXT.StringValue, true, true);
            retVal.Add(info);

            info = new CategoryInfo("Music/Audio",
                AppSetting.DRIVESPACE_PIECAT_MUSIC_COLOR.ColorValue.ToArgb(),
                AppSetting.DRIVESPACE_PIECAT_MUSIC_EXT.StringValue, true, true);
            retVal.Add(info);

            info = new CategoryInfo("Video",
                AppSetting.DRIVESPACE_PIECAT_VIDEO_COLOR.ColorValue.ToArgb(),
                AppSetting.DRIVESPACE_PIECAT_VIDEO_EXT.StringValue, true, true);
            retVal.Add(info);

            info = new CategoryInfo("Documents",
                AppSetting.DRIVESPACE_PIECAT_DOCS_COLOR.ColorValue.ToArgb(),
                AppSetting.DRIVESPACE_PIECAT_DOCS_EXT.StringValue, true, true);
            retVal.Add(info);

            info = new CategoryInfo("Programs",
                AppSetting.DRIVESPACE_PIECAT_PROG_COLOR.ColorValue.ToArgb(),
                AppSetting.DRIVESPACE_PIECAT_PROG_EXT.StringValue, false, true);
            retVal.Add(info);

            info = new CategoryInfo("Windows",
                AppSetting.DRIVESPACE_PIECAT_WIN_COLOR.ColorValue.ToArgb(),
                AppSetting.DRIVESPACE_PIECAT_WIN_EXT.StringValue, false, true);
            retVal.Add(info);

            info = new CategoryInfo("Web Files",
                AppSetting.DRIVESPACE_PIECAT_WEB_COLOR.ColorValue.ToArgb(),
                AppSetting.DRIVESPACE_PIECAT_WEB_EXT.StringValue, true, true);
            retVal.Add(info);

            info = new CategoryInfo("CD/DVD Images",
                AppSetting.DRIVESPACE_PIECAT_CDIMAGES_COLOR.ColorValue.ToArgb(),
                AppSetting.DRIVESPACE_PIECAT_CDIMAGES_EXT.StringValue, true, true);
            retVal.Add(info);

            info = new CategoryInfo("Compressed",
                AppSetting.DRIVESPACE_PIECAT_COMP_COLOR.ColorValue.ToArgb(),
                AppSetting.DRIVESPACE_PIECAT_COMP_EXT.StringValue, true, true);
            retVal.Add(info);

            info = new CategoryInfo("Other",
                AppSetting.DRIVESPACE_PIECAT_OTHER_COLOR.ColorValue.ToArgb(),
                "", false, true);
            retVal.Add(info);

            info = new CategoryInfo("Unscanned",
                AppSetting.DRIVESPACE_PIECAT_UNSCANNED_COLOR.ColorValue.ToArgb(),
                "", false, true);
            retVal.Add(info);

            info = new CategoryInfo("Free space",
                AppSetting.DRIVESPACE_PIECAT_FREESPACE_COLOR.ColorValue.ToArgb(),
                "", false, true);
            retVal.Add(info);

            info = new CategoryInfo("Recycle Bin",
                AppSetting.DRIVESPACE_PIECAT_RECYCLEBIN_COLOR.ColorValue.ToArgb(),
                "", false, true);
            retVal.Add(info);

            return retVal;
        }

        /// <summary>
        /// Matches the name exactly and case-sensitively, and appends an entry only when none
        /// exists. Repeated calls on the cache therefore add it once.
        /// </summary>
        private static void AddRecycleBin(ICollection<ICategoryInfo> categories)
        {
            bool found = false;
            foreach (var ci in categories)
            {
                if (ci.Name == "Recycle Bin")
                {
                    found = true;
                    break;
                }
            }
            if (!found)
            {
                CategoryInfo info = new CategoryInfo("Recycle Bin",
                AppSetting.DRIVESPACE_PIECAT_RECYCLEBIN_COLOR.ColorValue.ToArgb(),
                "", false, true);
                categories.Add(info);
            }
        }

        /// <summary>
        /// Unknown keys, such as custom category names, come back unchanged.
        /// </summary>
        public string GetLocalizedCategoryName(string key)
        {
            if (localizedNames.ContainsKey(key))
            {
                return localizedNames[key];
            }
            return key;
        }

        /// <summary>
        /// Reverse lookup that returns the first English key, in enumeration order, whose localized
        /// text equals value. If nothing matches, it returns value itself.
        /// </summary>
        public string GetCategoryNameKey(string value)
        {
            if (localizedNames.ContainsValue(value))
            {
                foreach (var kvp in localizedNames)
                {
                    if (kvp.Value == value)
                    {
                        return kvp.Key;
                    }
                }
            }
            return value;
        }

        public void RegisterForVisualChange(ExecuteOperationDelegate onChanged)
        {
            onChangeVisual.Add(onChanged);
        }

        public void UnregisterForVisualChange(ExecuteOperationDelegate onChanged)
        {
            onChangeVisual.Remove(onChanged);
        }

        public void RegisterForCategoryChange(ExecuteOperationDelegate onChanged)
        {
            onChangeCollection.Add(onChanged);
        }

        public void UnregisterForCategoryChange(ExecuteOperationDelegate onChanged)
        {
            onChangeCollection.Remove(onChanged);
        }
        
        /// <summary>
        /// Compares only the count and the IsSavable flags of the passed list, never the values
        /// themselves. Reading Categories here may load the file.
        /// </summary>
        public bool CategoriesChanged(List<ICategoryInfo> categories)
        {
            List<ICategoryInfo> saved = this.Categories;
            //some categories were removed
            if (saved.Count != categories.Count)
            {
                return true;
            }

            //User is allowed to modify colors, extensions, visibility on the
            //the non-custom, default categories. If the user has done this, we need
            //to return true, so we can track the match it up with the pie graph, so it gets updated
            foreach (var c in categories)
            {
                if (c.IsSavable)
                {
                    return true;
                }
            }

            //saved user categories are the same as the same that was passed in, so return false
            return false;
        }

        private static readonly meldanix.interfaces.MeldanixLog LOG =
            meldanix.interfaces.MeldanixLog.GetLogger(typeof(PelviMex.DataStore.DriveSpaceManagerInfo));
    }
}
