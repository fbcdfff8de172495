using System;

namespace A {
	public	class ZP {
		public	Boolean		U;
		public	Double		M;
		public	Boolean		A;
		public	Double		S;
		public	Boolean		K;
		public	Double		V;
		public	Double		C;
		public	Boolean		N;
		public	Double		W;
		public	Boolean		Q;
		public	Double		L;

		public	ZP() {
			this.U			=false;
			this.M			=0.0;
			this.A			=false;
			this.S			=0.0;
			this.K			=false;
			this.V			=0.0;
			this.C			=0.0;
			this.N			=false;
			this.W			=0.0;
			this.Q			=false;
			this.L			=0.0;
		}
		/// <summary>
		/// Copies every field one by one. All fields are value types, so the copy shares no state
		/// with this instance.
		/// </summary>
		public	ZP R() {
			ZP	zp		=new ZP();
			zp.U		=this.U;
			zp.M		=this.M;
			zp.A		=this.A;
			zp.S		=this.S;
			zp.K		=this.K;
			zp.V		=this.V;
			zp.C		=this.C;
			zp.N		=this.N;
			zp.W		=this.W;
			zp.Q		=this.Q;
			zp.L		=this.L;

			return zp;
		}
	}
}
