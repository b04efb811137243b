/*
 * Two enums: a three-step initialization status and four named path kinds.
 */
using appupdatercommon.utilities;

namespace meldanix.controllers
{
    public enum TonopahStatus
    {
        Initializing,
        Initialized,
        Failure
    }

    public enum TonopahPaths
    {
        DB,
        Manifest,
        Payloads,
        Upload
    }
}
