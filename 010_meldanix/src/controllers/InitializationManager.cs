using System;

namespace meldanix.controllers
{
    /// <summary>
    /// The stages of the start. Each stage is raised once; Has* tells whether it has been
    /// reached, so a late subscriber can check before waiting for the event.
    /// </summary>
    public class InitializationManager
    {
        public event EventHandler OnSettingsInitialized;
        public event EventHandler OnApplicationInitialized;
        public event EventHandler OnGUIInitialized;
        public event EventHandler OnGUIFrameRenderedAMomentAgo;
        public event EventHandler OnGUIDisplayed;

        public bool HasSettingsInitialized { get; private set; }
        public bool HasApplicationInitialized { get; private set; }
        public bool HasGUIInitialized { get; private set; }
        public bool HasGUIFrameRenderedAMomentAgo { get; private set; }
        public bool HasGUIDisplayed { get; private set; }

        public void SettingsInitialized()
        {
            if (!HasSettingsInitialized)
            {
                HasSettingsInitialized = true;
                Raise(OnSettingsInitialized);
            }
        }

        public void ApplicationInitialized()
        {
            if (!HasApplicationInitialized)
            {
                HasApplicationInitialized = true;
                Raise(OnApplicationInitialized);
            }
        }

        public void GUIInitialized()
        {
            if (!HasGUIInitialized)
            {
                HasGUIInitialized = true;
                Raise(OnGUIInitialized);
            }
        }

        public void GUIFrameRenderedAMomentAgo()
        {
            if (!HasGUIFrameRenderedAMomentAgo)
            {
                HasGUIFrameRenderedAMomentAgo = true;
                Raise(OnGUIFrameRenderedAMomentAgo);
            }
        }

        public void GUIDisplayed()
        {
            if (!HasGUIDisplayed)
            {
                HasGUIDisplayed = true;
                Raise(OnGUIDisplayed);
            }
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
