/// <summary>
/// Enumerates possible data types associated with each column data name value pair.
/// </summary>
public enum ColumnDataType
{
	/// <summary>
	/// Values follow declaration order, so append new types at the end.
	/// </summary>
	Text,
	Date,
	Number
}
