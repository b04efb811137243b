/*
 * Contract for the main window controller that the rest of the program drives. It exposes the
 * page, navigation, action and message-filter managers, shows message boxes, sets and clears
 * pages, controls the main window, launches startup scripts and fix sessions, and reports
 * form-factor and visibility changes. As an IWin32Window, an implementation can also serve as the
 * owner handle for dialogs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using PelviMex.Actions;
using meldanix.interfaces;
using meldanix.controllers.actions;
using meldanix.models.engine;
using PelviMex.View;
using PelviMex.AddOn;
using asapi;

namespace meldanix.interfaces
{
    /// <summary>
    /// Default is the first member, with value 0, so an unset CursorTypes reads as Default.
    /// </summary>
    public enum CursorTypes
    {
        Default,
        WaitCursor
    };

    public interface IViewController : IWin32Window
    {
        IPageManager PageManager { get; }

        ISettingChangeMessageFilter MessageFilter { get; }

        IActionFactory ActionFactory { get; }

        INavigationManager NavigationManager { get; }

        bool HighContrast { get; }

        Color ControlTextColor { get; }

        Color ControlColor { get; }

        /// <summary>
        /// The bool passed to subscribers carries the new visibility.
        /// </summary>
        event Action<bool> OnWindowVisiblilityChanged;

        /// <summary>
        /// The default argument values of the overload below are compiled into each calling site,
        /// so changing them only affects callers that are rebuilt.
        /// </summary>
        PelviMex.View.MELDANIXMessageBoxReturn ShowMessageBox(string message);
        /// <summary>
        /// By default this shows an OK button with the plain look as a confirmation message box.
        /// </summary>
        PelviMex.View.MELDANIXMessageBoxReturn ShowMessageBox(string message, string title,
            PelviMex.View.MELDANIXMessageBoxOption option = MELDANIXMessageBoxOption.OK,
            PelviMex.View.MELDANIXMessageBoxLook look = MELDANIXMessageBoxLook.PLAIN,
            PelviMex.View.MELDANIXMessageBoxType type = MELDANIXMessageBoxType.CONFIRM);

        void CreateUI();

        void ResetViews();

        /// <summary>
        /// Callers off the UI thread check InvokeRequired and, when it returns true, route work
        /// through Invoke, which takes a delegate plus arguments in the same shape as
        /// Control.Invoke.
        /// </summary>
        bool InvokeRequired();

        object Invoke(Delegate method, params object[] args);

        void SetCursor(CursorTypes type);

        void RestoreFocusToMainWindow();

        void SetFocusOnMainWindow();

        void MinimizeMainWindow();

        bool IsMainWindowMinimized();

        System.Drawing.Point MainWindowLocation();

        System.Drawing.Size MainWindowSize();

        void AddOnMainWindowLoad(EventHandler handler);

        void StartUILoop();

        void SetPage(object newPage);

        void ClearPage();

        void SetHeaderOverlayImage(object image);

        void SetHeaderContent(object content, bool hideButtons);

        void KeyboardIterateLinkPanelTabs(int i);

        void OnPreEnumeration();

        void OnEnumerationDone();

        void LaunchStartupScript(Script script, IEnumerable<ISoftwareDiag> softwarediags);

        void LaunchStartupScript(Dictionary<string, object> arguments);

        void LaunchStartupFixSession(IEnumerable<ISoftwareDiagResult> results, IEnumerable<string> issueNames);

        void HideMainWindow();

        void ShowSettingsPage();

        void StartAsyncDelegateTimer();

        void QueueAsynchronousProcess(ExecuteOperationDelegate task);

        void BringMainWindowToFront();

        /// <summary>
        /// Obsolete is set with error true, so any call fails to compile;
        /// NavigationManager.SetCurrentLinkPanelButton takes its place.
        /// </summary>
        [Obsolete("Use NavigationManager instead", true)]
        void SetCurrentLinkPanelButton(string buttonName);

        void OnStartPageShown();

        void SetLayoutRequirement(ILayoutRequirement layoutRequirement);

        // Used to check for corrupted resources used by the view layer, which also can force an update.
        void FrameworkCorruptionChecks();

        void SetEnabledStateOfSublinkPanel(bool state);

        FormFactor CurrentFormFactor { get; }

        event EventHandler<FormFactorChangedEventArgs> FormFactorChanged;

        IToastWindow GetTypedToastWindow();

        void RelaunchAfterSilentEnumeration();

        void ExecuteActionWithViewTransform(IPageAction action);

        void SetEnabledStateOfHeaderBar(bool state);
    }
}
