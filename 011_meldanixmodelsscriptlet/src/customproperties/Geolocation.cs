/*
 * Resolves the user's country either from an encrypted geolocation web response or from the
 * Tonopah settings object. The IP lookup is asynchronous. The first call queues its callback,
 * starts an AjaxRequest and throws PropertyNotAvailableException. When the reply arrives,
 * ProcessResult decrypts it, LoadXml caches the parsed document in data_, and
 * RunRegisteredFunctions fires and clears the queued callbacks, so callers ask again and get
 * CountryCode. mutex_ guards data_, and dataUpdates_ is locked on itself. The settings-based
 * methods answer at once and hand their callback to the settings object as a country-change
 * observer.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Security.Cryptography;
using System.Net;
using PelviMex.SystemInformation;
using PelviMex;
using meldanix.helpers.externalinterfaces;
using meldanix.interfaces;
using meldanix.controllers.tonopah;
using meldanix.models.scriptlet.actions;
using meldanix.models.scriptlet.external;

namespace meldanix.models.scriptlet.customproperties
{
internal class Geolocation
{
	/// <summary>
	/// Returns the cached code once data_ is set. Until then each call queues its callback, starts
	/// another request that replaces request_, and throws, so the caller gets no value on this
	/// evaluation.
	/// </summary>
	public static string CountryFromIP(ExecuteOperationDelegate onReload)
	{
		lock (mutex_) 
			if (data_ != null)
				return CountryCode;
		
		Register(onReload);
		
		string url = UtilityFunctions.GetLocalizedString("Scriptlet.TonopahGeolocation.url");
		request_ = new AjaxRequest(url, false); 
		request_.SetResponses(
		                      new AjaxRequest.AjaxResponseDelegate(ProcessResult), 
		                      delegate(string response, HttpStatusCode resultCode) 						
		                      	{ LOG.Error("Got invalid response from geolocation server: " + resultCode.ToString()); }
		                      );
		request_.Run(); 
		
		throw new PropertyNotAvailableException();
	}	
	
	/// <summary>
	/// Each call passes onReload to RegisterCountryChangedObserver again before reading the current
	/// value.
	/// </summary>
	public static string CountryFromSettings(ExecuteOperationDelegate onReload)
	{
		TonopahSettings tsi = TonopahSettings.Get;
		tsi.RegisterCountryChangedObserver(onReload);
		return tsi.CountryString;
	}
	
	
	public static string LocalizedCountryFromSettings(ExecuteOperationDelegate onReload)
	{
		TonopahSettings tsi = TonopahSettings.Get;
		tsi.RegisterCountryChangedObserver(onReload);
		return tsi.LocalizedCountryString;
	}
	
	
	public static string SettingsCountryCode(ExecuteOperationDelegate onReload)
	{
		TonopahSettings tsi = TonopahSettings.Get;
		tsi.RegisterCountryChangedObserver(onReload);
		return tsi.Country.ToString();
	}
	
	
	//------ Private(ish) members -------
	
	private static object mutex_ = new object();
	private static XmlDocument data_ = null;
	private static readonly byte[] key_ = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06,
														0x07, 0x08, 0x09, 0x0a, 0x0b, 0x0c,
														0x0d, 0x0e, 0x0f, 0x10, 0x11, 0x12,
														0x13, 0x14, 0x15, 0x16, 0x17, 0x18 };
	private static readonly byte[] iv_ = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };		
	private static List<ExecuteOperationDelegate> dataUpdates_ = new List<ExecuteOperationDelegate>();
	private static AjaxRequest request_ = null;
	private static MeldanixLog LOG = MeldanixLog.GetLogger(typeof(Geolocation));
	
	/// <summary>
	/// Turns the response into bytes with the system default encoding and writes them through a
	/// decrypting CryptoStream into a memory stream. FlushFinalBlock finishes the last block before
	/// the buffer is read back as text. Any failure, including the PropertyNotAvailableException
	/// rethrown by LoadXml, lands in the catch, so the queued callbacks stay queued.
	/// </summary>
	private static void ProcessResult(string response, HttpStatusCode resultCode)
	{
		try
		{
			TripleDES des = TripleDES.Create();
			des.Key = key_;
			des.IV = iv_;			
			
			byte[] data = System.Text.Encoding.Default.GetBytes(response);
			System.IO.MemoryStream inputStream = new System.IO.MemoryStream();
			CryptoStream decryptionStream = new CryptoStream(inputStream, des.CreateDecryptor(), CryptoStreamMode.Write);			
			decryptionStream.Write(data, 0, data.Length);
			decryptionStream.FlushFinalBlock();			
			
			string plainText = System.Text.Encoding.Default.GetString(inputStream.ToArray());
			
			LoadXml(plainText);
			RunRegisteredFunctions();			
		}
		catch (Exception e)
		{
			// Base64 keeps a possibly binary response printable in the log.
			string data = Convert.ToBase64String(System.Text.Encoding.Default.GetBytes(response));
			
			LOG.Error("Could not decrypt geolocatiom response. exception='" + e.Message + "'; response='" + data + "'");
		}
	}
	
	
	/// <summary>
	/// Mirror of the decryption in ProcessResult, using the same key and IV: default-encoding text
	/// in, encrypted bytes out as default-encoding text.
	/// </summary>
	private static string EncryptData(string input) 
	{		
		TripleDES des = TripleDES.Create();
		des.Key = key_;
		des.IV = iv_;			
		
		byte[] data = System.Text.Encoding.Default.GetBytes(input);
		System.IO.MemoryStream inputStream = new System.IO.MemoryStream();
		CryptoStream encryptionStream = new CryptoStream(inputStream, des.CreateEncryptor(), CryptoStreamMode.Write);			
		encryptionStream.Write(data, 0, data.Length);
		encryptionStream.FlushFinalBlock();			
			
		return System.Text.Encoding.Default.GetString(inputStream.ToArray());
	}
		
	
	/// <summary>
	/// Only the first document that parses is kept; later ones are ignored. The resolver is set to
	/// null so the parser does not fetch external resources.
	/// </summary>
	private static void LoadXml(string xml)
	{
		try 
		{
			lock (mutex_)
				if (data_ == null)
				{
					XmlDocument doc = new XmlDocument();
					doc.XmlResolver = null;
					doc.LoadXml(xml);
					data_ = doc;
				}			
		}
		catch(Exception)
		{
			LOG.Error("Failed to load geolocation data. Incoming XML: \n" + xml);
			throw new PropertyNotAvailableException();
		}
	}
	
	
	private static string CountryCode
	{
		get 
		{ 			
			// Yields the text of a single country-code2 element. Zero matches or several give
			// "ZZ". It must only be read after data_ is set.
			XmlNodeList countryCodes = data_.GetElementsByTagName("country-code2"); 
			if (countryCodes.Count == 1)
			{
				XmlNode countryCode = countryCodes[0];
				return countryCode.InnerText;
			}
			return "ZZ";
		}
	}
	
	
	private static void Register(ExecuteOperationDelegate onDataUpdate)
	{
		lock (dataUpdates_)
			if (onDataUpdate != null)
				dataUpdates_.Add(onDataUpdate);
	}
	
	
	/// <summary>
	/// Callbacks are copied and the list is cleared under the lock, then run outside it. Each
	/// callback therefore fires once and may register again.
	/// </summary>
	private static void RunRegisteredFunctions()
	{
		List<ExecuteOperationDelegate> toRun = new List<ExecuteOperationDelegate>();
		lock (dataUpdates_)
		{
			foreach (ExecuteOperationDelegate d in dataUpdates_)
				toRun.Add(d);			
			dataUpdates_.Clear();			
		}
		
		foreach (ExecuteOperationDelegate d in toRun)
			d();
	}
}
}
