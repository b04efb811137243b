using System;
using System.Collections.Generic;

using asapi;
using DateTime = System.DateTime;
using meldanix.interfaces;


namespace meldanix.models.script
{    
    // Fortunately, you only need to add any new XXXBackpack class you may create to the BenchmarkBackpack class
    // that was created for you.  If you need to add more to the BenchmarkBackpack class, only do so if the data
    // you need is valid *after* the task has been run.  This is due to the asynchronous interface provided in
    // ASAPI for handling device properties: a callback object passed to TestRunInfo method device() which must
    // have its method handleNewProperty(device, property) called upon for every property that will be added for
    // the device.
    public class BenchmarkBackpack
    {
        /*
         * Define a hash for a test run spec that uniquely identifies the test - used to differentiate
         * multiple instances of the same test (was especially important for the Burn test).
         * 
         * Assumptions that allow us to use this hash:
         * device object lives longer than this hash
         * these test objects live longer than this hash: test
         * script lives longer than the hash: index - the integer index into the test list
         */
        public static string GetTestRunSpecHash(TestRunSpec trs)
        {
            // The script index tells apart the same test run twice on the same device, e.g.
            // "<device>|<test>|3".
            return (trs.device().guid() + "|" + trs.test().guid() + "|" + trs.indexInScript());
        }

        public void AddTestRunSpec(TestRunSpec spec)
        {
            string hash = GetTestRunSpecHash(spec);
            // A repeated spec is ignored, and the first registration keeps its observer and list.
            if (specs.ContainsKey(hash))
            {
                return;
            }
            
            specs.Add(hash, new List<KeyValuePair<string, string>>());
        
            // The observer appends into the list held in specs, so readers of specs see properties
            // as they arrive.
            BenchmarkTestObserver testObserver = new BenchmarkTestObserver(specs[hash]);
            spec.registerTestRunObserver(testObserver);
            testObservers.Add(testObserver);
        }
        
        public Dictionary<string, List<KeyValuePair<string,string> > > specs =
            new Dictionary<string, List<KeyValuePair<string,string> >>();
        
        // Prevent garbage collection of observer objects
        private List<BenchmarkTestObserver> testObservers = new List<BenchmarkTestObserver>();

        private class BenchmarkTestObserver : TestRunObserver
        {
            private DateTime id = DateTime.Now;

            private BenchmarkDeviceObserver deviceObserver;

            public BenchmarkTestObserver(List<KeyValuePair<string,string> > properties)
            {
                deviceObserver = new BenchmarkDeviceObserver(properties);
            }

            public override void handleTestStart(TestRunInfo testRun)
            {
                // Properties are collected only between test start and test finish.
                testRun.device().registerObserver(deviceObserver);
            }

            public override void handleTestFinished(TestRunInfo testRun)
            {
                testRun.device().unRegisterObserver(deviceObserver);
            }
        }
        
        private class BenchmarkDeviceObserver : DeviceObserver
        {
            private DateTime id = DateTime.Now;
            
            private List<KeyValuePair<string,string> > properties;

            public BenchmarkDeviceObserver(List<KeyValuePair<string,string> > properties)
            {
                this.properties = properties;
            }

            public override void handleNewProperty(Device device, DeviceProperty property)
            {
                handleProperty(property);
            }

            public override void handlePropertyChanged(Device device, DeviceProperty newProperty)
            {
                handleProperty(newProperty);
            }
            
            private void handleProperty(DeviceProperty property)
            {
                // Both new and changed properties are appended, so a name can appear several
                // times, in the order received.
                this.properties.Add(new KeyValuePair<string, string>(property.localizedName(), property.value().toString()));
            }
            
        }
    }
}
