namespace ZenleRex.Forms
{
	/// <summary>
	/// Defines requirements for classes we want to get notified when an
	/// event happens in a TabPageInterface or TabPageColInterface.
	/// </summary>
	public interface TabPageCallbackInterface
	{
		/// <summary>
		/// Called when the sender is entered.
		/// </summary>
		/// <param name="sender">Sender.</param>
		void OnEnter (object sender);
		/// <summary>
		/// Called when the sender gets the focus.
		/// </summary>
		/// <param name="sender">Sender.</param>
		void OnGotFocus (object sender);
		/// <summary>
		/// Repaint the specified sender.
		/// </summary>
		/// <param name="sender">Sender.</param>
		void OnRepaint (object sender);
	}
}
