/*
 * Keeps one lazily created controller that prepares local storage folders, wraps a client and a
 * cryptographic validation utility, and answers UUID-to-URL and XML signature requests.
 * Construction creates the folders and may start a background thread. That thread downloads a
 * protected public key from a URL built from an app setting and loads it into the crypto utility.
 * The thread then sets Status and signals the manual-reset InitializingComplete event, which
 * CryptoUtil, UuidToUrl and VerifyXmlSignature wait on. Proxy changes reload the key, and
 * download-level changes start initialization again while it has not yet succeeded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using meldanix.helpers;
using meldanix.helpers.Utilities;
using meldanix.interfaces;
using meldanix.models.customization;
using meldanix.models.properties;
using meldanix.tonopah;
using PelviMex;
using tonopahclient;

namespace meldanix.controllers
{
  /// <summary>
  /// Immutable outcome of UuidToUrl. When the call is refused on the UI thread, url is null and
  /// result is DownloadError.
  /// </summary>
  public class UuidToUrlResultData
  {
    public readonly string url;
    public readonly TonopahController.UuidToUrlResult result;
    public readonly string errors;
    public UuidToUrlResultData(string url, TonopahController.UuidToUrlResult result, string errors)
    {
      this.url = url;
      this.result = result;
      this.errors = errors;
    }
  }

  public class TonopahController : ICustomPropertyProvider
  {
    private const string CertStoreName = "PelviMex, Inc.";

    /// <summary>
    /// Used only as the timeout for the protected key download.
    /// </summary>
    private const uint MaxTonopahTimeout = 30000; //ms

    private static readonly MeldanixLog Log = MeldanixLog.GetLogger(typeof(TonopahController));

    /// <summary>
    /// _sync guards both singleton creation and Status changes. Monitor locks are re-entrant, so
    /// the constructor's call into OnInternetSettingsChanged, which also takes _sync, does not
    /// deadlock when reached from Instance.
    /// </summary>
    protected static object _sync = new object();
    protected static TonopahController _instance = null;

    /// <summary>
    /// UuidToUrl casts the agent's lastResult() straight to this enum, so these numbers must match
    /// what the agent returns.
    /// </summary>
    public enum UuidToUrlResult
    {
      NoStatus = 0,
      Success = 1,
      DownloadError = 2,
      NoContent = 3,
      CryptographyError = 4,
      XmlError = 1005,
      SchemaError = 1006,
      NoMatchNoDefault = 1007,
      DefaultMatch = 1008,
      Unknown = 1999
    }

    /// <summary>
    /// Serializes all use of the crypto utility so that a call and the following getErrors() read
    /// stay paired.
    /// </summary>
    public readonly object CryptoUtilSynchronization = new object();

    private readonly TonopahNetworkSettings _networkSettings;

    private TonopahClient _client { get; set; }
    private readonly CryptographicValidationUtility _cryptoUtil;
    private DownloadManager _downloader { get; set; }
    /// <summary>
    /// Cached on the first read that finds a non-empty base URL. It stays null while the setting is
    /// empty, so later reads try again.
    /// </summary>
    private string _protectedKeyUrl;
    private readonly object protectedKeyLock = new object();

    public EventWaitHandle InitializingComplete { get; private set; }

    public TonopahStatus Status { get; private set; }

    public bool IsReady
    {
      get { return Status == TonopahStatus.Initialized; }
    }
    /// <summary>
    /// Blocks until an initialization attempt signals, whether it succeeded or failed. The wait has
    /// no timeout; because the event is manual-reset, it stays signalled afterwards.
    /// </summary>
    public CryptographicValidationUtility CryptoUtil
    {
      get
      {
        Log.Debug("Waiting for CryptoUtil to be initialized");
        InitializingComplete.WaitOne();
        return _cryptoUtil;
      }
    }

    /// <summary>
    /// Double-checked creation: the unlocked read skips the lock once an instance exists. The
    /// second check inside the lock stops two threads that both passed the first check from
    /// building two instances.
    /// </summary>
    public static TonopahController Instance
    {
      get
      {
        if (_instance != null)
        {
          return _instance;
        }
        lock (_sync)
        {
          if (_instance != null)
          {
            return _instance;
          }
          _instance = new TonopahController();
        }
        return _instance;
      }
    }

    /// <summary>
    /// Order matters here. The folders exist before the client opens its DB path, and
    /// InitializingComplete and Status are set before OnInternetSettingsChanged may start the
    /// thread that signals them.
    /// </summary>
    protected TonopahController()
    {
      InitializeFolders();
      _client = new TonopahClient(GetPath(TonopahPaths.DB));
      _cryptoUtil = new CryptographicValidationUtility();
      _downloader = new DownloadManager();
      _networkSettings = new TonopahNetworkSettings();

      InitializingComplete = new EventWaitHandle(false, EventResetMode.ManualReset);
      Status = TonopahStatus.Initializing;
      _networkSettings.ProxySettingsChanged += (obj, evtargs) => OnProxySettingsChanged();

      // Called once directly so initialization starts now if downloads are already allowed; the
      // subscription below covers later changes.
      OnInternetSettingsChanged();
      MainController.Instance.Core.Internet.Access.DownloadLevelChanged += OnInternetSettingsChanged;
    }

    private void OnProxySettingsChanged()
    {
      ReloadCryptographicValidation();
    }

    /// <summary>
    /// Runs the download-and-load step on the calling thread and ignores its result, so Status and
    /// InitializingComplete keep their current values.
    /// </summary>
    private void ReloadCryptographicValidation()
    {
      Log.Debug("Entering ReloadCryptographicValidation()");
      InitializeCryptographicValidationImp();
    }

    /// <summary>
    /// Status and the download permission are checked under _sync so a concurrent
    /// SetInitializingComplete is seen. The thread is started after the lock is released.
    /// </summary>
    private void OnInternetSettingsChanged()
    {
      lock (_sync)
      {
        if (Status == TonopahStatus.Initialized || !IsDownloadAllowed)
        {
          return;
        }
      }
      var thread = new Thread(InitializeCryptographicValidation) { Name = "TonopahController.InitializeCryptographicValidation" };
      thread.Start();
    }

    public static bool IsDownloadAllowed
    {
      get
      {
        // Either the customization flag or a download level of All allows downloads; both are read
        // fresh on every call.
        return MainController.Instance.CustomizationManager.IsTorritix || MainController.Instance.Core.Internet.Access.DownloadLevelAllowed == PelviMex.Internet.InternetAccessDownloadLevel.All;
      }
    }

    /// <summary>
    /// Manifest is created before Payloads, which sits under it.
    /// </summary>
    private void InitializeFolders()
    {
      if (!Directory.Exists(GetPath(TonopahPaths.DB)))
      {
        Directory.CreateDirectory(GetPath(TonopahPaths.DB));
      }
      if (!Directory.Exists(GetPath(TonopahPaths.Manifest)))
      {
        Directory.CreateDirectory(GetPath(TonopahPaths.Manifest));
      }
      if (!Directory.Exists(GetPath(TonopahPaths.Payloads)))
      {
        Directory.CreateDirectory(GetPath(TonopahPaths.Payloads));
      }
      if (!Directory.Exists(GetPath(TonopahPaths.Upload)))
      {
        Directory.CreateDirectory(GetPath(TonopahPaths.Upload));
      }
    }

    /// <summary>
    /// Runs on its own thread. Any exception counts as Failure, so waiters on InitializingComplete
    /// are still released.
    /// </summary>
    private void InitializeCryptographicValidation()
    {
      try
      {
        SetInitializingComplete(InitializeCryptographicValidationImp() ? TonopahStatus.Initialized : TonopahStatus.Failure);
      }
      catch (Exception e)
      {
        SetInitializingComplete(TonopahStatus.Failure);
        Log.Error("InitializeCryptographicValidation error: " + e);
      }
    }

    /// <summary>
    /// Returns false, without throwing, for a missing URL, an empty download or a key the crypto
    /// utility rejects. On success, subject holds the authorizing certificate's subject, filled in
    /// by LoadProtectedPublicKey.
    /// </summary>
    private bool InitializeCryptographicValidationImp()
    {
      if (string.IsNullOrEmpty(ProtectedKeyUrl))
      {
        Log.Error("Protected key has no source url");
        return false;
      }
      if (Log.IsDebugEnabled)
      {
        Log.Debug("Attempting to download protected key from: " + ProtectedKeyUrl);
      }
      var protectedPublicKey = _downloader.downloadToString(ProtectedKeyUrl, MaxTonopahTimeout);
      if (string.IsNullOrEmpty(protectedPublicKey))
      {
        Log.Warn("Protected key(" + ProtectedKeyUrl + ") did not download");
        return false;
      }
      var subject = new MeldanixStringReference();
      if (!_cryptoUtil.LoadProtectedPublicKey(CertStoreName, protectedPublicKey, subject))
      {
        Log.Error("Protected key(" + ProtectedKeyUrl + ") did not load: " + _cryptoUtil.getErrors() + "\r\n" + protectedPublicKey);
        return false;
      }
      Log.Info("Protected key(" + ProtectedKeyUrl + ") authorized by certificate: " + subject.toString());
      return true;
    }

    /// <summary>
    /// Status is written before Set, so a waiter released by the event reads the final status.
    /// </summary>
    private void SetInitializingComplete(TonopahStatus status)
    {
      lock (_sync)
      {
        Status = status;
        InitializingComplete.Set();
      }
    }

    /// <summary>
    /// Virtual so a subclass can supply a different base URL.
    /// </summary>
    protected virtual string GetProtectedKeyBaseUrl()
    {
      return AppSetting.TONOPAH_SIGNING_PROTECTED_KEY_URL.StringValue;
    }
    public string ProtectedKeyUrl
    {
      get
      {
        if (_protectedKeyUrl != null)
        {
          return _protectedKeyUrl;
        }
        lock (protectedKeyLock)
        {
          if (_protectedKeyUrl != null)
          {
            return _protectedKeyUrl;
          }
          var baseUrl = GetProtectedKeyBaseUrl();
          if (!string.IsNullOrEmpty(baseUrl))
          {
            // The base URL and this list of names go to UrlAppender.AppendDataToUrl, and the
            // result is cached for all later reads.
            _protectedKeyUrl = UrlAppender.AppendDataToUrl(baseUrl, new List<string> { "build", "dl", "id", "os", "saaver", "time", "up" });
          }
          return _protectedKeyUrl;
        }
      }
    }

    public string GetSetting(string key)
    {
      return GetSetting(key, "");
    }
    /// <summary>
    /// Returns otherwise when the client reports no value for key; the one-argument overload passes
    /// an empty string.
    /// </summary>
    public virtual string GetSetting(string key, string otherwise)
    {
      if (_client == null)
      {
        throw new NullReferenceException("Can't get a Tonopah setting until the client is created");
      }
      MeldanixStringReference value = new MeldanixStringReference();
      if (!_client.getSetting(key, value))
      {
        return otherwise;
      }
      return value.toString();
    }
    /// <summary>
    /// Paths are joined by plain concatenation, so DataDirectory must end with a separator. For
    /// example, "C:\data\" gives "C:\data\Tonopah\db". Payloads sits inside the manifest folder.
    /// </summary>
    public string GetPath(TonopahPaths path)
    {
      var dataDirectory = MainController.Instance.Core.Application.DataDirectory;
      switch (path)
      {
        case TonopahPaths.DB:
          return dataDirectory + "Tonopah" + "\\db";
        case TonopahPaths.Manifest:
          return dataDirectory + "Tonopah" + "\\manifest";
        case TonopahPaths.Payloads:
          return dataDirectory + "Tonopah" + "\\manifest" + "\\payloads";
        case TonopahPaths.Upload:
          return dataDirectory + "Tonopah" + "\\upload";
        default:
          throw new Exception("Unknown TonopahPaths value");
      }
    }
    /// <summary>
    /// Leaves value untouched when system information has no such property, so the caller's
    /// existing value remains.
    /// </summary>
    public override void getProperty(string key, MeldanixStringReference value)
    {
      var mainControllerValue = MainController.Instance.Core.SystemInformation.GetCustomProperty(key);
      if ( null != mainControllerValue )
      {
        value.setString(mainControllerValue);
      }
    }
    public PayloadList GetAllPayloads()
    {
      return _client.getAllPayloads();
    }

    public string GetDumbProxyUrl()
    {
      // An unset key yields an empty string, which is returned as is; otherwise surrounding
      // whitespace is trimmed.
      string dumbProxyUrl = GetSetting("tonopah.dumb.proxy.url");
      if (!string.IsNullOrEmpty(dumbProxyUrl))
        dumbProxyUrl = dumbProxyUrl.Trim();
      return dumbProxyUrl;
    }
    /// <summary>
    /// Refuses to run on the UI thread, because it blocks on initialization and network work; there
    /// it returns a DownloadError result at once.
    /// </summary>
    public UuidToUrlResultData UuidToUrl(string uuid)
    {
      if (!MainController.Instance.Core.UISynchronization.IsCurrentThreadNotTheUIThread)
      {
        var r = new UuidToUrlResultData(null, UuidToUrlResult.DownloadError, "Network request being issued on the main UI thread!");
        Log.Error(r.errors);
        return r;
      }
      InitializingComplete.WaitOne();
      lock (CryptoUtilSynchronization)
      {
        // A new agent is built for each call, with the proxy URL and this controller as property
        // provider. Its result and errors are read before the lock is released.
        UrlProxyAgent agent = new UrlProxyAgent(GetDumbProxyUrl(), this);
        var url = agent.UuidToUrl(CryptoUtil, uuid);
        var result = (UuidToUrlResult)agent.lastResult();
        var errors = agent.getErrors();
        return new UuidToUrlResultData(url, result, errors);
      }
    }

    public bool VerifyXmlSignature(string xml)
    {
      string error;
      var ret = VerifyXmlSignature(xml, out error);
      if (!ret)
      {
        Log.Error("XML signature validation failed: " + error);
      }
      return ret;
    }
    /// <summary>
    /// The result and the error text are read together under the lock, so another thread's call
    /// cannot replace the errors in between.
    /// </summary>
    public bool VerifyXmlSignature(string xml, out string error)
    {
      InitializingComplete.WaitOne();
      lock (CryptoUtilSynchronization)
      {
        var result = CryptoUtil.VerifyXmlSignature(xml);
        error = CryptoUtil.getErrors();
        return result;
      }
    }
    public bool PerformPretargeting(string targeting)
    {
      return PerformPretargeting(targeting, false);
    }
    /// <summary>
    /// Only the Ready state returns true. Unknown and every other state return false and log the
    /// evaluator's messages as errors.
    /// </summary>
    public bool PerformPretargeting(string targeting, bool waitForEnumeration)
    {
      var te = new TargetingEvaluator(waitForEnumeration);
      var errorsRef = new MeldanixStringReference();
      var state = te.evaluateXML(targeting, errorsRef);
        
      if (state == TargetingState.Ready)
      {
          Log.Debug(errorsRef.toString());
          return true;
      }
      else if (state == TargetingState.Unknown)
      {
          Log.Error("Targeting state was unknown for XML");
          Log.Error(errorsRef.toString());
          return false;
      }
      else
      {
          Log.Error(errorsRef.toString());
          return false;
      }
    }
  }
}
