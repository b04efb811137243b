/*
 * Holds the byte total, file count and directory count for one scanned folder.
 */
namespace meldanix.apps.diskutilityapp
{
    public class DirectoryDetail
    {
        public long Size;
        public int FileCount;
        public int DirectoryCount;
    }
}
