/*
 * Exposes a native resource lookup API to .NET. The static getString, getSetting and
 * getDefaultValue overloads pass a base name and key, plus optional token values and locale, to
 * CSharpcommonPINVOKE. They return the result either by filling a caller-supplied
 * MeldanixStringReference and returning a bool, or by returning a managed string. An instance of
 * the class only holds a native pointer and an ownership flag, which Dispose and the finalizer use
 * to release that pointer at most once. Most calls check for an exception recorded during the
 * native call and rethrow it on the managed side.
 */
namespace meldanix {

using System;
using System.Runtime.InteropServices;

/// <summary>
/// Every public lookup here is static and never touches an instance's pointer; an instance exists
/// only to carry and release a native Resource pointer handed in by internal code.
/// </summary>
public class Resource : IDisposable {
  /// <summary>
  /// Holds the native pointer; passing this as the wrapper in HandleRef keeps the object from being
  /// collected while a platform invoke call that uses the handle is still running.
  /// </summary>
  private HandleRef swigCPtr;
  /// <summary>
  /// True only while this wrapper is responsible for deleting the native object; Dispose clears it
  /// before deleting so a second call skips the delete.
  /// </summary>
  protected bool swigCMemOwn;

  /// <summary>
  /// Internal so only code in this assembly can adopt a raw pointer; cMemoryOwn decides whether
  /// Dispose will delete it (false means another owner frees it).
  /// </summary>
  internal Resource(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  /// <summary>
  /// A null wrapper maps to a zero handle rather than throwing, so callers can pass a missing
  /// Resource straight into a native call.
  /// </summary>
  internal static HandleRef getCPtr(Resource obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  /// <summary>
  /// Runs only if Dispose was never called, because Dispose suppresses finalization.
  /// </summary>
  ~Resource() {
    Dispose();
  }

  /// <summary>
  /// Locking on the instance serializes Dispose between threads, so the ownership check and the
  /// delete cannot run twice for the same pointer.
  /// </summary>
  public virtual void Dispose() {
    lock(this) {
      // Deletes only when there is a pointer and this wrapper owns it; a non-owning wrapper just
      // forgets the pointer.
      if(swigCPtr.Handle != IntPtr.Zero && swigCMemOwn) {
        swigCMemOwn = false;
        CSharpcommonPINVOKE.delete_Resource(swigCPtr);
      }
      // Resetting to a zero handle on every path makes later Dispose calls no-ops, even for
      // non-owning wrappers.
      swigCPtr = new HandleRef(null, IntPtr.Zero);
      GC.SuppressFinalize(this);
    }
  }

  /// <summary>
  /// Writes the looked-up text into output through its native pointer; the bool result comes
  /// straight from the native call, and output is the only place the text appears.
  /// </summary>
  public static bool getString(string baseName, string key, MeldanixStringReference output, MELDANIXLocale locale) {
    bool ret = CSharpcommonPINVOKE.Resource_getString__SWIG_0(baseName, key, MeldanixStringReference.getNativePtr(output), MELDANIXLocale.getCPtr(locale));
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The shortest form: no token table and no locale argument.
  /// </summary>
  public static bool getString(string baseName, string key, MeldanixStringReference output) {
    bool ret = CSharpcommonPINVOKE.Resource_getString__SWIG_1(baseName, key, MeldanixStringReference.getNativePtr(output));
    return ret;
  }

  /// <summary>
  /// tokenValues is passed as a native hash table pointer alongside the locale; both are converted
  /// with their own getCPtr before the call.
  /// </summary>
  public static bool getString(string baseName, string key, MeldanixStringReference output, SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t tokenValues, MELDANIXLocale locale) {
    bool ret = CSharpcommonPINVOKE.Resource_getString__SWIG_2(baseName, key, MeldanixStringReference.getNativePtr(output), SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t.getCPtr(tokenValues), MELDANIXLocale.getCPtr(locale));
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static bool getString(string baseName, string key, MeldanixStringReference output, SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t tokenValues) {
    bool ret = CSharpcommonPINVOKE.Resource_getString__SWIG_3(baseName, key, MeldanixStringReference.getNativePtr(output), SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t.getCPtr(tokenValues));
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// The native return value is wrapped with true as the second argument and turned into a managed
  /// string with ToString before any pending exception is checked.
  /// </summary>
  public static string getString(string baseName, string key, MELDANIXLocale locale) {
    string ret = MeldanixStringHelper.newMeldanixStringHelper(CSharpcommonPINVOKE.Resource_getString__SWIG_4(baseName, key, MELDANIXLocale.getCPtr(locale)), true).ToString();
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Same conversion as the locale form, with only base name and key passed.
  /// </summary>
  public static string getString(string baseName, string key) {
    string ret = MeldanixStringHelper.newMeldanixStringHelper(CSharpcommonPINVOKE.Resource_getString__SWIG_5(baseName, key), true).ToString();
    return ret;
  }

  public static string getString(string baseName, string key, SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t tokenValues, MELDANIXLocale locale) {
    string ret = MeldanixStringHelper.newMeldanixStringHelper(CSharpcommonPINVOKE.Resource_getString__SWIG_6(baseName, key, SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t.getCPtr(tokenValues), MELDANIXLocale.getCPtr(locale)), true).ToString();
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static string getString(string baseName, string key, SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t tokenValues) {
    string ret = MeldanixStringHelper.newMeldanixStringHelper(CSharpcommonPINVOKE.Resource_getString__SWIG_7(baseName, key, SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t.getCPtr(tokenValues)), true).ToString();
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Mirrors the bool getString overloads, including the out-parameter pattern, but calls the
  /// native getSetting entry points.
  /// </summary>
  public static bool getSetting(string baseName, string key, MeldanixStringReference output, MELDANIXLocale locale) {
    bool ret = CSharpcommonPINVOKE.Resource_getSetting__SWIG_0(baseName, key, MeldanixStringReference.getNativePtr(output), MELDANIXLocale.getCPtr(locale));
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static bool getSetting(string baseName, string key, MeldanixStringReference output) {
    bool ret = CSharpcommonPINVOKE.Resource_getSetting__SWIG_1(baseName, key, MeldanixStringReference.getNativePtr(output));
    return ret;
  }

  /// <summary>
  /// The token table parameter is named szTokenValues here but is the same hash table type as
  /// tokenValues in getString.
  /// </summary>
  public static bool getSetting(string baseName, string key, MeldanixStringReference output, SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t szTokenValues, MELDANIXLocale locale) {
    bool ret = CSharpcommonPINVOKE.Resource_getSetting__SWIG_2(baseName, key, MeldanixStringReference.getNativePtr(output), SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t.getCPtr(szTokenValues), MELDANIXLocale.getCPtr(locale));
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  public static bool getSetting(string baseName, string key, MeldanixStringReference output, SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t szTokenValues) {
    bool ret = CSharpcommonPINVOKE.Resource_getSetting__SWIG_3(baseName, key, MeldanixStringReference.getNativePtr(output), SWIGTYPE_p_HashTableTpcd__String_meldanix__String_t.getCPtr(szTokenValues));
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
    return ret;
  }

  /// <summary>
  /// Fills output and returns the native bool; takes no locale or token arguments.
  /// </summary>
  public static bool getDefaultValue(string baseName, string key, MeldanixStringReference output) {
    bool ret = CSharpcommonPINVOKE.Resource_getDefaultValue(baseName, key, MeldanixStringReference.getNativePtr(output));
    return ret;
  }

  /// <summary>
  /// Changes the directory through a native call with no return value, so the pending-exception
  /// check is the only failure signal.
  /// </summary>
  public static void changeDefaultDatabaseDirectory(string path) {
    CSharpcommonPINVOKE.Resource_changeDefaultDatabaseDirectory(path);
    if (CSharpcommonPINVOKE.SWIGPendingException.Pending) throw CSharpcommonPINVOKE.SWIGPendingException.Retrieve();
  }

  /// <summary>
  /// The returned LanguageList is built with true, following the same constructor pattern as owning
  /// wrappers in this file.
  /// </summary>
  public static LanguageList getDatabaseSupportedLanguages() {
    LanguageList ret = new LanguageList(CSharpcommonPINVOKE.Resource_getDatabaseSupportedLanguages(), true);
    return ret;
  }

  /// <summary>
  /// The native string is converted with the same helper as the string-returning getString
  /// overloads.
  /// </summary>
  public static string getDefaultDatabaseDirectory() {
    string ret = MeldanixStringHelper.newMeldanixStringHelper(CSharpcommonPINVOKE.Resource_getDefaultDatabaseDirectory(), true).ToString();
    return ret;
  }

}

}
