namespace meldanix.controllers.actions.driver
{
    /// <summary>
    /// The drivers an install action is to install (ActionFactory.CreateInstallDriversAction).
    /// </summary>
    public interface IDriverInstallConfig
    {
    }
}
