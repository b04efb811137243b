namespace meldanix.models.scriptlet.loader
{
    /// <summary>
    /// A displayer that hands trigger changes to a delegate, and to the wrapped displayer if any.
    /// </summary>
    public class TriggerChangeDisplayFacade : ScriptletDisplayer
    {
        private readonly ScriptletDisplayer displayer_;
        private readonly TriggerValueChangeDelegate onTriggerChanged_;

        public TriggerChangeDisplayFacade(ScriptletDisplayer displayer, TriggerValueChangeDelegate onTriggerChanged)
        {
            displayer_ = displayer;
            onTriggerChanged_ = onTriggerChanged;
        }

        public void ScriptletTriggerValueChanged(object scriptlet, bool newValue)
        {
            if (onTriggerChanged_ != null)
            {
                onTriggerChanged_((Scriptlet)scriptlet, newValue);
            }
            if (displayer_ != null)
            {
                displayer_.ScriptletTriggerValueChanged(scriptlet, newValue);
            }
        }

        public string GetWebPageContentsForDebugging()
        {
            return displayer_ == null ? "" : displayer_.GetWebPageContentsForDebugging();
        }
    }
}
