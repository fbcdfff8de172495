using System;

namespace A {
	public	class HP {
		public	Double		U;
		public	Double		M;
		public	Double		A;
		public	String		S;
		public	Int32 		K;

		public	HP() {
			this.U			=0.0;
			this.M			=0.0;
			this.A			=0.0;
			this.S			="";
			this.K	=0;
		}
		/// <summary>
		/// Parameter order differs from field order: text and code come first, then U, M and A.
		/// </summary>
		public	HP(String text,Int32 code,Double first,Double second,Double third) {
			this.U				= first;
			this.M				= second;
			this.A				= third;
			this.S				= text;
			this.K				= code;
		}
	}
}
