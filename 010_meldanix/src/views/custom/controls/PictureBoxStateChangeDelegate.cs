/*
 * Handler signature for state changes that are raised with DynamicPictureBoxEventArgs.
 */
namespace meldanix.views.custom.controls {
    public delegate void StateChangeDelegate(object sender, DynamicPictureBoxEventArgs e);
}
