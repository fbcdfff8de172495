namespace ZenleRex.Forms
{
	/// <summary>
	/// Defines requirements TabPages.
	/// </summary>
	public interface TabPageInterface
	{
		/// <summary>
		/// Registers the receiver for this page's enter, focus and repaint notifications, so call
		/// it before relying on those notifications reaching anyone.
		/// </summary>
		void InitCallBack(TabPageCallbackInterface callBack);
		/// <summary>
		/// Gets or sets the tag.
		/// </summary>
		/// <value>The tag.</value>
		object Tag { get; set; }
		/// <summary>
		/// Gets the control.
		/// </summary>
		/// <value>The control.</value>
		object Control { get; }
		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		string Name { get; set; }
		/// <summary>
		/// Gets the title.
		/// </summary>
		/// <value>The title.</value>
		string Title { get; }
		/// <summary>
		/// Sets a value indicating whether this <see cref="ZenleRex.Forms.TabPageInterface"/> is selected.
		/// </summary>
		/// <value><c>true</c> if selected; otherwise, <c>false</c>.</value>
		bool Selected { set; }
		/// <summary>
		/// Pres the reset.
		/// </summary>
		void PreReset();
		/// <summary>
		/// Reset this instance.
		/// </summary>
		void Reset();
	}
}
