namespace meldanix.models.scriptlet.views
{
    /// <summary>
    /// The attributes a scriptlet reads from the element it is rendered in: "width" and "height".
    /// </summary>
    public class ViewAttributes
    {
        public string Get(FormsWebBrowser browser, string name)
        {
            switch (name)
            {
                case "width":
                    return browser.Browser.Size.Width.ToString();
                case "height":
                    return browser.Browser.Size.Height.ToString();
                default:
                    return "";
            }
        }
    }
}
