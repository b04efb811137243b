/*
 * Client for a remote pairing service, used through the single Instance. Connect pairs a device
 * token with SystemId, Disconnect unpairs everything for SystemId, and GetConnectionStatus maps
 * pre-checks and HTTP results to a TbrConnectionStatus. All requests share one static HttpClient
 * whose proxy is chosen once, when the type is initialized. The base URI is resolved through the
 * core internet service on first use and cached in URI. Log messages are suppressed when they
 * repeat the previous one.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using PelviMex.Internet;
using meldanix.controllers;
using meldanix.interfaces;
using Action = System.Action;

namespace meldanix.helpers.toolboxremote
{
	public sealed class TbrHelper
	{
		private static readonly MeldanixLog LOG = MeldanixLog.GetLogger(typeof(TbrHelper));
		/// <summary>
		/// Shared by all three log helpers, so a message is skipped only when it equals the very
		/// last one logged at any level.
		/// </summary>
		private static string logMessage = "";
		/// <summary>
		/// Static initializers run in textual order, so LOG already exists by the time
		/// GetProxySettings, run for httpClientHandler, may log.
		/// </summary>
		public static TbrHelper Instance { get; } = new TbrHelper();

		public string SystemId { get; set; }
		public string Token { get; set; }
		public string URI { get; set; }
		/// <summary>
		/// Starts with an empty delegate, so TriggerDialog can invoke it even when nobody has
		/// subscribed.
		/// </summary>
		public event Action OnTriggerTbrDialog = delegate {};
		private TbrHelper() { }

		/// <summary>
		/// A direct connection returns null, the system-settings option returns the system proxy,
		/// and otherwise an explicit proxy is built with the stored credentials. If building it
		/// throws, the method logs and returns null.
		/// </summary>
		private static IWebProxy GetProxySettings()
		{
			PelviMex.DataStore.IProxyInfo proxyInfo = MainController.Instance.Core.DataStore.Settings.ProxyInfo;
			if (proxyInfo.DirectConnection)
			{
				return null; // direct connection
			}
			else if (proxyInfo.UseSystemSettings)
			{
				return WebRequest.GetSystemWebProxy();
			}
			else
			{
				try
				{
					return new WebProxy(proxyInfo.Server, proxyInfo.Port)
					{
						BypassProxyOnLocal = false,
						UseDefaultCredentials = false,
						Credentials = new NetworkCredential(proxyInfo.Username, proxyInfo.EncryptedPassword),
					};
				}
				catch (Exception e)
				{
					LOG.Error("Error setting proxy settings, will fallback to system proxy settings: " + e);
					return null;
				}
			}
		}

		/// <summary>
		/// Evaluated once per process, so later changes to the proxy settings do not reach this
		/// handler.
		/// </summary>
		private static HttpClientHandler httpClientHandler = new HttpClientHandler
		{
			Proxy = GetProxySettings(),
			UseProxy = true,
			PreAuthenticate = true,
		};

		/// <summary>
		/// Passing false means that disposing the client would not dispose the shared handler.
		/// </summary>
		private static readonly HttpClient _httpClient = new HttpClient(httpClientHandler, false);


		/// <summary>
		/// Accepts POST, GET and DELETE in any case; any other verb throws NotImplementedException.
		/// </summary>
		private HttpMethod CreateHttpMethod(string method)
		{
			HttpMethod httpMethod;

			switch (method.ToUpper())
			{
				case "POST":
					httpMethod = HttpMethod.Post;
					break;
				case "GET":
					httpMethod = HttpMethod.Get;
					break;
				case "DELETE":
					httpMethod = HttpMethod.Delete;
					break;
				default:
					throw new System.NotImplementedException();
			}

			return httpMethod;
		}

		/// <summary>
		/// Uses the tbr.endpoint.proxy setting when it is non-empty, otherwise the built-in proxy
		/// string. URI is only assigned on Url_OK, so a failed lookup leaves the previous value in
		/// place.
		/// </summary>
		private void GetURI()
		{
			string proxy = "proxy://b4a857d1-5e97-43c5-9b8c-d0f00c445903";
			string endpoint = MainController.Instance.Core.Configuration.GetSetting("tbr.endpoint.proxy");
			if (!string.IsNullOrEmpty(endpoint))
			{
				proxy = endpoint;
			}
			UrlResult urlResult;
			String url = MainController.Instance.Core.Internet.GetExecutableUrl(proxy, null, out urlResult);
			if (urlResult == UrlResult.Url_OK)
			{
				URI = url;
			}
		}

		/// <summary>
		/// Only GetConnectionStatus runs this check; Connect and Disconnect do not.
		/// </summary>
		private void CheckOptOutInternetStatus()
		{
			if(MainController.Instance.Core.Internet.Access.DownloadLevelAllowed != InternetAccessDownloadLevel.AllOn)
			{
				throw new OptOutInternetException("User opts out of internet access");
			}
		}

		private void CheckInternetConnection()
		{
			bool internetStatus = MainController.Instance.Core.Internet.Access.IsConnected;
			if (!internetStatus)
			{
				throw new NoInternetException("Internet is down");
			}
		}

		private void CheckSystemId()
		{
			if (string.IsNullOrEmpty(SystemId))
			{
				throw new BadSystemIdException("SystemId is null or empty");
			}
		}

		/// <summary>
		/// The request is cancelled through its own token source once the given timeout has passed.
		/// </summary>
		private async Task<HttpResponseMessage> DoRequest(string url, StringContent content, string method, bool hasHeaderContent, TimeSpan timeout)
		{
			HttpRequestMessage request = new HttpRequestMessage(CreateHttpMethod(method), url);
			if(content != null)
			{
				request.Content = content;
			}
			if (hasHeaderContent)
			{
				// DefaultRequestHeaders belongs to the shared static client, so this Accept value
				// also goes out with every later request on it.
				_httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
			}
			var cts = new System.Threading.CancellationTokenSource();
			cts.CancelAfter(timeout);
			var task = _httpClient.SendAsync(request, cts.Token);
			try
			{
				var result = await task;
				return result;
			}
			catch (TaskCanceledException ex)
			{
				if (ex.CancellationToken != cts.Token)
				{
					throw new TimeoutException("The send operation has timed out.");
				}

				// pass the exception through if not
				throw;
			}
		}

		/// <summary>
		/// Returns the cached URI plus the segment when URI is set. Otherwise it resolves URI first
		/// and throws BadTbrURLException if it is still empty.
		/// </summary>
		private string ConstructRequestUrl(string segment)
		{
			if (!string.IsNullOrEmpty(URI))
			{
				return URI + segment;
			}
			if (MainController.Instance.Core.UISynchronization.IsCurrentThreadNotTheUIThread)
			{
				GetURI();
			}
			else
			{
				// On the UI thread, the lookup runs on a worker task while the caller blocks until
				// that task finishes.
				Task task = Task.Factory.StartNew(() => { GetURI(); });
				Task.WaitAll(task);
			}

			if (string.IsNullOrEmpty(URI))
			{
				throw new BadTbrURLException();
			}
			return URI + segment;
		}
		/// <summary>
		/// The internet and SystemId checks throw directly to the caller. The body is
		/// {"systemId":"S","tokenId":"T"}, sent by POST with a JSON Accept header and a 15-second
		/// timeout.
		/// </summary>
		public async Task<HttpResponseMessage> Connect(string deviceToken)
		{
			CheckInternetConnection();
			CheckSystemId();
			string jsonBody = "{\"systemId\":\"" + SystemId + "\",\"tokenId\":\"" + deviceToken + "\"}";
			var contentBody = new StringContent(jsonBody, Encoding.UTF8, "application/json");
			HttpResponseMessage postTask = await DoRequest(ConstructRequestUrl("/api/public/pair/"), contentBody, "POST", true, TimeSpan.FromSeconds(15));
			return postTask;
		}

		/// <summary>
		/// The body is the raw SystemId text sent as application/json by DELETE, with a 15-second
		/// timeout.
		/// </summary>
		public async Task<HttpResponseMessage> Disconnect()
		{
			CheckInternetConnection();
			CheckSystemId();
			var contentBody = new StringContent(SystemId, Encoding.UTF8, "application/json");
			HttpResponseMessage deleteTask = await DoRequest(ConstructRequestUrl("/api/public/pair/unpair_all/"), contentBody, "DELETE", false, TimeSpan.FromSeconds(15));
			return deleteTask;
		}

		/// <summary>
		/// With polling, a status that stays Connected is logged only once, until a different
		/// message appears in between.
		/// </summary>
		private void LogInfoMessage(string message)
		{
			if (message != logMessage)
			{
				LOG.Info(message);
				logMessage = message;
			}
		}

		private void LogWarnMessage(string message)
		{
			if(message != logMessage)
			{ 
				LOG.Warn(message);
				logMessage = message;
			}
		}

		private void LogErrorMessage(string message)
		{
			if(message != logMessage)
			{ 
				LOG.Error(message);
				logMessage = message;
			}
		}

		/// <summary>
		/// The checks run in order: connectivity, then opt-out, then SystemId, so being offline is
		/// reported as NoInternet even if the user has opted out. Success maps to Connected, 404 to
		/// NotConnected, and any other status or exception to Unknown, except the opt-out and
		/// no-internet cases.
		/// </summary>
		public async Task<TbrConnectionStatus> GetConnectionStatus()
		{
			try
			{
				CheckInternetConnection();
				CheckOptOutInternetStatus();
				CheckSystemId();
				// With base B and SystemId S, the request goes to
				// B/api/public/pair/status?systemId=S.
				var response = await DoRequest(ConstructRequestUrl("/api/public/pair/status?") + "systemId=" + SystemId, null, "GET", false, TimeSpan.FromSeconds(15));
				if (response.IsSuccessStatusCode)
				{
					LogInfoMessage("Querying tbr endpoint, returned StatusCode: " + response.StatusCode + " , the Toolbox Remote status will be set to " + TbrConnectionStatus.Connected);
					return TbrConnectionStatus.Connected; // Internet is available, tbr server returned a success output and the systemId is connected for tbr
				}
				else
				{
					if(response.StatusCode == HttpStatusCode.NotFound)
					{
						LogInfoMessage("Querying tbr endpoint, returned StatusCode: " + response.StatusCode + " , the Toolbox Remote status will be set to " + TbrConnectionStatus.NotConnected);
						return TbrConnectionStatus.NotConnected; // Internet is available, but the systemId is not connected for tbr [ Not 200 response from server ]
					}
					else
					{
						LogWarnMessage("Querying tbr endpoint, returned StatusCode: " + response.StatusCode + " , the Toolbox Remote status will be set to " + TbrConnectionStatus.Unknown);
						return TbrConnectionStatus.Unknown; // Internet is available, but the tbr server did not respond properly
					}
				}
			}
			catch (OptOutInternetException)
			{
				LogWarnMessage("The user opted out of internet access, the Toolbox cannot query the Toolbox Remote status");
				return TbrConnectionStatus.InternetOptOut;
			}
			catch (NoInternetException)
			{
				LogWarnMessage("There is no Internet Connection available, the Toolbox cannot query the Toolbox Remote status");
				return TbrConnectionStatus.NoInternet;
			}
			catch (BadSystemIdException)
			{
				LogWarnMessage("The SystemId cannot be null or empty");
				return TbrConnectionStatus.Unknown; // Internet is available, SystemId is null or empty ( cannot query tbr endpoint )
			}
			catch (BadTbrURLException)
			{
				LogWarnMessage("Toolbox cannot retrieve the tbr url");
				return TbrConnectionStatus.Unknown;
			}
			catch (HttpRequestException)
			{
				LogWarnMessage("A network problem occurred while quering the tbr endpoint");
				return TbrConnectionStatus.Unknown; // Internet is available, HTTP problem occurred while querying tbr endpoint
			}
			catch (TimeoutException)
			{
				// Timeouts are logged at Debug directly, bypassing the repeat filter.
				LOG.Debug("Querying the Toolbox Remote status has timed out. Toolbox will query the status on the next interval");
				return TbrConnectionStatus.Unknown;
			}
			catch (Exception ex)
			{
				LogErrorMessage("Exception querying for Toolbox Remote status: " + ex);
			}

			return TbrConnectionStatus.Unknown;
		}
		/// <summary>
		/// Subscribers run synchronously on the calling thread.
		/// </summary>
		public void TriggerDialog()
		{
			OnTriggerTbrDialog();
		}
	}
}
