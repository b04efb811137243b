/*
 * Goal type whose completion comes from BackupInfoReadyInitializer, either when the install path
 * is found or when system information gathering finishes.
 */
namespace PelviMex.AddOns.Jaldalix.Goal
{
    public class BackupInfoReady : GoalBase<BackupInfoReady, BackupInfoReadyInitializer>
    {
    }
}
