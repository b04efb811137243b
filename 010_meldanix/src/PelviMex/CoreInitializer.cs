/*
 * Supplies the core's startup registries, both built in the constructor. The first pairs each goal
 * type with the initializer object for it. The second pairs ICore properties with what fills them:
 * either a parameterless ConstructorInfo, or an object already held by MainController.Instance for
 * the action factory, manager and registry. A consumer must therefore handle both kinds of value.
 * MainController.Instance and its ViewController must already exist when this constructor runs.
 */
namespace PelviMex
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using PelviMex.AddOn;
    using PelviMex.Goal;
    using meldanix.controllers;

    /// <summary>
    /// A default implementation for the ICoreInitializer that provides the classes specified by the proper interfaces
    /// </summary>
    public class CoreInitializer : ICoreInitializer
    {
        public CoreInitializer()
        {
            // All ten goal initializers are instantiated eagerly here, one per goal type.
            this.GoalInitializers = new List<KeyValuePair<Type, IGoalInitializer>>
            {
                new KeyValuePair<Type, IGoalInitializer>(
                    typeof(SystemInformationGathered), new SystemInformationGatheredInitializer()),
                new KeyValuePair<Type, IGoalInitializer>(
                    typeof(ApplicationInitialized), new ApplicationInitializedInitializer()),
                new KeyValuePair<Type, IGoalInitializer>(
                    typeof(ApplicationExitInitiated), new ApplicationExitInitiatedInitializer()),
                new KeyValuePair<Type, IGoalInitializer>(
                    typeof(GUIInitialized), new GUIInitializedInitializer()),
                new KeyValuePair<Type, IGoalInitializer>(
                    typeof(GUIFrameRenderedAMomentAgo), new GUIFrameRenderedAMomentAgoInitializer()),
                new KeyValuePair<Type, IGoalInitializer>(
                    typeof(GUIDisplayed), new GUIDisplayedInitializer()),
                new KeyValuePair<Type, IGoalInitializer>(
                    typeof(SettingsInformationInitialized), new SettingsInformationInitializedInitializer()),
                new KeyValuePair<Type, IGoalInitializer>(
                    typeof(PreEnumerationCompleted), new PreEnumerationCompletedInitializer()),
                new KeyValuePair<Type, IGoalInitializer>(
                    typeof(SystemInformationRealTimeStarted), new SystemInformationRealTimeStartedInitializer()),
                new KeyValuePair<Type, IGoalInitializer>(
                    typeof(WarrantyInfoReady), new WarrantyInfoReadyInitializer()),
            };

            //the first list should remain static throughout life-cycle of executable (this is property types before goals created)
            this.PreGoalPropertyTypes = new List<KeyValuePair<PropertyInfo, object>>
            {
                new KeyValuePair<PropertyInfo, object>(
                    typeof(ICore).GetProperty("Configuration"),
                    typeof(Configuration).GetConstructor(new Type[0])),
                new KeyValuePair<PropertyInfo, object>(
                    typeof(ICore).GetProperty("Internet"),
                    typeof(Internet.Internet).GetConstructor(new Type[0])),
                new KeyValuePair<PropertyInfo, object>(
                    typeof(ICore).GetProperty("Localization"),
                    typeof(meldanix.models.properties.LocalizationObject).GetConstructor(new Type[0])),
                new KeyValuePair<PropertyInfo, object>(
                    typeof(ICore).GetProperty("SystemInformation"),
                    typeof(SystemInformation.SystemInformation).GetConstructor(new Type[0])),
                new KeyValuePair<PropertyInfo, object>(
                    typeof(ICore).GetProperty("ActionFactory"),
                    MainController.Instance.ViewController.ActionFactory),
                new KeyValuePair<PropertyInfo, object>(
                    typeof(ICore).GetProperty("UISynchronization"),
                    typeof(UISynchronization).GetConstructor(new Type[0])),
                new KeyValuePair<PropertyInfo, object>(
                    typeof(ICore).GetProperty("ActionManager"),
                    MainController.Instance.ActionManager),
                new KeyValuePair<PropertyInfo, object>(
                    typeof(ICore).GetProperty("ActionRegistry"),
                    MainController.Instance.ActionRegistry),
                new KeyValuePair<PropertyInfo, object>(
                    typeof(ICore).GetProperty("AddOnInformations"),
                    typeof(AddOnInformations).GetConstructor(new Type[0])),
                new KeyValuePair<PropertyInfo, object>(
                    typeof(ICore).GetProperty("UIFramework"),
                    typeof(View.UIFrameworkPresentation).GetConstructor(new Type[0])),
                new KeyValuePair<PropertyInfo, object>(
                    typeof(ICore).GetProperty("VersionInformation"),
                    typeof(VersionInformation.VersionInformation).GetConstructor(new Type[0])),
                new KeyValuePair<PropertyInfo, object>(
                    typeof(ICore).GetProperty("Application"),
                    typeof(meldanix.core.application.Application).GetConstructor(new Type[0])),
                new KeyValuePair<PropertyInfo, object>(
                    typeof(ICore).GetProperty("DataStore"),
                    typeof(DataStore.DataStore).GetConstructor(new Type[0])),
            };
        }

        /// <summary>
        /// Assigned once in the constructor; the private setter blocks outside replacement.
        /// </summary>
        public IEnumerable<KeyValuePair<PropertyInfo, object>> PreGoalPropertyTypes
        {
            get; private set;
        }

        public IEnumerable<KeyValuePair<Type, IGoalInitializer>> GoalInitializers
        {
            get; private set;
        }

        public IEnumerable<KeyValuePair<PropertyInfo, object>> PostGoalPropertyTypes
        {
            // Reading this property always throws NotImplementedException.
            get { throw new NotImplementedException(); }
        }

        public ILog GetLogger(Type type)
        {
            // Hands out a logger from GetNewLogger on each call; the result is not cached here.
            return meldanix.interfaces.MeldanixLog.GetNewLogger(type);
        }
    }
}
