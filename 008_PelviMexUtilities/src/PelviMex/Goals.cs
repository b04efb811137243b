using System;

namespace PelviMex
{
    public delegate void GoalEventHandler(IGoal goal);

    public delegate void OnCompleteEventHandler();

    /// <summary>
    /// A point in the program's life (system information gathered, GUI displayed...) that others wait for.
    /// Its id is the full name of its type.
    /// </summary>
    public interface IGoal : IProcessUniqueIdentification
    {
        bool IsComplete { get; }

        event GoalEventHandler Completed;

        /// <summary>
        /// Returns true when the goal is already complete (the handler is then not subscribed and
        /// the caller runs it itself); else subscribes the handler and returns false.
        /// </summary>
        bool IfNotCompleteSubscribe(GoalEventHandler handler, object state = null);
    }

    /// <summary>
    /// Completes a goal: the engine subscribes the goal's completion, or completes it at once when
    /// IsAlreadyCompleted.
    /// </summary>
    public interface IGoalInitializer
    {
        void Subscribe(OnCompleteEventHandler onComplete);

        bool IsAlreadyCompleted { get; }
    }

    public abstract class GoalBase : IGoal
    {
        private bool isComplete;
        private GoalEventHandler completed;

        public virtual string Id
        {
            get { return GetType().FullName; }
        }

        public bool IsComplete
        {
            get { lock (this) { return this.isComplete; } }
        }

        public event GoalEventHandler Completed
        {
            add { lock (this) { this.completed += value; } }
            remove { lock (this) { this.completed -= value; } }
        }

        public bool IfNotCompleteSubscribe(GoalEventHandler handler, object state = null)
        {
            lock (this)
            {
                if (this.isComplete)
                {
                    return true;
                }
                this.completed += handler;
                return false;
            }
        }

        /// <summary>
        /// Completes the goal once and tells every subscriber.
        /// </summary>
        public void OnComplete()
        {
            GoalEventHandler handlers;
            lock (this)
            {
                if (this.isComplete)
                {
                    return;
                }
                this.isComplete = true;
                handlers = this.completed;
                this.completed = null;
            }
            if (handlers != null)
            {
                handlers(this);
            }
        }
    }

    /// <summary>
    /// The one instance of goal T, registered in the core's goals under its type name.
    /// </summary>
    public abstract class GoalBase<T> : GoalBase where T : GoalBase<T>, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (typeof(GoalBase<T>))
                    {
                        if (instance == null)
                        {
                            instance = new T();
                        }
                    }
                }
                return instance;
            }
        }
    }

    /// <summary>
    /// A goal brought with its own initializer (add-on goals); the loader subscribes the initializer.
    /// </summary>
    public abstract class GoalBase<TGoal, TInit> : GoalBase<TGoal>
        where TGoal : GoalBase<TGoal>, new()
        where TInit : IGoalInitializer, new()
    {
    }

    public class SystemInformationGathered : GoalBase<SystemInformationGathered> { }

    public class ApplicationInitialized : GoalBase<ApplicationInitialized> { }

    public class ApplicationExitInitiated : GoalBase<ApplicationExitInitiated> { }

    public class GUIInitialized : GoalBase<GUIInitialized> { }

    public class GUIFrameRenderedAMomentAgo : GoalBase<GUIFrameRenderedAMomentAgo> { }

    public class GUIDisplayed : GoalBase<GUIDisplayed> { }

    public class SettingsInformationInitialized : GoalBase<SettingsInformationInitialized> { }

    public class PreEnumerationCompleted : GoalBase<PreEnumerationCompleted> { }

    public class SystemInformationRealTimeStarted : GoalBase<SystemInformationRealTimeStarted> { }

    public class WarrantyInfoReady : GoalBase<WarrantyInfoReady> { }
}

namespace PelviMex.Loader
{
    /// <summary>
    /// Completed when the loader has read every add-on's metadata (instances, categories).
    /// </summary>
    public class AddOnMetaDataLoaded : GoalBase<AddOnMetaDataLoaded> { }
}
