using PelviMex.AddOn;

namespace PelviMex.Utilities.AddOn
{
    public abstract class SingletonBase : AddOnHelperBase, ISingleton
    {
        
        /// <summary>
        /// Nothing in these files sets this field, so ObservationMode stays false unless a subclass
        /// assigns it.
        /// </summary>
        protected bool observationMode;
        protected IHost host;
        /// <summary>
        /// Always reports success; the host is kept for raising events on its external instance.
        /// </summary>
        public virtual bool SetHost(IHost host)
        {
            this.host = host;
            return true;
        }
        
       
        /// <summary>
        /// True if the system is running in Observation Mode.
        /// </summary>
        /// <value>TRUE when in Observation mode.</value>
        public virtual bool ObservationMode
        {
            get
            {
                // The read is taken under the instance lock, so a subclass that writes the field
                // under the same lock is seen consistently.
                lock (this)
                {
                   
                    return this.observationMode;
                }
            }
        }
        public virtual void OnAfterLoaded() { }
         public virtual void Dispose() { }
       

    }

}
