using meldanix.controllers;
using PelviMex;

    namespace meldanix.models
    {
        namespace properties
        {
            /// <summary>
            /// Class to determine whether running with user settings for the first time.
            /// </summary>
            public class FirstRun
            {
                private static FirstRun instance__;
                /// <summary>
                /// Created lazily under the lock, so the constructor runs once per process and its
                /// setting writes happen only once.
                /// </summary>
                private static FirstRun instance
                {
                    get
                    {
                        lock (locker)
                        {
                            if (instance__ == null)
                            {
                                instance__ = new FirstRun();
                            }
                        }
                        return instance__;
                    }
                }

                // accessor for first run
                public static bool IsFirstRun()
                {
                    return instance.isFirstRun;
                }

                public static bool IsFirstRunOrNewInstall()
                {
                    // A new install is reported even when the first-run flag has already been
                    // cleared.
                    return instance.isFirstRun || instance.isNewInstall;
                }

                // keep read only so that it cannot be set to false if previously set to true. 
                private readonly bool isFirstRun;
                private readonly bool isNewInstall;

                // constructor
                private FirstRun()
                {
                    /***********
                     * isFirstRun
                     * *********/
                    // a run is first run if we are not running in the background monitor environmen
                    bool notBackgroundMonExecution = !MainController.Instance.CommandLineManager.HasGivenOption("backgroundmon") &&
                                                     !MainController.Instance.CommandLineManager.HasGivenOption("silentenumeration");

                    // A missing setting counts as a first run, so a fresh data store reports a
                    // first run.
                    if (!UserSetting.IS_FIRST_RUN.Exists || UserSetting.IS_FIRST_RUN.BoolValue)
                    {
                        isFirstRun = true;
                        // Background runs still report a first run but leave the flag set, so the
                        // next interactive run also sees a first run.
                        if (notBackgroundMonExecution)
                        {
                            UserSetting.IS_FIRST_RUN.BoolValue = false;
                        }
                    }


                    /**************
                     * isNewInstall
                     * ***********/
                    string pgScriptProductVersion = RegistrySetting.PRODUCT_VERSION;
                    if (string.IsNullOrEmpty(pgScriptProductVersion))
                    {
                        pgScriptProductVersion = "0.0.0.0";
                    }

                    // now check the last run product version
                    if (!UserSetting.LAST_RUN_PRODUCT_VERSION.Exists || UserSetting.LAST_RUN_PRODUCT_VERSION.StringValue != pgScriptProductVersion)
                    {
                        isNewInstall = true;
                    }

                    // process the settings
                    if (notBackgroundMonExecution)
                    {
                        // Recording the version only outside background runs keeps the new-install
                        // state for the next interactive run.
                        UserSetting.LAST_RUN_PRODUCT_VERSION.StringValue = pgScriptProductVersion;
                    }
                }

                private static readonly object locker = new object();
            }
        }
}
