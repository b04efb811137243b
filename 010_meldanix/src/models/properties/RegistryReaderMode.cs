/*
 * Chooses whether registry data is read directly, written to a file, or read from a file.
 */
namespace meldanix.models.properties
{
    public enum RegistryReaderMode
    {
        Read, WriteToFile, ReadFromFile
    }
}
