/*
 * Core browser surface: visibility, drop permission and two Navigate overloads, where the longer
 * one adds a target frame, POST data and extra headers.
 */
using System;
using System.Windows.Forms;

namespace meldanix.views.custom.controls {
    public interface IWebBrowserCore {
        bool AllowWebBrowserDrop { get; set; }
        bool Visible { get; set; }

        void Navigate(Uri url);
        void Navigate(Uri url, string targetFrameName, byte[] postData, string additionalHeaders);
    }
}
