/*
 * Declares a factory contract that hands out WinForms WebBrowser controls.
 */
using System.Windows.Forms;

namespace meldanix.helpers.externalinterfaces
{
    public interface DynamicCodeRunnerControlFactoryInterface
    {
        WebBrowser Create();
    }
}
