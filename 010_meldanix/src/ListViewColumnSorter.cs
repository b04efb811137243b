using System;
using System.Collections;
using System.Windows.Forms;

/// <summary>
/// This class is an implementation of the 'IComparer' interface.
/// </summary>
public class ListViewColumnSorter : IComparer
{
	/// <summary>
	/// Specifies the column to be sorted
	/// </summary>
	private int ColumnToSort;
	/// <summary>
	/// Specifies the order in which to sort (i.e. 'Ascending').
	/// </summary>
	private SortOrder OrderOfSort;
	/// <summary>
	/// Case insensitive comparer object
	/// </summary>
	private CaseInsensitiveComparer ObjectCompare;
	/// <summary>
	/// Determines the type of data in the column we are sorting.
	/// </summary>
	private ColumnDataType columnType;
	/// <summary>
	/// Class constructor.  Initializes various elements
	/// </summary>
	public ListViewColumnSorter()
	{
		// Initialize the column to '0'
		ColumnToSort = 0;

		// Initialize the sort order to 'none'
		OrderOfSort = SortOrder.None;

		// Initialize the CaseInsensitiveComparer object
		ObjectCompare = new CaseInsensitiveComparer();
		// Text is the default so a sorter that is never configured still compares by subitem text
		// and needs no Tag values.
		columnType=ColumnDataType.Text;
	}
	/// <summary>
	/// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
	/// </summary>
	/// <param name="x">First object to be compared</param>
	/// <param name="y">Second object to be compared</param>
	/// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
	public int Compare(object x, object y)
	{
		// With SortOrder.None the result is computed and then discarded, and every pair compares
		// equal.
		int compareResult;
		ListViewItem listviewX, listviewY;

		// Cast the objects to be compared to ListViewItem objects
		listviewX = (ListViewItem)x;
		listviewY = (ListViewItem)y;

		// Compare the two items
		switch(ColumnType)
		{
			case ColumnDataType.Date:
				// Date and Number read the subitem Tag, not its Text, so every row must store a
				// boxed DateTime or long there; a null Tag or one of another type throws an
				// InvalidCastException during the sort.
				compareResult = ObjectCompare.Compare((DateTime)listviewX.SubItems[ColumnToSort].Tag, (DateTime)listviewY.SubItems[ColumnToSort].Tag);
				break;
			case ColumnDataType.Number:
				// The cast is to long exactly, so a Tag holding a boxed int throws instead of
				// widening.
				compareResult = ObjectCompare.Compare((long)listviewX.SubItems[ColumnToSort].Tag, (long)listviewY.SubItems[ColumnToSort].Tag);
				break;
			case ColumnDataType.Text:
				compareResult = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text, listviewY.SubItems[ColumnToSort].Text);
				break;
			default:
			// Any value outside the three named kinds sorts as text, the same as Text.
			compareResult = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text, listviewY.SubItems[ColumnToSort].Text);
				break;
		}

		// Calculate correct return value based on object comparison
		if (OrderOfSort == SortOrder.Ascending)
		{
			// Ascending sort is selected, return normal result of compare operation
			return compareResult;
		}
		else if (OrderOfSort == SortOrder.Descending)
		{
			// Descending sort is selected, return negative result of compare operation
			return (-compareResult);
		}
		else
		{
			// Return '0' to indicate they are equal
			return 0;
		}
	}
	/// <summary>
	/// Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
	/// </summary>
	public int SortColumn
	{
		set
		{
			// The index is not checked here; one at or beyond a row's subitem count throws when
			// Compare runs.
			ColumnToSort = value;
		}
		get
		{
			return ColumnToSort;
		}
	}
	/// <summary>
	/// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
	/// </summary>
	public SortOrder Order
	{
		set
		{
			OrderOfSort = value;
		}
		get
		{
			return OrderOfSort;
		}
	}
	/// <summary>
	/// Gets or sets the type of data in the column we are sorting.  This will determine how the comparison is done (numeric, date should yield accurate results)
	/// </summary>
	public ColumnDataType ColumnType
	{
		get { return columnType; }
		set { columnType = value; }
	}
}
