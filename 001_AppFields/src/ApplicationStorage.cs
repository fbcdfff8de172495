using System;

namespace App.Fields
{
	public static class ApplicationStorage
	{
		/// <summary>
		/// The folder the program runs from; the report templates lie under its FormsManager folder.
		/// </summary>
		public static string InstallDir
		{
			get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/'); }
		}
	}
}
