using asapi;

namespace meldanix.models.script {
	/// <summary>
	///		This class encapsulates what generally needs to be applied to an asapi.Script for the UI.
	/// </summary>
	public class UIScriptContainer {
		public Script Script { get; set; }
		/// <summary>
		/// Windowed is false unless the four-argument constructor sets it.
		/// </summary>
		public bool Windowed { get; private set; }
		public Device Device { get; private set; }
		public CategoryNode CategoryNode { get; private set; }

		public UIScriptContainer(Script script, Device device, CategoryNode categoryNode, bool windowed) {
			Script = script;
			Device = device;
			CategoryNode = categoryNode;
			Windowed = windowed;
		}

		/// <summary>
		/// Each shorter overload defaults the remaining arguments to null, and the windowed flag to
		/// false.
		/// </summary>
		public UIScriptContainer(Script script) : this(script, null) {}
		public UIScriptContainer(Script script, asapi.Device device) : this(script, device, null) {}
		public UIScriptContainer(Script script, asapi.Device device, asapi.CategoryNode categoryNode) : this(script, device, categoryNode, false) { }
	}
}
