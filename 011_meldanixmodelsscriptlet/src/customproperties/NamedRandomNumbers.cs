/*
 * Gives each name a random number in [0, 1) that is generated once and stored under
 * "NamedRandom:<name>". Later calls reread the stored text and parse it with en-US number format.
 */
using System;
using PelviMex;
using asapi;
using meldanix.interfaces;
using meldanix.models.scriptlet.controller;
using meldanix.models.scriptlet.external;
using meldanix.models.scriptlet.loader;

namespace meldanix.models.scriptlet.customproperties
{
	public class NamedRandomNumbers {
		//--- Public Functions ---
		public static double GetNamedRandomNumber(string name)
		{
			string key = "NamedRandom:" + name;
			string storedValue = Storage.GetValue(key);
			double value;
			
			if (String.IsNullOrEmpty(storedValue))
			{
				value = RandomNumber();
				storedValue = UtilityFunctions.ToJavaScriptString(value);
				Storage.WriteValue(key, storedValue);
			}
			
			System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CreateSpecificCulture("en-US");
			return Convert.ToDouble(storedValue,ci.NumberFormat);
		}
		
		
		//--- Helpers ---
		static private void InitializeRNG()
		{
			if (rng_ == null)
			{
				Guid guid = Guid.NewGuid();
				byte[] bytes = guid.ToByteArray();
				uint seed = 0;
				// Folds the 16 GUID bytes into a 32-bit seed. Each step shifts in one byte and
				// XORs back the top byte that was shifted out.
				foreach (byte b in bytes)
				{
					uint wrap = (seed & 0xFF000000) >> 24;
					seed <<= 8;
					seed |= b;
					seed ^= wrap;
				}
				rng_ = new Random((int)seed);
			}
		}
		
		static private double RandomNumber()
		{
			// The lock covers both the lazy creation and the use of the shared Random.
			lock (mutex_)
			{
				InitializeRNG();
				return rng_.NextDouble();
			}
		}
		
		
		static private object mutex_ = new object();
		static private Random rng_ = null;
	}
}
