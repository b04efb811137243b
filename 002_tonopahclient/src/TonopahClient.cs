/*
 * Wraps a native tonopahclient object behind a pointer handle and forwards each public method to a
 * matching entry point in tonopahclientcsharpPINVOKE. After the native call returns, most methods
 * check tonopahclientcsharpPINVOKE.SWIGPendingException and rethrow anything it holds, so native
 * failures surface as managed exceptions. Native strings come back through
 * meldanix.MeldanixStringHelper and native lists as PayloadList wrappers, both created with
 * ownership set to true. The wrapper frees its native object through Dispose, either when called
 * directly or from the finalizer.
 */
namespace tonopahclient {

using System;
using System.Runtime.InteropServices;

public class TonopahClient : IDisposable {
  /// <summary>
  /// Native pointer for this object. HandleRef keeps this wrapper reachable until each P/Invoke
  /// call that receives it has finished.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// When true, Dispose deletes the native object. The public constructor sets it to true, while
  /// the internal constructor takes it from the caller.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Wraps an existing native pointer. cMemoryOwn decides whether this wrapper is responsible for
  /// deleting it.
  /// </summary>
  internal TonopahClient(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle, so the native side receives a null pointer instead of a
  /// NullReferenceException being thrown here.
  /// </summary>
  internal static HandleRef getCPtr(TonopahClient obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Lets an owning wrapper that was never disposed still release its native object.
  /// </summary>
  ~TonopahClient() {
    Dispose();
  }

  /// <summary>
  /// Ownership is cleared before delete_TonopahClient, so a second Dispose call, or the finalizer
  /// after a first call, skips the delete. The handle is reset to zero even when this wrapper does
  /// not own the native object.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        tonopahclientcsharpPINVOKE.delete_TonopahClient(swigCPtr);
      }
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      // Dispose has already released everything, so the finalizer would have no work left to do.
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Creates the native client for the given profile directory and takes ownership of it. A native
  /// failure is rethrown only after the wrapper has been built around the returned pointer.
  /// </summary>
  public TonopahClient(string writableProfileDirectory) : this(tonopahclientcsharpPINVOKE.new_TonopahClient(writableProfileDirectory), true) {
    if (tonopahclientcsharpPINVOKE.SWIGPendingException.Pending) throw tonopahclientcsharpPINVOKE.SWIGPendingException.Retrieve();
  }

  public bool downloadFile(IDownloadObserver observer, string url, string filePath) {
    // The native call receives both this object's handle and the observer's handle. The returned
    // flag is passed through unchanged.
    bool ret = tonopahclientcsharpPINVOKE.TonopahClient_downloadFile(swigCPtr, IDownloadObserver.getCPtr(observer), url, filePath);
    if (tonopahclientcsharpPINVOKE.SWIGPendingException.Pending) throw tonopahclientcsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool addPayload(Payload arg0) {
    // The Payload goes to native code by its handle. The bool result comes straight from the
    // native call.
    bool ret = tonopahclientcsharpPINVOKE.TonopahClient_addPayload(swigCPtr, Payload.getCPtr(arg0));
    if (tonopahclientcsharpPINVOKE.SWIGPendingException.Pending) throw tonopahclientcsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool updatePayload(Payload arg0) {
    bool ret = tonopahclientcsharpPINVOKE.TonopahClient_updatePayload(swigCPtr, Payload.getCPtr(arg0));
    if (tonopahclientcsharpPINVOKE.SWIGPendingException.Pending) throw tonopahclientcsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool removePayload(Payload arg0) {
    bool ret = tonopahclientcsharpPINVOKE.TonopahClient_removePayload(swigCPtr, Payload.getCPtr(arg0));
    if (tonopahclientcsharpPINVOKE.SWIGPendingException.Pending) throw tonopahclientcsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool check(string path) {
    // Passes the path string to native code and returns its bool answer unchanged.
    bool ret = tonopahclientcsharpPINVOKE.TonopahClient_check(swigCPtr, path);
    if (tonopahclientcsharpPINVOKE.SWIGPendingException.Pending) throw tonopahclientcsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public PayloadList getAllPayloads() {
    // The true argument makes the returned PayloadList responsible for deleting the native list.
    PayloadList ret = new PayloadList(tonopahclientcsharpPINVOKE.TonopahClient_getAllPayloads(swigCPtr), true);
    return ret;
  }

  public PayloadList getPayloadsByStatus(PayloadStatus statusFilter) {
    // The status filter is sent as the native handle of the PayloadStatus object.
    PayloadList ret = new PayloadList(tonopahclientcsharpPINVOKE.TonopahClient_getPayloadsByStatus(swigCPtr, PayloadStatus.getCPtr(statusFilter)), true);
    if (tonopahclientcsharpPINVOKE.SWIGPendingException.Pending) throw tonopahclientcsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public PayloadList getPayloadByGuid(string guid) {
    PayloadList ret = new PayloadList(tonopahclientcsharpPINVOKE.TonopahClient_getPayloadByGuid(swigCPtr, guid), true);
    if (tonopahclientcsharpPINVOKE.SWIGPendingException.Pending) throw tonopahclientcsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string getSystemXml(string filterFileName, uint fromTime, uint toTime) {
    // The three getSystemXml overloads differ only in how many arguments they send, each calling
    // its own native entry point. The native string is wrapped with ownership and turned into a
    // managed string via ToString before the pending-exception check.
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(tonopahclientcsharpPINVOKE.TonopahClient_getSystemXml__SWIG_0(swigCPtr, filterFileName, fromTime, toTime), true).ToString();
    if (tonopahclientcsharpPINVOKE.SWIGPendingException.Pending) throw tonopahclientcsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string getSystemXml(string filterFileName, uint fromTime) {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(tonopahclientcsharpPINVOKE.TonopahClient_getSystemXml__SWIG_1(swigCPtr, filterFileName, fromTime), true).ToString();
    if (tonopahclientcsharpPINVOKE.SWIGPendingException.Pending) throw tonopahclientcsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string getSystemXml(string filterFileName) {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(tonopahclientcsharpPINVOKE.TonopahClient_getSystemXml__SWIG_2(swigCPtr, filterFileName), true).ToString();
    if (tonopahclientcsharpPINVOKE.SWIGPendingException.Pending) throw tonopahclientcsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string getRMATipXml(string testGuid, asapi.TestResult result, string deviceGuid, string filterDir) {
    // The three getRMATipXml overloads accept the test and the device either as GUID strings or as
    // asapi objects, and each routes to its own native entry point.
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(tonopahclientcsharpPINVOKE.TonopahClient_getRMATipXml__SWIG_0(swigCPtr, testGuid, asapi.TestResult.getCPtr(result), deviceGuid, filterDir), true).ToString();
    if (tonopahclientcsharpPINVOKE.SWIGPendingException.Pending) throw tonopahclientcsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string getRMATipXml(asapi.Test test, asapi.TestResult result, asapi.Device device, string filterDir) {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(tonopahclientcsharpPINVOKE.TonopahClient_getRMATipXml__SWIG_1(swigCPtr, asapi.Test.getCPtr(test), asapi.TestResult.getCPtr(result), asapi.Device.getCPtr(device), filterDir), true).ToString();
    if (tonopahclientcsharpPINVOKE.SWIGPendingException.Pending) throw tonopahclientcsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string getRMATipXml(string testGuid, asapi.TestResult result, asapi.Device device, string filterDir) {
    string ret = meldanix.MeldanixStringHelper.newMeldanixStringHelper(tonopahclientcsharpPINVOKE.TonopahClient_getRMATipXml__SWIG_2(swigCPtr, testGuid, asapi.TestResult.getCPtr(result), asapi.Device.getCPtr(device), filterDir), true).ToString();
    if (tonopahclientcsharpPINVOKE.SWIGPendingException.Pending) throw tonopahclientcsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool getSetting(string key, meldanix.MeldanixStringReference value) {
    // value is sent as a raw pointer from getNativePtr rather than a HandleRef. The bool comes
    // straight from the native call.
    bool ret = tonopahclientcsharpPINVOKE.TonopahClient_getSetting(swigCPtr, key, meldanix.MeldanixStringReference.getNativePtr(value));
    if (tonopahclientcsharpPINVOKE.SWIGPendingException.Pending) throw tonopahclientcsharpPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

}

}
