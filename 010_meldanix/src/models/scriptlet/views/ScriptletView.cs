namespace meldanix.models.scriptlet.views
{
    /// <summary>
    /// A view showing several scriptlets, all of which can be shown in another style at once.
    /// </summary>
    public interface ScriptletView
    {
        void ResizeAllScriptlets(DisplayStyle newStyle);
    }
}
