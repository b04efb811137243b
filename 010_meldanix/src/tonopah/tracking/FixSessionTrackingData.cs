using System.Collections.Generic;
using System.Linq;
using PelviMex.AddOn;

namespace meldanix.tonopah.tracking
{
    public class FixSessionTrackingData : IFixSessionData
    {
        //Constructor
        public FixSessionTrackingData(string sessionId)
        {
            this.SessionId = sessionId;
        }

        // Add a collection of Fix data based on what we found from the analysis file.
        public void AddFixData(IEnumerable<IFixData> fixes)
        {
            this.Fixes = fixes;
        }

        //SessionId is the sessionUUID from which all the results were taken. 
        public string SessionId
        {
            get;
            private set;
        }

        // a collection of all the fixes identified. 
        public IEnumerable<IFixData> Fixes
        {
            get;
            private set;
        }

        /// <summary>
        /// Merges fixes from every result into one FixData per fix Id, kept in the order each Id is
        /// first met. With no results the record has session "0" and an empty fix list.
        /// </summary>
        public static FixSessionTrackingData GetTrackingData(IEnumerable<ISoftwareDiagResult> results)
        {
            string sessionUUID = "0";  //Only one session UUID is kept; it is taken from the last result.
            List<IFixData> fixResults = new List<IFixData>(); //This is the function return value
            Dictionary<string, FixData> workingFixes = new Dictionary<string, FixData>(); // This is a list of the fixs as we build the return value. 

            foreach(ISoftwareDiagResult result in results)
            {
                sessionUUID = result.SessionUUID;

                //Gather up the fix results. 
                foreach( IIssue issue in result.GetIssues())
                {
                    foreach (IFixAction fix in issue.GetFixes())
                    {

                        //Adding the FIx, and corresponding IssueKey takes two different things. 
                        // In the first time we encounter a fix, we  adds the Id and Status, other wise
                        // this method is reusing a declared fix, in which case all we want to do is add another issue key. 
                        if (!workingFixes.ContainsKey(fix.Id))
                        {
                            //First time encounting this fix:
                            FixData data = new FixData(fix.Id, fix.Status.ToString(), fix.TimeStamp);
                            // Key, Status and TimeStamp come only from the first occurrence of an
                            // Id. Later occurrences with other values keep these.
                            data.Key = fix.Key;
                            // The list and the dictionary hold the same object, so issue names
                            // added later still show in the returned list.
                            fixResults.Add(data);
                            workingFixes.Add(fix.Id, data);
                            // Fix A under issues X then Y ends with IssueKeys "X,Y". Names are not
                            // de-duplicated, so a repeated pairing is recorded twice.
                            data.AddIssueKeys(new List<string> { issue.Name });

                        }
                        else
                        {
                            // This fix has been seen. Just accumulate another issue key. 
                            FixData data = workingFixes[fix.Id];
                            data.AddIssueKeys(new List<string> { issue.Name });

                        }
                        
                    }
                }
            }

            //Done. Collect and Return
            var returnValue = new FixSessionTrackingData(sessionUUID);
            returnValue.AddFixData(fixResults);

            return returnValue;

        }
    }
}
