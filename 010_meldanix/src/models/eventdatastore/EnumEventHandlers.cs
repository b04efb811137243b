namespace meldanix.models.eventdatastore 
{ 
	/// <summary>
	/// Categories reflect a broad grouping of Events
	/// </summary>
	public enum HistoryCategory 
	{
		/// <summary>
		/// Members have no explicit values, so each one's number is its position and inserting or
		/// reordering changes stored or compared values.
		/// </summary>
		HardwareTests,
		SystemChanges,
		CriticalEvents,
		Performance,
		RestorePoints
	};	

	/// <summary>
	/// Represents the Day State for a date
	/// </summary>
	public enum DayState 
	{
		/// <summary>
		/// Declared roughly from least to most severe, so reordering would change any comparison
		/// made on the underlying numbers.
		/// </summary>
		Clear,                  // Day is just blank..nothing in it!
		ScriptletIgnored,		// A bach of scriptlets ran fine, but ignored opportunities for perform actions
		Information,            // Everything looks good...nothing special detected
		Healthy,                // User performed some preventative action to keep their PC in good health
		TestIgnored,			// A bunch of tests ran, but the user chose not to perform an action
		TestInterrupted,		// The test was interrupted (by user or by ending the program)
		Medium,                 // Hardware test found something wrong; but they are not critical
		Critical                // Hardware test found something that needs repairing; really important
	}
}
