using System;

namespace A {
	internal	class AssemblyInfoAttribute : Attribute {
		/// <summary>
		/// The constructor discards its text, so the attribute carries no data.
		/// </summary>
		public	AssemblyInfoAttribute(String text) {}
	}
}
