/*
 * Holds a category key and a priority, both fixed at construction, together with a status that
 * callers may change afterwards.
 */
using System;
using PelviMex.AddOn;

namespace meldanix.models.alerts
{
    class ScriptletCategoryResult
    {
        private String key;
        private ActionItemStatus ais;

        public ScriptletCategoryResult(string keyName, ActionItemStatus code, double priority)
        {
            key = keyName;
            ais = code;
            Priority = priority;
        }


        public string Key
        {
            get { return key; }
        }

        public ActionItemStatus Status
        {
            get { return ais; }
            set { ais = value; }
        }

        public double Priority { get; private set; }
    }
}
