// Stand-in for the native engine's observer (SWIG director) classes and its message boxes (not
// this program's code): the program overrides the callbacks; the stand-in engine calls them.
using System;
using System.Collections.Generic;
using meldanix;

namespace asapi
{
    public class EnumerationObserver
    {
        public virtual void handleAlert(Alert alert) {}
        public virtual void handleAlertRemoved(Alert alert) {}
        public virtual void handleAlertAboutToBeRemoved(Alert alert) {}
        public virtual void handleNewDevice(Device device) {}
        public virtual void handleDeviceRemoved(Device device) {}
        public virtual void handleDeviceAboutToBeRemoved(Device device) {}
        public virtual void handleNewProperty(Device device, DeviceProperty property) {}
        public virtual void handlePropertyChanged(Device device, DeviceProperty property) {}
        public virtual void handlePropertyAboutToBeChanged(Device device, DeviceProperty oldProperty, DeviceProperty newProperty) {}
        public virtual void handlePropertyAboutToBeRemoved(Device device, DeviceProperty property) {}
        public virtual void handleDeviceEnumerationCompleted(string name, uint count, double seconds) {}
        public virtual void handleDeviceEnumerationFailed(string name, string error, double seconds) {}
        public virtual void handleTestEnumerationCompleted(string name, uint count, double seconds) {}
        public virtual void handleTestEnumerationFailed(string name, string error, double seconds) {}
        public virtual void handleEnumerationComplete(bool success) {}
    }

    public class ScriptObserver
    {
        public virtual void handleScriptStart(Script script) {}
        public virtual void handlePassStart(Script script) {}
        public virtual void handlePassFinished(Script script) {}
        public virtual void handleScriptAborting(Script script) {}
        public virtual void handleScriptAborted(Script script) {}
        public virtual void handleScriptMaxTimeExceeded(Script script) {}
        public virtual void handleScriptFinished(Script script) {}
        public virtual void handleScriptEvent(Script script) {}
        public virtual void handleTestProgressMessage(Script script) {}
        public virtual void handleEngineShutDown(Script script) {}
        public virtual void handleScriptFinalSummary(Script script) {}
        public virtual void handleMissingItemForTestRun(Script script, string itemDescription) {}
        public virtual void handleScriptCompleted(Script script) {}
    }

    public class TestRunObserver : IDisposable
    {
        public virtual void Dispose() {}
        public virtual void handleTestStart(TestRunInfo testRun) {}
        public virtual void handleTestAborting(TestRunInfo testRun) {}
        public virtual void handleTestAborted(TestRunInfo testRun) {}
        public virtual void handleTestFinished(TestRunInfo testRun) {}
        public virtual void handleTestNotStarted(TestRunInfo testRun) {}
        public virtual void handleTestEvent(TestRunInfo testRun) {}
        public virtual void handleTestPercentComplete(TestRunInfo testRun) {}
        public virtual void handleTestProgressMessage(TestRunInfo testRun) {}
    }

    public class DeviceObserver
    {
        public virtual void handleNewProperty(Device device, DeviceProperty property) {}
        public virtual void handlePropertyChanged(Device device, DeviceProperty newProperty) {}
    }

    public class AuthenticationObserver
    {
        public virtual bool getUUID(MeldanixStringReference uuid) { return false; }
        public virtual bool handleAuthenticationFailed() { return false; }
        public virtual void handleAuthenticationProcessComplete() {}
    }

    public enum MessageBox2_Types
    {
        EMB_TYPE_OK,
        EMB_TYPE_YESNO
    }

    public enum MessageBox2_Options
    {
        EMB_OPTION_OK,
        EMB_OPTION_CANCEL_OK,
        EMB_OPTION_RETRY,
        EMB_OPTION_YESNO,
        EMB_OPTION_YESNOCANCEL,
        EMB_OPTION_CANCELRETRYNO
    }

    public enum MessageBox2_Looks
    {
        EMB_LOOK_DEFAULT,
        EMB_LOOK_ERROR,
        EMB_LOOK_INFORMATION,
        EMB_LOOK_INFORMATION2,
        EMB_LOOK_WARNING
    }

    public enum MessageBox2_Returns
    {
        EMB_RET_UNINITIALIZED,
        EMB_RET_OK,
        EMB_RET_CANCEL,
        EMB_RET_YES,
        EMB_RET_NO,
        EMB_RET_RETRY,
        EMB_RET_VALID,
        EMB_RET_INVALID,
        CANCEL = EMB_RET_CANCEL
    }

    public class MessageBox2Request
    {
        private readonly string message, title;
        public MessageBox2_Types type;
        public MessageBox2_Options option;
        public MessageBox2_Looks look;

        public MessageBox2Request(string title, string message, MessageBox2_Types type, MessageBox2_Options option, MessageBox2_Looks look)
        {
            this.title = title;
            this.message = message;
            this.type = type;
            this.option = option;
            this.look = look;
        }

        public string getMessage() { return message; }
        public string getTitle() { return title; }
    }

    public class MessageBox2Result
    {
        public MessageBox2_Returns returnValue = MessageBox2_Returns.EMB_RET_UNINITIALIZED;
        internal string Input = string.Empty;

        public void setInput(string input)
        {
            Input = input ?? string.Empty;
        }
    }

    /// <summary>A message a running test shows to the user.</summary>
    public class MessageBox : IDisposable
    {
        public virtual void Dispose() {}
    }

    public class MessageBox2 : MessageBox
    {
        private readonly MessageBox2Request request;
        private MessageBox2Result result;
        internal readonly string TestRunGuid;
        internal readonly uint UniqueId;
        internal volatile bool Cancelled;

        public MessageBox2(MessageBox2Request req, string testRunGuid, uint uniqueId)
        {
            request = req;
            TestRunGuid = testRunGuid;
            UniqueId = uniqueId;
        }

        public virtual bool doDisplay() { return false; }
        public virtual bool doDisplayThread() { return false; }
        public MessageBox2Request getRequestData() { return request; }
        public void setResultData(MessageBox2Result data) { result = data; }
        internal MessageBox2Result Result { get { return result; } }
        public bool testCancel() { return Cancelled; }
        public void _predestruct() { Cancelled = true; }
    }

    public class MessageBox2Observer
    {
        private static readonly List<MessageBox2Observer> Registered = new List<MessageBox2Observer>();

        public virtual bool createMessageBox2(MessageBox2Request request, string testRunGuid, uint uniqueId) { return false; }

        public void registerObserver()
        {
            lock (Registered)
            {
                Registered.Add(this);
            }
        }

        public void unregisterObserver()
        {
            lock (Registered)
            {
                Registered.Remove(this);
            }
        }

        /// <summary>Hands the message box the program built to the test run that asked for it.</summary>
        public bool addToTestRun(MessageBox2 box, string testRunGuid)
        {
            TestRunInfo run = TestRunInfo.ByGuid(testRunGuid);
            if (run == null)
            {
                return false;
            }
            run.Show(box);
            return true;
        }

        /// <summary>Asks the registered observer for a message box and shows it; null without an observer.</summary>
        internal static MessageBox2Result Ask(MessageBox2Request request, TestRunInfo run)
        {
            MessageBox2Observer o;
            lock (Registered)
            {
                o = Registered.Count > 0 ? Registered[Registered.Count - 1] : null;
            }
            return o != null && o.createMessageBox2(request, run.Guid, run.UniqueId) ? run.LastResult : null;
        }
    }
}
