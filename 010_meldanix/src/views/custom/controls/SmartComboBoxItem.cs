namespace meldanix.views.custom.controls
{
	
}
