namespace PelviMex.View
{
	public enum MELDANIXMessageBoxLook
	{
		INFO,
		WARNING,
		ERROR,
		QUESTION,
		PLAIN,
	}

	public enum MELDANIXMessageBoxOption
	{
		OK,
		OK_CANCEL,
		RETRY_CANCEL,
		YES_NO,
		YES_NO_CANCEL,
		YES_NO_RETRY_CANCEL,
	}

	public enum MELDANIXMessageBoxType
	{
		INPUT,
		CONFIRM,
	}

	/// <summary>
	/// Besides buttons this covers timeout, not set and not available.
	/// </summary>
	public enum MELDANIXMessageBoxReturn
	{
		CANCEL,
		CLOSE,
		NO,
		NOT_AVAILABLE,
		NOT_SET,
		OK,
		RETRY,
		YES,
		TIMEOUT,
	}
}

namespace meldanix.views.windows.messagebox
{
	using PelviMex.View;

	/// <summary>
	/// The input value is used according to the box type.
	/// </summary>
	public interface IMessageBox
	{
		/// <summary>
		/// Returns the button response from the messagebox.
		/// </summary>
		MELDANIXMessageBoxReturn ReturnValue { get; }

		/// <summary>
		/// Returns the user-input value. The use of this value depends on the 
		/// message box type.
		/// </summary>
		string InputValue { get; }
	}
}
