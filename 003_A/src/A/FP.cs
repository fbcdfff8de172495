using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace A {
	public	class FP : CollectionBase {
		public	FP() {}

		public	virtual void	U(BP item) {Int32 n=List.Add(item);}

		/// <summary>
		/// The indexer is read-only and exposed as M to other languages. BP items are added through
		/// U.
		/// </summary>
		[IndexerName("M")]
		public	virtual	BP	this[Int32 index]	{get {return (BP)List[index];}}
	}
}
