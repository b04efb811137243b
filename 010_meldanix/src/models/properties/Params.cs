using System;
using System.Collections.Generic;

namespace meldanix.models.properties
{
    [Serializable]
    public class Params : Dictionary<String, String>
    {
        public Params()
        {
        }

        /// <summary>
        /// Create a hashmap that is based on the first half of the args being the name and the
        /// second half of the args being the values. This is a helper constructor for when you just
        /// need to form a simple { "key" : "value" } params setup
        /// </summary>
        /// <param name="args"></param>
        public Params(params string[] args)
        {
            // Pairs are read as key, value. With an odd count the last item is ignored, for
            // example ("a","1","b") gives {a:1}. A repeated key throws from Dictionary.Add.
            for (int i = 0; i < args.Length - 1; i += 2)
            {
                this.Add(args[i], args[i + 1]);
            }
        }
    }
}
