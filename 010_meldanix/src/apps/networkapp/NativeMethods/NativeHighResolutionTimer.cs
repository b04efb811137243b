using System;

namespace meldanix.apps.networkapp.NativeMethods
{
    class NativeHighResolutionTimer
    {
        bool isPerfCounterSupported;
        Int64 frequency;

        /// <summary>
        /// Falls back to millisecond ticks with a frequency of 1000 when the performance counter is
        /// unavailable.
        /// </summary>
        public NativeHighResolutionTimer()
        {
            // read performance counter frequency (Count per second)
            int result = helpers.Win32Interop.QueryPerformanceFrequency(ref frequency);

            // result = 0 means no performance counter supported
            // frequency = 1000 count/s means the counter will be incremented once
            // every ms
            if (result != 0 && frequency != 1000)
                isPerfCounterSupported = true;
            else
                frequency = 1000;
        }

        /// <summary>
        /// Divide the difference of two Value readings by this to get seconds. For example,
        /// 3,000,000 ticks at 1,000,000 per second is 3 s.
        /// </summary>
        public Int64 Frequency
        {
            get { return frequency; }
        }

        public Int64 Value
        {
            get
            {
                Int64 mTickValue = 0;

                if (isPerfCounterSupported)
                {
                    // get ticks
                    helpers.Win32Interop.QueryPerformanceCounter(ref mTickValue);
                    return mTickValue;
                }
                else
                    return System.Environment.TickCount;

            }
        }
    }
}
