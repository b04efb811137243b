/*
 * Wraps a native resource object that is created from a resource directory and an optional file
 * name. Through this instance's native handle it offers the same string, setting and default-value
 * lookups as the static Resource API. The public constructors create the native object and take
 * ownership of it, so Dispose or the finalizer deletes it once. Lookups belong before Dispose,
 * because afterwards the stored handle is zero and that zero handle is what the calls would pass.
 */
namespace meldanix {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Instance counterpart of Resource: every lookup passes swigCPtr first, so results are tied to the
/// directory and file this object was built with.
/// </summary>
public class ScopedResource : IDisposable {
  /// <summary>
  /// Native pointer wrapped in HandleRef so the wrapper stays reachable until each native call that
  /// receives it has returned.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// Ownership flag; the public constructors set it to true, while the internal constructor takes
  /// it from the caller.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Used by the public constructors after the native object is created, and available internally
  /// to wrap a pointer without taking ownership.
  /// </summary>
  internal ScopedResource(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// Returns a zero handle for null so a missing wrapper can still be passed to native code.
  /// </summary>
  internal static HandleRef getCPtr(ScopedResource obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Safety net for wrappers that are never disposed; Dispose suppresses it once cleanup has run.
  /// </summary>
  ~ScopedResource() {
    Dispose();
  }

  /// <summary>
  /// The lock, the cleared ownership flag and the zeroed handle together make repeated or
  /// concurrent Dispose calls delete the native object at most once.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      // A zero handle or a non-owning wrapper skips the native delete.
      if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        CSharpcommonPINVOKE.delete_ScopedResource(swigCPtr);
      }
      // Zeroing the handle here means any later lookup passes a zero handle to native code.
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// The native object is created in the constructor chain before this body runs; if creation
  /// recorded an exception, it is thrown here, after the wrapper already holds the returned pointer
  /// with ownership.
  /// </summary>
  public ScopedResource(string resourceDirectory, string resourceFileName) : this(CSharpcommonPINVOKE.new_ScopedResource__SWIG_0(resourceDirectory, resourceFileName), true) {
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Directory-only form; resource file selection is left to the native constructor.
  /// </summary>
  public ScopedResource(string resourceDirectory) : this(CSharpcommonPINVOKE.new_ScopedResource__SWIG_1(resourceDirectory), true) {
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// Fills output for the given base name and key in the given locale and returns the native
  /// success flag.
  /// </summary>
  public bool getString(string baseName, string key, MeldanixStringReference output, MELDANIXLocale locale) {
    bool ret = CSharpcommonPINVOKE.ScopedResource_getString__SWIG_0(swigCPtr, baseName, key, MeldanixStringReference.getNativePtr(output), MELDANIXLocale.getCPtr(locale));
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool getString(string baseName, string key, MeldanixStringReference output) {
    bool ret = CSharpcommonPINVOKE.ScopedResource_getString__SWIG_1(swigCPtr, baseName, key, MeldanixStringReference.getNativePtr(output));
    return ret;
  }

  /// <summary>
  /// Combines the token table and locale; each argument is converted to a native pointer before the
  /// call.
  /// </summary>
  public bool getString(string baseName, string key, MeldanixStringReference output, SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t tokenValues, MELDANIXLocale locale) {
    bool ret = CSharpcommonPINVOKE.ScopedResource_getString__SWIG_2(swigCPtr, baseName, key, MeldanixStringReference.getNativePtr(output), SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t.getCPtr(tokenValues), MELDANIXLocale.getCPtr(locale));
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool getString(string baseName, string key, MeldanixStringReference output, SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t tokenValues) {
    bool ret = CSharpcommonPINVOKE.ScopedResource_getString__SWIG_3(swigCPtr, baseName, key, MeldanixStringReference.getNativePtr(output), SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t.getCPtr(tokenValues));
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Converts the native return value to a managed string using the helper called with true, then
  /// checks for a pending exception.
  /// </summary>
  public string getString(string baseName, string key, MELDANIXLocale locale) {
    string ret = MeldanixStringHelper.newMeldanixStringHelper(CSharpcommonPINVOKE.ScopedResource_getString__SWIG_4(swigCPtr, baseName, key, MELDANIXLocale.getCPtr(locale)), true).ToString();
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Plain form with no token table or locale; the string comes back through the same helper.
  /// </summary>
  public string getString(string baseName, string key) {
    string ret = MeldanixStringHelper.newMeldanixStringHelper(CSharpcommonPINVOKE.ScopedResource_getString__SWIG_5(swigCPtr, baseName, key), true).ToString();
    return ret;
  }

  /// <summary>
  /// Returns the looked-up text as a string instead of filling a MeldanixStringReference.
  /// </summary>
  public string getString(string baseName, string key, SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t tokenValues, MELDANIXLocale locale) {
    string ret = MeldanixStringHelper.newMeldanixStringHelper(CSharpcommonPINVOKE.ScopedResource_getString__SWIG_6(swigCPtr, baseName, key, SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t.getCPtr(tokenValues), MELDANIXLocale.getCPtr(locale)), true).ToString();
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public string getString(string baseName, string key, SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t tokenValues) {
    string ret = MeldanixStringHelper.newMeldanixStringHelper(CSharpcommonPINVOKE.ScopedResource_getString__SWIG_7(swigCPtr, baseName, key, SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t.getCPtr(tokenValues)), true).ToString();
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Setting lookups follow the getString pattern: output is filled and the bool comes from native
  /// code.
  /// </summary>
  public bool getSetting(string baseName, string key, MeldanixStringReference output, MELDANIXLocale locale) {
    bool ret = CSharpcommonPINVOKE.ScopedResource_getSetting__SWIG_0(swigCPtr, baseName, key, MeldanixStringReference.getNativePtr(output), MELDANIXLocale.getCPtr(locale));
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool getSetting(string baseName, string key, MeldanixStringReference output) {
    bool ret = CSharpcommonPINVOKE.ScopedResource_getSetting__SWIG_1(swigCPtr, baseName, key, MeldanixStringReference.getNativePtr(output));
    return ret;
  }

  /// <summary>
  /// szTokenValues is converted through its getCPtr like tokenValues in getString.
  /// </summary>
  public bool getSetting(string baseName, string key, MeldanixStringReference output, SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t szTokenValues, MELDANIXLocale locale) {
    bool ret = CSharpcommonPINVOKE.ScopedResource_getSetting__SWIG_2(swigCPtr, baseName, key, MeldanixStringReference.getNativePtr(output), SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t.getCPtr(szTokenValues), MELDANIXLocale.getCPtr(locale));
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public bool getSetting(string baseName, string key, MeldanixStringReference output, SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t szTokenValues) {
    bool ret = CSharpcommonPINVOKE.ScopedResource_getSetting__SWIG_3(swigCPtr, baseName, key, MeldanixStringReference.getNativePtr(output), SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t.getCPtr(szTokenValues));
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Fills output from this object's native resource and returns the native bool.
  /// </summary>
  public bool getDefaultValue(string baseName, string key, MeldanixStringReference output) {
    bool ret = CSharpcommonPINVOKE.ScopedResource_getDefaultValue(swigCPtr, baseName, key, MeldanixStringReference.getNativePtr(output));
    return ret;
  }

}

}
