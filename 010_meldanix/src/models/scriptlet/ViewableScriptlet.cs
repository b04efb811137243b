namespace meldanix.models.scriptlet
{
    /// <summary>
    /// A scriptlet handed to a view to be shown.
    /// </summary>
    public class ViewableScriptlet
    {
        private ViewableScriptlet(Scriptlet scriptlet)
        {
            Scriptlet = scriptlet;
        }

        public Scriptlet Scriptlet { get; private set; }

        public string Name
        {
            get { return Scriptlet.Name; }
        }

        /// <summary>
        /// Makes the given view the one that shows the scriptlet; null detaches it.
        /// </summary>
        public void SetView(ScriptletDisplayer view)
        {
            Scriptlet.ScriptletController.View = view;
        }

        public static ViewableScriptlet CompleteScriptletConversion(Scriptlet scriptlet)
        {
            return scriptlet == null ? null : new ViewableScriptlet(scriptlet);
        }
    }
}
