/*
 * Delegate for moving to a tab, identified by its category id.
 */
using meldanix.controllers.actions;

namespace meldanix.models.messages
{
    public delegate void  ExecuteNavigateToTabDelegate(string categoryId);

}
