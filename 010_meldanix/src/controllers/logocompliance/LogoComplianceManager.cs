/*
 * Reports whether a Windows message is WM_QUERYENDSESSION with the ENDSESSION_CLOSEAPP bit set in
 * LParam, meaning the system asks the application to close.
 */
using System.Windows.Forms;

namespace meldanix.controllers.logocompliance
{
    public static class LogoComplianceManager
    {
        const long WM_QUERYENDSESSION = 0x0011;
        const long ENDSESSION_CLOSEAPP = 0x00000001;


        public static bool IsShutdown(Message msg)
        {
            if (msg.Msg == WM_QUERYENDSESSION)
            {
                return (msg.LParam.ToInt64() & ENDSESSION_CLOSEAPP) == ENDSESSION_CLOSEAPP;
            }
            else
            {
                return false;
            }
        }
    }

}
