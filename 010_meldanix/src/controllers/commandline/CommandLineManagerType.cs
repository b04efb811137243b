/*
 * Three command-line manager kinds with explicit values 0 to 2.
 */
namespace meldanix.controllers.commandline
{
    public enum CommandLineManagerType
    {
        MyTorritix = 0,
        Toolbox = 1,
        AppUpdater = 2
    }
}
