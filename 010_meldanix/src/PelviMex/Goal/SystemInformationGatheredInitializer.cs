/*
 * Completes the goal when the EnumerationManager raises OnEnumerationFinished; IsAlreadyCompleted
 * does not read a flag but compares MachineEnumeratedState with EnumerationState.ENUMERATED_STATE
 * to tell whether enumeration has already happened.
 */
namespace PelviMex.Goal
{
    using meldanix.controllers;

    public class SystemInformationGatheredInitializer : IGoalInitializer
    {
        public void Subscribe(OnCompleteEventHandler onComplete)
        {
            MainController.Instance.EnumerationManager.OnEnumerationFinished += (a, c) => onComplete();
        }

        public bool IsAlreadyCompleted
        {
            get
            {
                return MainController.Instance.EnumerationManager.MachineEnumeratedState
                    == meldanix.interfaces.EnumerationState.ENUMERATED_STATE;
            }
        }
    }
}
