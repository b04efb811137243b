/*
 * Implements IEnumerationManager without enumerating anything. Connect, cache loading, pause,
 * resume and start calls do nothing, every device list getter returns null, the state is always
 * NOT_ENUMERATED_STATE, and every status flag is false except the pre-enumeration one. The only
 * state kept is that flag and the observer list. Event handlers are stored in public lists that
 * nothing in this class invokes.
 */
namespace meldanix.models.engine
{
    using System.Collections.Generic;
    using asapi;
    using PelviMex;
    using meldanix.interfaces;
    
    public class EnumerationManagerStandIn : IEnumerationManager
    {
        public List<System.EventHandler> onPreEnumerationFinished = new List<System.EventHandler>();
        public event System.EventHandler OnPreEnumerationFinished
        {
            // Handlers go into a plain list, so duplicates are kept and Remove drops only the
            // first matching entry. Unlike the observer list, these lists are not locked.
            add { this.onPreEnumerationFinished.Add(value); }
            remove { this.onPreEnumerationFinished.Remove(value); }
        }

        public List<PreStartEnumerationHandler> onPreStartEnumeration = new List<PreStartEnumerationHandler>();
        public event PreStartEnumerationHandler OnPreStartEnumeration
        {
            add { this.onPreStartEnumeration.Add(value); }
            remove { this.onPreStartEnumeration.Remove(value); }
        }

        public List<EnumerationFinishedHandler> onEnumerationFinished = new List<EnumerationFinishedHandler>();
        public event EnumerationFinishedHandler OnEnumerationFinished
        {
            add { this.onEnumerationFinished.Add(value); }
            remove { this.onEnumerationFinished.Remove(value); }
        }

        public List<System.EventHandler> onRealTimeStarted = new List<System.EventHandler>();
        public event System.EventHandler OnRealTimeStarted
        {
            add
            {
                this.onRealTimeStarted.Add(value);
            }
            remove
            {
                this.onRealTimeStarted.Remove(value);
            }
        }

        /// <summary>
        /// Public, and locked by Register and Unregister, so outside code that touches it should
        /// lock on the same list.
        /// </summary>
        public List<EnumerationObserver> EnumerationObservers = new List<EnumerationObserver>();

        /// <summary>
        /// Starts false and is set by PreEnumerationFinished; nothing here resets it.
        /// </summary>
        private bool preEnumFinished;

        public void ConnectAndEnumerate(DeviceCapability devCap, bool forceEnum)
        {
        }

        public void OpenConnectionAndLoadCache(string CachedSysinfoPath)
        {
        }

        public List<Device> GetNonFunctionalHardwareDevices()
        {
            // Callers receive null, not an empty list, from this getter and the other device list
            // getters.
            return null;
        }

        public List<Device> GetSysInfoDevices()
        {
            return null;
        }

        public List<Device> GetHardwareDevices()
        {
            return null;
        }
        public bool HasFirstEnumerationHappened { get { return false; } }

        public bool FoundErrorDuringEnumeration { get { return false; } }

        public EnumerationState MachineEnumeratedState
        {
            get
            {
                return EnumerationState.NOT_ENUMERATED_STATE;
            }
        }

        public void PauseBackgroundSystemInformation()
        {
            
        }

        public void ResumeSystemInformation()
        {
        }

        public void PreStartEnumeration()
        {
            
        }

        public void RealTimeStarted()
        {

        }

        public bool HasRealTimeStarted { get { return false; } }

        public void PreEnumerationFinished()
        {
            preEnumFinished = true;
        }

        public bool HasPreEnumerationFinished { get { return this.preEnumFinished; } }

        public void RegisterEnumerationObserver(EnumerationObserver observer)
        {
            // Locks on the list itself, the same object UnregisterEnumerationObservers locks on.
            lock (this.EnumerationObservers)
            {
                this.EnumerationObservers.Add(observer);
            }
        }

        public void UnregisterEnumerationObservers()
        {
            lock (this.EnumerationObservers)
            {
                // Removes every observer at once; there is no call that removes a single one.
                this.EnumerationObservers.Clear();
            }
        }
    }
}
