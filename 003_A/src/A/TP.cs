using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace A {
	public	class TP : CollectionBase {
		public	TP() {}

		public	virtual void	U(HP item) {Int32 n=List.Add(item);}

		/// <summary>
		/// The indexer is read-only and exposed as M to other languages. Items are added through U.
		/// </summary>
		[IndexerName("M")]
		public	virtual	HP	this[Int32 index]	{get {return (HP)List[index];}}
	}
}
