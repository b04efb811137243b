/*
 * Keeps a list of callbacks for each device guid. When the enumeration manager reports a property
 * change, it calls every callback whose property key matches and passes it the new value as a
 * table or a string. The constructor registers the instance with the enumeration manager, so
 * creating one is enough to start receiving events. All other notifications are ignored.
 * Registration and dispatch lock the same dictionary, and callbacks run while that lock is held.
 */
using System.Collections.Generic;
using asapi;
using meldanix.controllers;

namespace meldanix.models.sysinfo.observer
{
	public class SysinfoPropertyObserver : EnumerationObserver
	{

		/// <summary>
		/// Maps a device guid to its registrations; several registrations for the same guid and
		/// property are all kept.
		/// </summary>
		private readonly Dictionary<string, List<SysinfoObserverStorage>> observers = new Dictionary<string, List<SysinfoObserverStorage>>();

		public SysinfoPropertyObserver()
		{
			MainController.Instance.EnumerationManager.RegisterEnumerationObserver(this);
		}

		/// <summary>
		/// Creates the guid's list on first use, then appends without checking for duplicates, so
		/// registering the same callback twice makes it fire twice per change.
		/// </summary>
		public void  RegisterForChangesToProperty(string guid, string property, UpdateSysinfoElement onChange, object updatable)
		{
			lock (observers)
			{
				if (!observers.ContainsKey(guid))
				{
					observers[guid] = new List<SysinfoObserverStorage>();
				}
				observers[guid].Add(new SysinfoObserverStorage(guid, property, onChange, updatable ));
			}

		}

		private void RunObservers(Device device, DeviceProperty newProperty)
		{
			lock (observers)
			{
				// Devices nobody registered for are skipped here without touching the property
				// value.
				if (observers.ContainsKey(device.guid()))
				{
					foreach (var sysinfoObserverStorage in observers[device.guid()])
					{
						// Only registrations for the changed key fire; with "a" and "b" registered
						// on one guid, a change to "b" calls only the second.
						if (sysinfoObserverStorage.Property == newProperty.key())
						{
							object sysinfoPageAbstraction;
							// TABLE properties reach the callback as the toTable() result and
							// every other type as the toString() string, so a callback must handle
							// both object kinds.
							if (newProperty.type().stringValue() == "TABLE")
							{
								sysinfoPageAbstraction = newProperty.value().toTable();
							}
							else
							{
								var stringValue = newProperty.value().toString();
								sysinfoPageAbstraction = stringValue;
							}
							sysinfoObserverStorage.OnChange(sysinfoObserverStorage.Updatable, sysinfoPageAbstraction);
						}
					}
				}
			}
		}



		public override void handleAlert(Alert alert)
		{
			
		}

		public override void handleAlertAboutToBeRemoved(Alert alert)
		{
			
		}

		public override void handleAlertRemoved(Alert alert)
		{
			
		}

		public override void handleDeviceAboutToBeRemoved(Device device)
		{
			
		}

		public override void handleDeviceEnumerationCompleted(string module, uint devicesEnumerated, double seconds)
		{
			
		}

		public override void handleDeviceEnumerationFailed(string module, string details, double seconds)
		{
			
		}

		public override void handleDeviceRemoved(Device device)
		{
			
		}

		public override void handleEnumerationComplete(bool enumerationDataAvailable)
		{
			
		}

		public override void handleNewDevice(Device device)
		{
			
		}

		public override void handleNewProperty(Device device, DeviceProperty property)
		{
			
		}

		public override void handlePropertyAboutToBeChanged(Device device, DeviceProperty oldProperty, DeviceProperty newProperty)
		{
			
		}

		public override void handlePropertyAboutToBeRemoved(Device device, DeviceProperty property)
		{
			
		}

		/// <summary>
		/// The only notification that does any work; every other override is empty.
		/// </summary>
		public override void handlePropertyChanged(Device device, DeviceProperty newProperty)
		{
			RunObservers(device, newProperty);
		}

		public override void handleTestEnumerationCompleted(string module, uint testsEnumerated, double seconds)
		{
			
		}

		public override void handleTestEnumerationFailed(string module, string details, double seconds)
		{
			
		}
	}

	/// <summary>
	/// One registration; DeviceGuid repeats the dictionary key it is stored under.
	/// </summary>
	public class SysinfoObserverStorage
	{
		public string DeviceGuid { get; private set; }
		public string Property { get; private set; }
		public UpdateSysinfoElement OnChange { get; private set; }

		public object Updatable { get; private set; }
		public SysinfoObserverStorage(string guid, string property, UpdateSysinfoElement onChange, object updatable)
		{
			DeviceGuid = guid;
			Property = property;
			OnChange = onChange;
			Updatable = updatable;
		}
	}


}
