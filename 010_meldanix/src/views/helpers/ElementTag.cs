namespace meldanix.views.helpers
{
    using PelviMex;

	/// <summary>
	/// This is used in places where we are using tags to track actions
	/// on controls.
	/// </summary>
	public class ElementTagWithAction : ISingleActionContainer, IElementInfo
	{
        /// <summary>
        /// Set once in the constructor and never replaced, so a tag always reports the action it
        /// was created with.
        /// </summary>
        private IAction action;

        public ElementTagWithAction(IAction action)
        {
            this.action = action;
        }

        public IAction Action
        {
            get { return action; }
        }
	}

	/// <summary>
	/// This is used in places where we are using tags to track actions
	/// and StringKey values on controls.
	/// </summary>
    public class ElementTagWithActionAndStringKey : ElementTagWithAction, ISingleMELDANIXStringKeyContainer, IElementInfo
	{
        /// <summary>
        /// Stored as given; null or empty keys are not checked here.
        /// </summary>
        private string stringKey;

        public ElementTagWithActionAndStringKey(IAction action, string stringKey)
            : base(action)
        {
            this.stringKey = stringKey;
        }

        public string MELDANIXStringKey
        {
            get { return stringKey; }
        }
    }

	/// <summary>
	/// This is used in places where we are using tags to track parent controls
	/// on controls.
	/// </summary>
	public class ElementTagWithParent
	{
		#region Constructors and Finalizers

		/// <summary>
		/// The parent is held as a plain object and can be reassigned later through the setter.
		/// </summary>
		public ElementTagWithParent(object parent)
		{
			this.Parent = parent;
		}

		#endregion

		#region Public Properties

		public object Parent { get; set; }

		#endregion
	}
}
