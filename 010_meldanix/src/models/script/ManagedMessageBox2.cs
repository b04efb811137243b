using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using asapi;
using meldanix.interfaces;
using meldanix.models.properties;
using meldanix.views.windows.messagebox;
using meldanix.controllers;
using PelviMex.View;
using meldanix.views;
using Timer = System.Windows.Forms.Timer;

namespace meldanix.models.script {
	/// <summary>
	/// Shows an engine-requested message box modally on the UI thread. The engine's thread blocks
	/// until the user answers or the test run is cancelled.
	/// </summary>
	public class ManagedMessageBox2 : MessageBox2 {
		private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ManagedMessageBox2));

		private Form messageBoxForm;
		private readonly EventWaitHandle messageBoxVisibleWaitHandle = new AutoResetEvent(false);

		public ManagedMessageBox2(MessageBox2Request req, string testRunGuid, uint uniqueId) : base(req, testRunGuid, uniqueId) {}

		public override bool doDisplay() {
			var req = getRequestData();
			var message = req.getMessage();
			var caption = req.getTitle();
			var type = req.type;
			var option = req.option;
			var look = req.look;
			messageBoxForm = MessageBoxFactory.GetMessageBox(type, option, look, caption, message);
			return messageBoxForm != null && !messageBoxForm.IsDisposed;
		}
		
		public override bool doDisplayThread() {
			// attempt to fix some threading issues (the message box gets disposed at random times - due to forced dll load timeouts by asapi
			var t = new Thread(StartShowingMessageBoxInNewThread);
			t.Start();
			// Blocks until VisibleChanged signals, or until ShowMessageBox returns early, as in
			// service mode or on an exception, and sets the handle itself.
			messageBoxVisibleWaitHandle.WaitOne(); // wait until the message box is visible (good enough!)

			var mbForm = messageBoxForm as MessageBoxForm;
			if (mbForm == null)
				return false;
			if (mbForm.IsDisposed)
				return false;

			// Polls every 100 ms so that cancellation is noticed while the dialog stays open.
			while (!mbForm.MessageBoxClosed && !testCancel()) {
				Thread.Sleep(100);
			}
			var data = new MessageBox2Result();
			if(!mbForm.MessageBoxClosed) {
				// The form belongs to the UI thread, so it has to be closed through Invoke. A
				// cancelled run reports CANCEL and no input.
				messageBoxForm.Invoke(new AsyncInvokeDelegate(ThreadSafeCloseMessageBox), new object[1]);
				data.returnValue = MessageBox2_Returns.CANCEL;
			} else {
				// Return the proper value
				data.returnValue = MessageBoxFactory.UIReturntoMessageBox2(((IMessageBox)messageBoxForm).ReturnValue);
				data.setInput(((IMessageBox)messageBoxForm).InputValue);
			}
			setResultData(data);
			return true;
		}

		public void ShowMessageBox(params object[] args) {
			try {
				if(PelviMex.Core.Instance.Configuration.HasCommandLineOption("service")) {
					LOG.Debug("Suppressing message box because the UI is running in service mode");
					messageBoxForm.Dispose();
					messageBoxVisibleWaitHandle.Set();
					return;
				}
				// This is subscribed before ShowDialog, so the first time the form becomes visible
				// it releases the waiting thread.
				messageBoxForm.VisibleChanged += messageBoxForm_VisibleChanged;
				if(MainController.Instance.ViewController.IsMainWindowMinimized()) {
					// Need this to get the request of the message box up to the front so that it's clear to user a message box needs to be answered
					MainController.Instance.ViewController.BringMainWindowToFront();
				}
				// Centres the dialog on the main window. The form's own half size is subtracted
				// after its top-left corner is moved to the window's centre.
				messageBoxForm.StartPosition = FormStartPosition.Manual;
				messageBoxForm.Location = MainController.Instance.ViewController.MainWindowLocation();
				messageBoxForm.Top += MainController.Instance.ViewController.MainWindowSize().Height/2;
				messageBoxForm.Left += MainController.Instance.ViewController.MainWindowSize().Width/2;
				messageBoxForm.Top -= messageBoxForm.Height/2;
				messageBoxForm.Left -= messageBoxForm.Width/2;
				var funcTimer = new Timer { Interval = 1000 }; // Tries to keep the demanded MB on top every second
				funcTimer.Tick += (a,c)=>messageBoxForm.TopMost = true;
				funcTimer.Start();
				// ShowDialog blocks until the form closes, so the timer is stopped only after the
				// user or a cancellation has closed the box.
				messageBoxForm.ShowDialog(); // this must stay modal!
				funcTimer.Stop();
				funcTimer.Dispose();
			}
			catch (Exception e) {
				LOG.Error("Exception in ShowMessageBox: " + e);
				messageBoxForm.Dispose();
				messageBoxVisibleWaitHandle.Set();
			}
		}

		private void messageBoxForm_VisibleChanged(object sender, EventArgs e) {
			if (messageBoxForm.Visible) {
				messageBoxVisibleWaitHandle.Set();
			}
		}

		public void ThreadSafeCloseMessageBox(params object[] args) {
			messageBoxForm.Close();
		}

		/// <summary>
		/// Queues ShowMessageBox on the main controller's thread and returns at once.
		/// </summary>
		public void StartShowingMessageBoxInNewThread(object p) {
			MainController.Instance.BeginInvoke(new AsyncInvokeDelegate(ShowMessageBox), new object[1]);
		}

		public override void Dispose() {
			// _destruct and _predestruct should be called and implemented, but Dispose is really needed to
			// resolve the ***ASAPI BUG*** where the resulting message box Form isn't disposed
			_predestruct();
			// The wait handle is closed after _predestruct and before the base disposal.
			messageBoxVisibleWaitHandle.Close();
			base.Dispose();
		}
	}

	public class ManagedMessageBox2Observer : MessageBox2Observer {

		private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(ManagedMessageBox2Observer));

		// flag to keep a reference to each created message box for the life of this instance
		private readonly bool keepMessageBox2References;

		// keeps a track of managed message boxes to trigger a "dispose" on them
		private List<ManagedMessageBox2> managedMessageBoxes;

		public ManagedMessageBox2Observer() {
			registerObserver();

			try {
				this.keepMessageBox2References = AppSetting.SAVE_REFERENCES_TO_MESSAGEBOX_OBJECTS.BoolValue;
			}
			catch (Exception ex) {
				LOG.Info("Swallowed exception: " + ex);
			}
		}

		public override bool createMessageBox2(MessageBox2Request request, string testRunGuid, uint uniqueId) {
			var mb2 = new ManagedMessageBox2(request, testRunGuid, uniqueId);

			// References are kept only when the setting is on. If reading the setting throws, the
			// flag stays false.
			if(!keepMessageBox2References)
				return addToTestRun(mb2, testRunGuid);

			// The list is created only when the first reference needs to be stored, so it stays
			// null when nothing is kept.
			if(managedMessageBoxes == null)
				managedMessageBoxes = new List<ManagedMessageBox2>();

			LOG.Debug("Saving a reference of a message box 2 object");
			managedMessageBoxes.Add(mb2);

			return addToTestRun(mb2, testRunGuid);
		}

		public void UnregisterObserver() {
			unregisterObserver();
		}
	}

}
