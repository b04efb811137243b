namespace meldanix.models.properties {
    /// <summary>
    /// Page styles; the numeric values are set explicitly, so new members must not reuse them.
    /// </summary>
    public enum PageStyle {
        default_style=0,
        melvato_cat=1,
        support_center=2,
        inception=3
    } 
}
