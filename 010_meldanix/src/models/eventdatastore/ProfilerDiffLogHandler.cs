/*
 * Collects device differences reported through the IProfilerDiffLogHandler callbacks into three
 * dictionaries keyed by ChangeType: general device changes, startup-process changes and service
 * changes. HandleChange records one Change per accepted device, and HandlePropertyChange attaches
 * property differences to the newest Changed entry or, for the services table, diffs the old and
 * new tables into service changes. Finished then strips operating-system entries out of Changes
 * and turns their startup-process data into StartupProcessChanges. The handler depends on call
 * order: property changes must come after the device change they belong to, and Finished must come
 * last. Each callback returns early once the optional BackgroundWorker has a cancellation pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Management;
using System.ComponentModel;
using asapi;
using meldanix.models.properties;

namespace meldanix.models.eventdatastore
{
    public class ProfilerDiffLogHandler : IProfilerDiffLogHandler
    {
        /// <summary>
        /// When false, recorded changes keep the empty Properties dictionary created by Change, so
        /// Finished finds no startup-process data for added or removed devices.
        /// </summary>
        private readonly bool saveProps;
        /// <summary>
        /// Set by HandleChange so that property changes following a filtered-out device are dropped
        /// instead of being attached to an earlier change.
        /// </summary>
        private bool ignoreNextPropertyChange;

        /// <summary>
        /// An empty list means every device type is accepted; see ShouldHandleChange.
        /// </summary>
        private readonly List<string> requestedDeviceTypes;

        public Dictionary<ChangeType, List<Change>> Changes { get; private set; }
        public Dictionary<ChangeType, List<Change>> StartupProcessChanges { get; private set; }
        public Dictionary<ChangeType, List<Change>> ServicesChanges { get; private set; }

        /// <summary>
        /// May be null; it is only checked for CancellationPending.
        /// </summary>
        private readonly BackgroundWorker backgroundWorker;

        public ProfilerDiffLogHandler(bool saveProperties, List<string> deviceTypes, BackgroundWorker bgw)
        {
            
            Changes = new Dictionary<ChangeType, List<Change>>();
            StartupProcessChanges = new Dictionary<ChangeType, List<Change>>();
            ServicesChanges = new Dictionary<ChangeType, List<Change>>();
            // Creates a list for every ChangeType in all three dictionaries up front, so later
            // code can index them by any enum value without checking for a missing key.
            foreach (ChangeType t in Enum.GetValues(typeof(ChangeType)))
            {
                Changes.Add(t, new List<Change>());
                StartupProcessChanges.Add(t, new List<Change>());
                ServicesChanges.Add(t, new List<Change>());
            }

            saveProps = saveProperties;
            requestedDeviceTypes = deviceTypes;
            backgroundWorker = bgw;
        }


        /// <summary>
        /// Compares against the localized labels, so the incoming text must use the same
        /// localization; any other text maps to the enum's zero value, default(ChangeType).
        /// </summary>
        private static ChangeType MapStringToChangeType(string changeType)
        {
            if (changeType == MeldanixLocalization.GetString("profilerlog.device.removed"))
            {
                return ChangeType.Removed;
            }
            else if (changeType == MeldanixLocalization.GetString("profilerlog.device.added"))
            {
                return ChangeType.Added;
            }
            else if (changeType == MeldanixLocalization.GetString("profilerlog.device.changed"))
            {
                return ChangeType.Changed;
            }
            return default(ChangeType);
        }

        #region IProfilerDiffLogHandler Members


        public bool ShouldHandleChange(string deviceTypeName)
        {
            // Device type "Service" is always rejected; service changes in this class come only
            // from the ServicesTable diff in HandlePropertyChange. Otherwise an empty request list
            // accepts every type.
            return (deviceTypeName != "Service" && (
                requestedDeviceTypes.Count == 0 || requestedDeviceTypes.Contains(deviceTypeName)));
        }

        public void HandleChange(string changeType, string deviceTypeName, string deviceName, Dictionary<string, PropertyNameValuePair> properties)
        {
            // A cancelled run returns before ignoreNextPropertyChange is updated, so the flag
            // keeps its previous value.
            if (backgroundWorker != null && backgroundWorker.CancellationPending)
            {
                return;
            }

            if (!ShouldHandleChange(deviceTypeName))
            {
                ignoreNextPropertyChange = true;
                return;
            }
            else
            {
                ignoreNextPropertyChange = false;
            }

            // convert changeType from a string to a ChangeType enum
            ChangeType t = MapStringToChangeType(changeType);

            // create a new change
            Change c = new Change(t, deviceTypeName, deviceName);
            
            // only handle the properties if we need to
            if (saveProps)
            {
                // Copies the entries into a new dictionary, so later changes to the caller's
                // dictionary don't alter the saved one; the PropertyNameValuePair objects
                // themselves are shared.
                c.Properties = new Dictionary<string, PropertyNameValuePair>(properties);
            }
            // Indexing is safe because the constructor added a list for every ChangeType.
            Changes[t].Add(c);
        }

        public void HandlePropertyChange(string propertyKey, string propertyName, Value oldProperty, Value newProperty)
        {
            if (backgroundWorker != null && backgroundWorker.CancellationPending)
            {
                return;
            }

            // The services table is handled entirely here and returns early, so it is never
            // attached to a device change.
            if (propertyKey == "ServicesTable" && propertyName == "Services")
            {
                // Both values must be tables; otherwise nothing is recorded.
                if (oldProperty.getType().operatorNotEquals(DataType.TABLE()) ||
                    newProperty.getType().operatorNotEquals(DataType.TABLE()))
                {
                    return;
                }


                Table newT = newProperty.toTable();
                Table oldT = oldProperty.toTable();
                Table newItems = new Table();
                Table deletedItems = new Table();
                TableList modItemsList = new TableList();

                // Fills newItems, deletedItems and modItemsList from comparing the new table
                // against the old one; the returned flag is not used below.
                bool tableChanged = newT.diffAgainst(oldT, newItems, deletedItems, modItemsList, 1);

                // Starts at row 1, skipping row 0; column 0 of each row supplies the service name.
                for (ushort i = 1; i < newItems.getRows(); i++)
                {
                    string name = newItems.getCell(i, 0).getValue().toString();
                    Change c = new Change(ChangeType.Added, "Service", name);
                    ServicesChanges[ChangeType.Added].Add(c);
                }

                for (ushort i = 1; i < deletedItems.getRows(); i++)
                {
                    string name = deletedItems.getCell(i, 0).getValue().toString();
                    Change c = new Change(ChangeType.Removed, "Service", name);
                    ServicesChanges[ChangeType.Removed].Add(c);
                }

                // Each modified item is its own table: cell (1,0) gives the service name, row 0
                // holds column names, row 1 the old values and row 2 the new values, read from
                // column 1 onward.
                for (ushort i = 0; i < modItemsList.size(); i++)
                {
                    string name = modItemsList.getIndex(i).getCell(1, 0).getValue().toString();
                    Change c = new Change(ChangeType.Changed, "Service", name);
                    ServicesChanges[ChangeType.Changed].Add(c);

                    for (ushort j = 1; j < modItemsList.getIndex(i).getCols(); j++)
                    {
                        string propName = modItemsList.getIndex(i).getCell(0, j).getValue().toString();
                        Value oldPropValue = new Value(modItemsList.getIndex(i).getCell(1, j).getValue());
                        Value newPropValue = new Value(modItemsList.getIndex(i).getCell(2, j).getValue());

                        // A property change is kept only when the string forms differ, so a
                        // service can end up as Changed with no property changes.
                        if (oldPropValue.toString() != newPropValue.toString())
                        {
                            // Every service property change uses the literal key "PropertyKey".
                            PropertyChange propertyChange = new PropertyChange("PropertyKey", propName, oldPropValue, newPropValue);
                            c.PropertyChanges.Add(propertyChange);
                        }
                    }
                }
                return;
            }

            // Attaches to the last entry in the Changed list, the most recent device recorded as
            // Changed, even if the latest HandleChange produced an Added or Removed entry; when
            // there are no Changed entries yet, the property change is dropped.
            if (!ignoreNextPropertyChange)
            {
                int numChanges = Changes[ChangeType.Changed].Count;
                if (numChanges > 0)
                {
                    Changes[ChangeType.Changed][numChanges - 1].PropertyChanges.Add(
                        new PropertyChange(propertyKey, propertyName, oldProperty, newProperty));
                }
            }
        }

        public void Finished()
        {
            if (backgroundWorker != null && backgroundWorker.CancellationPending)
            {
                return;
            }

            // remove Operating System changes...
            List<Change> toRemove = new List<Change>();
            // Matches are gathered first and removed afterwards, since removing from a list while
            // enumerating it throws InvalidOperationException.
            foreach (List<Change> changes in Changes.Values)
            {
                foreach (Change c in changes)
                {
                    // Operating-system entries are identified by a device type equal to this
                    // localized description.
                    if (c.DeviceType == MeldanixLocalization.GetAlternateString("libMatrix.p5p", "CapabilityImp.OperatingSystem.Description"))
                    {
                        toRemove.Add(c);
                    }
                }
            }
            foreach (Change c in toRemove)
            {
                Changes[c.ChangeType].Remove(c);
                if (c.ChangeType == ChangeType.Changed)
                {
                    // For a changed operating system, each StartupProcessInfo property change is
                    // compared as two lists of process names.
                    foreach (PropertyChange pc in c.PropertyChanges)
                    {
                        List<string> oldProcessList = new List<string>();
                        List<string> newProcessList = new List<string>();

                        if (pc.Key == "StartupProcessInfo")
                        {

                            // convert old list to a list of strings...
                            for (uint i = 0; i < pc.OldValue.stringCount(); i++)
                            {
                                oldProcessList.Add(GetProcessName(pc.OldValue.stringAtIndex(i)));
                            }

                            // convert new list to a list of strings...
                            for (uint i = 0; i < pc.NewValue.stringCount(); i++)
                            {
                                string processName = GetProcessName(pc.NewValue.stringAtIndex(i));
                                newProcessList.Add(processName);
                                
                                // two lists can either indicate an addition/removal or an item that hasnt changed
                                if (oldProcessList.Contains(processName))
                                {
                                    // The name appears in both lists, so one occurrence is
                                    // consumed and counts as unchanged. For example, with old [A,
                                    // B] and new [B, C], B is consumed here, C becomes Added and A
                                    // is left over as Removed.
                                    oldProcessList.Remove(processName);
                                }
                                else
                                {
                                    StartupProcessChanges[ChangeType.Added].Add(new Change(ChangeType.Added, "StartupProcess", processName));
                                }
                            }

                            // Old names never matched by a new entry are reported as removed.
                            foreach (string processName in oldProcessList)
                            {
                                StartupProcessChanges[ChangeType.Removed].Add(new Change(ChangeType.Removed, "StartupProcess", processName));
                            }
                        }
                    }

                }
                else if (c.ChangeType == ChangeType.Removed)
                {
                    // For a removed operating system the saved Properties are read instead; they
                    // are filled only when saveProperties was true.
                    foreach (KeyValuePair<string, PropertyNameValuePair> p in c.Properties)
                    {

                        if (p.Key == "StartupProcessInfo")
                        {
                            // The value is a comma-separated list of name:detail entries; for
                            // example, "Foo.lnk:1, Bar:2" yields Foo and Bar, and an entry with no
                            // ':' is skipped.
                            string[] procInfo = p.Value.Value.Split(',');
                            foreach (string s in procInfo)
                            {
                                string[] processProps = s.Split(':');
                                if (processProps.Length >= 2)
                                {
                                    StartupProcessChanges[ChangeType.Removed].Add(new Change(ChangeType.Removed, "StartupProcess", processProps[0].Replace(".lnk","").Trim()));
                                }
                            }
                        }
                    }
                }
                else if (c.ChangeType == ChangeType.Added)
                {
                    // Mirrors the removed branch, recording each parsed name as an added startup
                    // process.
                    foreach (KeyValuePair<string, PropertyNameValuePair> p in c.Properties)
                    {
                        if (p.Key == "StartupProcessInfo")
                        {
                            string[] procInfo = p.Value.Value.Split(',');
                            foreach (string s in procInfo)
                            {
                                string[] processProps = s.Split(':');
                                if (processProps.Length >= 2)
                                {
                                    StartupProcessChanges[ChangeType.Added].Add(new Change(ChangeType.Added, "StartupProcess", processProps[0].Replace(".lnk", "").Trim()));
                                }
                            }
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Returns the trimmed text before the first ':'; for example, " Foo : 1" gives "Foo". Text
        /// without ':' comes back unchanged, including any surrounding spaces.
        /// </summary>
        private static string GetProcessName(string s)
        {
            if (s.Contains(":"))
            {
                return s.Substring(0, s.IndexOf(":")).Trim();
            }
            return s;
        }

        #endregion
    }
}
