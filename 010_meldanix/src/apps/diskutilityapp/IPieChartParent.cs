/*
 * Callbacks a pie chart parent provides: a scan helper, which is DriveInfoProvider under an alias,
 * a category check and a list refresh by category.
 */
using DiskUtilityPageHelper = meldanix.apps.diskutilityapp.DriveInfoProvider;

namespace meldanix.apps.diskutilityapp
{
	public interface IPieChartParent
	{
		DiskUtilityPageHelper GetScanHelper();
		bool CheckCategory(string check);
		void UpdateListView(string category);
	}
}
