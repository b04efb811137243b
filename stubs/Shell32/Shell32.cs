// Replaces the Interop.Shell32 COM interop assembly (the type library of Windows' Shell.Application):
// only the members the program calls (a shortcut's target for the Start menu search, the recycle
// bin's items for the disk utility), declared as the dispatch interfaces Windows implements.
using System.Collections;
using System.Runtime.InteropServices;

namespace Shell32
{
    [ComImport]
    [Guid("D8F015C0-C278-11CE-A49E-444553540000")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [CoClass(typeof(Shell))]
    public interface ShellClass
    {
        Folder NameSpace(object vDir);
    }

    [ComImport]
    [Guid("13709620-C279-11CE-A49E-444553540000")]
    public class Shell
    {
    }

    [ComImport]
    [Guid("BBCBDE60-C3FF-11CE-8350-444553540000")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Folder
    {
        FolderItem ParseName(string bName);

        FolderItems Items();
    }

    [ComImport]
    [Guid("744129E0-CBE5-11CE-8350-444553540000")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface FolderItems : IEnumerable
    {
        [DispId(-4)]
        new IEnumerator GetEnumerator();
    }

    [ComImport]
    [Guid("EDC817AA-92B8-11D1-B075-00C04FC33AA5")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface FolderItem2
    {
        string Name { get; }

        string Path { get; }
    }

    /// <summary>
    /// Shell special folders (ShellSpecialFolderConstants); the numbers are Windows' own.
    /// </summary>
    public enum ShellSpecialFolderConstants
    {
        ssfBITBUCKET = 10
    }

    [ComImport]
    [Guid("FAC32C80-CBE4-11CE-8350-444553540000")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface FolderItem
    {
        object GetLink { get; }
    }

    [ComImport]
    [Guid("88A05C00-F000-11CE-8350-444553540000")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IShellLinkDual
    {
        string Path { get; }
    }

    [ComImport]
    [Guid("317EE249-F12E-11D2-B1E4-00C04F8EEB3E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IShellLinkDual2
    {
        string Path { get; }
    }
}
