namespace meldanix.models.sysinfo.custom
{
    delegate string GetSysinfoPropertyDelegate( string propertyName );

    interface SysinfoGathererInterface
    {
        GetSysinfoPropertyDelegate RunQuery();
    }
    [System.CodeDom.Compiler.GeneratedCodeAttribute( "wsdl", "2.0.50727.42" )]
    public delegate void getDescriptorsCompletedEventHandler(object sender, getDescriptorsCompletedEventArgs e);
    [System.CodeDom.Compiler.GeneratedCodeAttribute( "wsdl", "2.0.50727.42" )]
    public delegate void getBrandFamilyCompletedEventHandler(object sender, getBrandFamilyCompletedEventArgs e);
}
