using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PelviMex.AddOn;

namespace meldanix.tonopah.tracking
{
    /// <summary>
    /// One upload record per fix Id. Only Key can be changed after construction, and IssueKeys only
    /// grows.
    /// </summary>
    public class FixData : IFixData
    {
        // Construtor
        public FixData(string id, string status, DateTime time)
        {
            this.Id = id;
            this.Status = status;
            this.TimeStamp = time;
        }

        // Just adds an IssueKey to the Fix. This is a handy method to have since we 
        // don't have an issue going into this constructor and we should have the 
        // ability to add Issue: Fix relationshops on the fly as we parse the analytics.
        public void AddIssueKeys(IEnumerable<string> keys)
        {
            // Joins this call's keys with commas. With existing "X" and keys {"Y","Z"}, IssueKeys
            // becomes "X,Y,Z".
            StringBuilder builder = new StringBuilder();
            foreach(string key in keys)
            {
                if (builder.Length > 0)
                {
                    builder.Append(',');
                }
                builder.Append(key);
            }

            // The code replaces a null issue key if it exists, and appends the new key with a comma in between 
            // when issue keys are already present. 
            if(IssueKeys == null){
                IssueKeys = "";
            }
            // A separator goes in only when keys are already present, so the first call adds no
            // leading comma.
            if (!String.IsNullOrEmpty(IssueKeys))
            {
                IssueKeys += ",";
            }

            

            IssueKeys += builder.ToString();

            
        }

        // The fix's key.
        public string Key{ get; set; }

        // This is the fix.id 
        public string Id { get; private set; }

        // This is the fix's status
        public string Status { get; private set; }

        // A comma-seperated list of issues that this fix is resolvig (according to the analytics)
        public string IssueKeys { get; private set; }  // easier to keep a string that's comma-seperated for upload in a database. 

        // This is the time stamp of the fix. 
        public DateTime TimeStamp { get; private set; }
        // TimeStamp made read-only, as Fixes can only really have one point in time, if you think about it. 
    }
}
