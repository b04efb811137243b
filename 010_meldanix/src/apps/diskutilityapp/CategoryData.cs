/*
 * Collects the files that fall into one disk-space category on one drive and presents the totals
 * as a chart slice with a localized name, color, visibility and tooltip. Files are added one at a
 * time into per-extension lists held in a dictionary, while a running count and byte total are
 * kept beside them. Reading the file set copies every list into one read-only snapshot under the
 * same lock. Swapping in new category info changes the slice's name, color, visibility and
 * extensions but keeps the collected files; resetting or disposing empties everything.
 */
using System;
using System.IO;
using System.Collections.Generic;
using PelviMex.Utilities.Numeric;
using meldanix.controllers;
using meldanix.interfaces;
using meldanix.models.properties;
using PelviMex;
using PelviMex.DataStore;

namespace meldanix.apps.diskutilityapp
{
	public class CategoryData : ISliceData, IDisposable
	{
		private ICategoryInfo info;
		private readonly DriveInfo drive;
		/// <summary>
		/// Keyed by each file's Extension string; this dictionary is also the lock object that
		/// guards both it and its lists.
		/// </summary>
		private readonly Dictionary<string, List<FileData>> files = new Dictionary<string, List<FileData>>();
		private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(CategoryData));

		public CategoryData(ICategoryInfo info, DriveInfo drive)
		{
			this.info = info;
			this.drive = drive;
		}

		public long Value { get; set; }

		public int NumberFiles { get; private set; }

		public IEnumerable<FileData> Files
		{
			get
			{
				// The copy is filled under the lock, so callers can enumerate it freely; files
				// added later do not appear in a snapshot already returned.
				List<FileData> combinedFiles = new List<FileData>();

				lock (files)
				{
					foreach (List<FileData> filesList in files.Values)
					{
						combinedFiles.AddRange(filesList);
					}
				}

				return combinedFiles.AsReadOnly();
			}
		}

		public void AddFile(FileData file)
		{
			lock (files)
			{
				if (!files.ContainsKey(file.Extension))
				{
					files[file.Extension] = new List<FileData>();
				}

				files[file.Extension].Add(file);
			}

			NumberFiles++;
			Value += file.Size;
		}

		public void ResetCategory()
		{
			NumberFiles = 0;
			Value = 0;

			foreach (List<FileData> filesList in files.Values)
			{
				filesList.Clear();
			}
			files.Clear();
		}

		#region Implementation of ISliceData

		public string Name
		{
			get
			{
				return MainController.Instance.Core.DataStore.Settings.DriveSpaceManagerInfo.GetLocalizedCategoryName(info.Name);
			}
		}

		public PelviMex.View.Color Color
		{
			get { return info.Color; }
		}

		public bool Visible
		{
			get { return info.IsVisible; }
		}

		#endregion

		internal void ApplySettings(ICategoryInfo categoryInfo)
		{
			info = categoryInfo;
		}

		public string NameKey
		{
			get { return info.Name; }
		}

		public List<string> Extensions
		{
			get { return info.Extensions; }
		}

		public string Tooltip {
			get
			{
				// Stays 0 if reading the drive size throws, so the tooltip is still built.
				long totalSize = 0;
				try
				{
					totalSize = drive.TotalSize;
				}
				catch (Exception e)
				{
					LOG.Debug("Drive " + drive.Name + " threw an exception on access: " + e);
				}
				// A left-to-right mark goes before the size unless the question mark is mirrored,
				// and a right-to-left mark follows it in RTL languages. For example, 512 MB used
				// on a 1 GB drive gives a ratio of 0.5, which "P" formats as about 50%.
				return Name + Environment.NewLine +
					(!MeldanixLocalization.IsQuestionMarkMirrored ? "\u200E" : "") +
						SizeFormatter.SizeToString(Value, 1) + (MeldanixLocalization.IsRTLLanguage ? "\u200F" : "") +
						", " + ((float)Value / (float)totalSize).ToString("P") + Environment.NewLine +
						NumberFiles.ToString("N0") + " " + MeldanixLocalization.GetString("drivespace.tooltip.files");
			}
		}

		public void Dispose()
		{
			ResetCategory();
		}
	}
}
