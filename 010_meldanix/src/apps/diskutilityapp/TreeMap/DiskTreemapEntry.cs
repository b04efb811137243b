/*
 * Represents one file or directory as a treemap entry, with its size, colour, tooltip and lazily
 * built children. The root constructor stores the directory-detail cache in a static field that
 * every later directory entry reads, so a root must be built before any other directory entry. A
 * directory takes its size and counts from that cache, and it gets a DirectoryInfo only when the
 * cache has it and it exists on disk. A file takes its size from its FileInfo length. Children are
 * read from the live file system on first request, subdirectories before files, one level deeper,
 * and are kept for later calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using meldanix.helpers;
using meldanix.models.properties;
using PelviMex.Utilities.Numeric;
using meldanix.interfaces;

namespace meldanix.apps.diskutilityapp.TreeMap
{
    public class DiskTreemapEntry : TreemapEntry
    {
        private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(DiskTreemapEntry));

        private FileSystemInfo entity;
        private DirectoryDetail entityDetail;
        private readonly fType type;
        private readonly int level;
        private long size;
        private List<DiskTreemapEntry> children;
        /// <summary>
        /// Static, so building a new root replaces the cache for every entry, including those built
        /// under an earlier root.
        /// </summary>
        private static Dictionary<string, DirectoryDetail> cacheShadow;

        public DiskTreemapEntry(Dictionary<string, DirectoryDetail> cache, string root)
        {
            cacheShadow = cache;
            level = 0;
            type = fType.Directory;
            fillDirectoryEntry(root);
        }

        public DiskTreemapEntry(string directoryName, int level)
        {
            this.level = level;
            type = fType.Directory;
            fillDirectoryEntry(directoryName);
        }


        public DiskTreemapEntry(FileInfo entity, int level)
        {
            this.level = level;
            type = fType.File;
            this.entity = entity;
            entityDetail = null;

            // A file that no longer exists keeps size 0, though its name still shows.
            if (entity != null && entity.Exists)
            {
                size = entity.Length;
            }
        }

        private void fillDirectoryEntry(string directoryName)
        {
            if (entity != null)
            {
                return;
            }

            // A directory missing from the cache is left with no entity, size 0 and an empty name.
            // One that is in the cache but gone from disk keeps the cached size but has no entity.
            if (cacheShadow.ContainsKey(directoryName))
            {
                entityDetail = cacheShadow[directoryName];
                entity = new DirectoryInfo(directoryName);
                if (!entity.Exists)
                {
                    entity = null;
                }
                size = entityDetail.Size;
            }
        }

        #region TreemapEntry overrides

        public virtual string Name
        {
            get { return entity != null ? entity.Name : ""; }
        }

        public virtual string FullName
        {
            get { return entity != null ? entity.FullName : ""; }
        }

        public virtual long Size
        {
            get { return size; }
        }

        public virtual Color Filling
        {
            // Entries whose directory was not found are coloured with an empty name.
            get { return DiskHelper.getColor(level, FullName); }
        }

        public virtual int Level
        {
            get { return level; }
        }

        public virtual fType Type
        {
            get { return type; }
        }

        public virtual ICollection Children
        {
            get
            {
                // Built only once, so later changes on disk don't show until a new entry is
                // created.
                if (children != null)
                {
                    return children;
                }
                var realEntity = entity as DirectoryInfo;

                children = new List<DiskTreemapEntry>();

                if (type == fType.File || realEntity == null)
                {
                    // A file cannot have children
                    return children;
                }
                // If we get here, it is a directory but we need to expand it  
                try
                {                   
                    // If an IOException or access error occurs part-way, the children added so far
                    // are returned and cached.
                    foreach (DirectoryInfo dir in realEntity.GetDirectories())
                    {
                        children.Add(new DiskTreemapEntry(dir.FullName, level + 1));
                    }                  
                    foreach (FileInfo file in realEntity.GetFiles())
                    {
                        children.Add(new DiskTreemapEntry(file, level + 1));
                    }
                }
                catch (IOException e) {
                    LOG.Info("Swallowed exception: " + e);                
                }
                catch (UnauthorizedAccessException e) {
                    LOG.Info("Swallowed exception: " + e);
                }
                return children;
            }
        }

        public virtual string ToolTipText
        {
            get
            {
                if (entity != null)
                {
                    // Files show name, size and last access time in UTC. Directories show name,
                    // size and files plus directories from the cached detail, e.g. 40 files and 17
                    // directories give 57. entityDetail is always set when a directory has an
                    // entity.
                    return type == fType.File
                               ? entity.Name + Environment.NewLine +
                                 SizeFormatter.SizeToString(size, 1) + Environment.NewLine + entity.LastAccessTimeUtc
                               : entity.Name + Environment.NewLine +
                                 (!MeldanixLocalization.IsQuestionMarkMirrored ? "\u200E" : "") +
                                 SizeFormatter.SizeToString(size, 1) +
                                 (MeldanixLocalization.IsRTLLanguage ? "\u200F" : "") + " / " +
                                 (entityDetail.FileCount + entityDetail.DirectoryCount);
                                 
                }
                return "";
            }
        }

        public override string ToString()
        {
            // Entries with no resolved file or directory print "Not Found".
            return (entity == null) ? "Not Found" : entity.Name;
        }
        #endregion
    }
}
