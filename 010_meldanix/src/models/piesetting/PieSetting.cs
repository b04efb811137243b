using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

namespace meldanix.models.piesetting
{
	/// <summary>
	/// One pie chart category and the file extensions counted in it.
	/// </summary>
	[Serializable]
	public class pieSetting
	{
		#region variables
		public string category;	//For XML serialization
		public string extensions;
		public int color;
		public bool isCustom;
		public bool isShown;

		#endregion

		#region constructors
		public pieSetting() { 
			//Default Constructor for XML Serialization

			category="";
			extensions="";
			// Default slices are transparent until a color is chosen.
			color = System.Drawing.Color.Transparent.ToArgb();
			isCustom = false;
			isShown = true;
		}
		public pieSetting(string _category, string _extensions, int _color, bool _isCustom, bool _isShown)
		{
			category = _category;
			extensions = _extensions;
			color = _color;
			isCustom = _isCustom;
			isShown = _isShown;

		}
		public pieSetting(string _category, string _extensions, int _color, bool _isCustom)
			:this(_category, _extensions, _color, _isCustom, true)
		{
		}
		#endregion

		//----------------------//
		// Helper Functions     //
		//----------------------//
		
		#region helperFunctions

		public bool Compare(string _category)
		{
			return (category == _category);
		}

		#endregion
		public string Category
		{
			get { return category; }
		}
		/// <summary>
		/// A new list on each read, so changes to it are not stored.
		/// </summary>
		public List<string> Extensions
		{
			get {
				//return List<string> of file extensions
				return new List<string>(getList(extensions));
			}
		}
		public int SliceColor
		{
			get { return color;}
		}
		public bool IsCustom
		{
			get { return isCustom;}
		}
		public bool ShowOnChart
		{
			get { return isShown; }
		}

		//Private helper Functions
		static string[] getList(string setting)
		{
			// An empty setting gives one empty entry rather than an empty list.
			return (setting.Trim()).Split(new char[] { '|' });
		}

	}

	/// <summary>
	/// The saved list of chart categories, read from and written to one XML file.
	/// </summary>
	public class DataStoreSetting
	{

		private string fileName;
		public List<pieSetting>
			store = new List<pieSetting>();

		public DataStoreSetting() { }

		public DataStoreSetting(string fileName)
		{
			this.fileName = fileName;
		}

		public string FileName
		{
			get { return fileName; }
			set { fileName = value; }
		}

		/// <summary>
		/// Save Data Store 
		/// this saves data store to the filename passed in when Constructor
		/// </summary>
		public void Save()
		{
			Save(fileName);
		}

		/// <summary>
		/// Save Data Store 
		/// this saves data store to the filename passed in
		/// </summary>
		/// <param name="fullPathFileName">file to save to</param>
		public void Save(string fullPathFileName)
		{
			try
			{
				XmlSerializer serializer =
					new XmlSerializer(typeof(List<pieSetting>),
					new Type[] { typeof(pieSetting) });
				// FileMode.Create truncates an existing file, so a failed write can leave it
				// empty.
				using (Stream s = new FileStream(fullPathFileName, FileMode.Create, FileAccess.Write, FileShare.None))
				{
					serializer.Serialize(s, store);
				}
			}
			catch (Exception ex)
			{
				// Any failure is rethrown as ApplicationException keeping the original as the
				// inner exception.
				throw new ApplicationException(ex.Message, ex);
			}
		}

		/// <summary>
		/// Load into the Data Store
		/// this loads data store from the filename passed in when Constructor 
		/// </summary>
		public void Load()
		{
			Load(fileName);
		}

		/// <summary>
		/// Load into the Data Store
		/// this loads data store from the filename passed in
		/// </summary>
		/// <param name="fullPathFileName">file to load from</param>
		public void Load(string fullPathFileName)
		{
			// The store is emptied before the read, so a failed load leaves it empty, not
			// unchanged.
			store.Clear();

			try
			{
				XmlSerializer serializer =
					new XmlSerializer(typeof(List<pieSetting>),
					new Type[] { typeof(pieSetting) });
				using (Stream s = new FileStream(fullPathFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					List<pieSetting> list = (List<pieSetting>)serializer.Deserialize(s);
					store.Clear();
					// The list is replaced, so references to the old store list no longer see its
					// contents.
					store = list;

				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message, ex);
			}
		}

		/// <summary>
		/// Clear the Data Store
		/// this empties the store and then saves it to the fileName that was passed in on the constructor
		/// will create a new file if it does not exist
		/// </summary>
		public void Reset()
		{
			store.Clear();

			// Writes the empty list to the file given on construction; throws if none was set.
			Save();
		}

		/// <summary>
		/// Adds to the Data Store
		/// This function adds the pieSetting to the store 
		/// </summary>
		/// <param name="ps">setting to add</param>
		public void Add(pieSetting ps)
		{
			store.Add(ps);
		}

		/// <summary>
		/// Removes from the Data Store
		/// This function searches for the category and then removes its setting from the store
		/// </summary>
		/// <param name="_ps">setting whose category is to be removed</param>
		public void Remove(pieSetting _ps)
		{
			// Only the first setting with a matching category is removed; the loop breaks straight
			// after removing so the enumerator is not advanced over the changed list.
			foreach (pieSetting psTemp in store)
				if (psTemp.Compare(_ps.category))
				{
					store.Remove(psTemp);
					break;
				}
		}

		/// <summary>
		/// Searches the Data Store
		/// This function searches for the category and then returns its setting
		/// </summary>
		/// <param name="_category">category to be searched for</param>
		/// <returns>the matching pieSetting, or null if the category is not found</returns>
		public pieSetting Search(string _category)
		{
			// Returns the first match when categories repeat.
			foreach (pieSetting psTemp in store)
				if (psTemp.Compare(_category))
					return psTemp;

			return null;
		}

	}

}
