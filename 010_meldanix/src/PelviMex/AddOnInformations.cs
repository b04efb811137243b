/*
 * Exposes add-on state to its callers: whether any add-on was dismissed, the localized country
 * string, a per-add-on view, and a reset of every dismissal. FindById builds a new
 * AddOnInformation on each call. That wrapper looks up the loaded add-on and its stored data.
 * Ignore state comes from the add-on's own IIgnoreable provider when it supplies one, and from the
 * stored dismissed flag otherwise. Change notices from whichever source is used surface through
 * IsIgnoredChanged.
 */
namespace PelviMex
{
    using System;
    using PelviMex.AddOn;
    using PelviMex.DataStore;
    using PelviMex.View;
    using meldanix.controllers.tonopah;

    /// <summary>
    /// This interface is all of the informations about addons encountered during this run
    /// </summary>
    internal sealed class AddOnInformations : IAddOnInformations
    {
        /// <summary>
        /// Gets whether or not the user has dismissed any AddOns
        /// </summary>
        public bool IsAnyDismissed
        {
            get { return AddOnData.AreAnyDismissed; }
        }

        public string LocalizedCountryString
        {
            get { return TonopahSettings.Get.LocalizedCountryString; }
        }

        public I FindById<I>(IProcessUniqueIdentification puid)
            where I : IAddOnInformation
        {
            // No lookup or caching happens here: each call constructs a fresh wrapper. The double
            // cast compiles for any I, but it throws InvalidCastException at run time when
            // AddOnInformation does not implement I.
            return (I)(IAddOnInformation)new AddOnInformation(puid);
        }

        class AddOnInformation : IViewableAddOnInformation
        {
            public AddOnInformation(IProcessUniqueIdentification puid)
            {
                this.puid = puid;
                var addOn = Core.Instance.AddOnLoader.GetLoadedAddOnById(puid);
                this.ignorableInstance = addOn.ProvideType<IIgnoreable>();
                this.data = Core.Instance.DataStore.GetAddOnData(puid);

                // Exactly one source is subscribed, and it is the same source IsIgnored reads, so
                // raised events always match the property's value.
                if (this.ignorableInstance != null)
                    this.ignorableInstance.IsIgnoredChanged += (a, c) => this.OnIgnoredChanged();
                else
                    this.data.IsDismissedChanged += this.OnIgnoredChanged;
            }

            public bool IsIgnored
            {
                get
                {
                    if (this.ignorableInstance != null)
                        return this.ignorableInstance.IsIgnored;
                    else
                        return this.data.IsDismissed;
                }
            }

            public event AddOnInformationIsIgnoredChanged IsIgnoredChanged;

            /// <summary>
            /// The null check covers the case where nobody has subscribed yet.
            /// </summary>
            private void OnIgnoredChanged()
            { if (this.IsIgnoredChanged != null) this.IsIgnoredChanged(); }

            public DateTime FirstLoadedTime
            {
                get
                {
                    return data.ReceivedDate;
                }
            }

            private readonly IProcessUniqueIdentification puid;
            private readonly IIgnoreable ignorableInstance;
            private readonly IAddOnData data;
        }

        /// <summary>
        /// Clears the dismissed flag for every add-on at once, through the static data store.
        /// </summary>
        public void ResetIsDismissedOnAll()
        {
            DataStore.AddOnData.ResetAllDismissed();
        }
    }
}
