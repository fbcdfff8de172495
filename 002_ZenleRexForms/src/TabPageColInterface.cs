using ZenleRex.Graphics;
namespace ZenleRex.Forms
{
	/// <summary>
	/// Defines requirements for classes that handle columns for Mac form tab pages.
	/// </summary>
	public interface TabPageColInterface
	{
		/// <summary>
		/// Creates a page from a single TaxFormPage.
		/// </summary>
		/// <param name="name">The col name.</param>
		/// <param name="tfp">TaxFormPage containing the boxes.</param>
		TabPageInterface CreatePage(string name, TaxFormPage tfp);
		/// <summary>
		/// CreatePage used when you have more than one TaxFormPage.
		/// </summary>
		/// <param name="name">Name.</param>
		/// <param name="tps">Tps.</param>
		TabPageInterface CreatePage(string name, TaxFormPage[] tps);
		/// <summary>
		/// Add the specified value.
		/// </summary>
		/// <param name="value">Value to add.</param>
		TabPageInterface Add(TabPageInterface value);
		/// <summary>
		/// Get the specified name.
		/// </summary>
		/// <param name="name">Name key.</param>
		TabPageInterface Get(string name);
		/// <summary>
		/// Get the specified index by index.
		/// </summary>
		TabPageInterface Get(int indx);
		/// <summary>
		/// Updates the language to French or English
		/// </summary>
		/// <param name="isFrensh">If set to <c>true</c> is frensh.</param>
		void UpdateLanguage(bool isFrensh);
		/// <summary>
		/// Remove the specified item.
		/// </summary>
		/// <param name="value">Value.</param>
		void Remove(TabPageInterface value);
		/// <summary>
		/// Remove item by name.
		/// </summary>
		/// <returns><c>true</c>, if remove was successful, <c>false</c> otherwise.</returns>
		/// <param name="name">Item name.</param>
		bool Remove(string name);
		/// <summary>
		/// Gets the count.
		/// </summary>
		/// <value>The count.</value>
		int Count { get; }
	}
}
