using System;

namespace A {
	public	class BP {
		public	String		A;
		public	String		S;
		public	String		K;
		public	Double		V;
		public	Double		C;
		public	TP			N;

		public	String		W;
		public	String		Q;
		public	Double		L;
		public	Double		R;
		public	Boolean		D;
		public	Double		O;
		public	Double		Z;

		public	Boolean		B;
		public	Double		UE;
		public	Boolean		EE;
		public	Double		YE;
		public	Boolean		ME;
		public	Double		AE;
		public	Double		SE;
		public	Double		XE;
		public	Double		KE;
		public	Double		VE;
		public	Double		JE;
		public	Double		CE;
		public	String		IE;

		public	String		NE;

		public	Boolean		WE;

		public	String		QE;

		public	ZP			RE;
		
		/// <summary>
		/// EE, ME and WE start true. Fields not set here keep zero or false.
		/// </summary>
		public	BP(String first,String second) {
			this.A				= first;
			this.S				= second;
			this.K				= "";
			this.N				= new TP();
			this.L				= this.R=0.0;
			this.O				= this.Z=0.0;
			this.KE				= this.VE=this.JE=this.CE=0.0;
			this.V				= 0.0;
			W					= "";
			Q					=DO.M(2461);
			IE					="";

			NE					="";

			WE					=true;

			QE					="";

			EE					=true;
			ME					=true;

			RE					=new ZP();
		}

		public	static	String[] U={DO.M(4103),DO.M(4114),DO.M(4123),DO.M(4148),DO.M(4169),DO.M(4180),DO.M(4191),DO.M(4202),DO.M(4213),DO.M(4224),DO.M(4235),DO.M(4244),DO.M(4253),DO.M(4274),DO.M(4295)};
		public	static	String[] M={DO.M(4306),DO.M(4323),DO.M(4330),DO.M(4357),DO.M(4374),DO.M(4385),DO.M(4398),DO.M(4411),DO.M(4426),DO.M(4435),DO.M(4446),DO.M(4459),DO.M(4472),DO.M(4495),DO.M(4518)};

		public	TP DE					{get {return this.N;}}

		/// <summary>
		/// Copies source into this object. RE and each HP line are new copies, so later edits to
		/// them in source do not reach this object. C, D, B, SE and XE keep their current values.
		/// source.RE must be non-null.
		/// </summary>
		public	void	GE(BP source) {
			this.A				=source.A;
			this.S				=source.S;
			this.K				=source.K;

			this.NE				=source.NE;

			this.WE				=source.WE;

			this.L				=source.L;
			this.R				=source.R;
			this.V				=source.V;
			this.O				=source.O;
			this.Z				=source.Z;

			this.KE				=source.KE;
			this.VE				=source.VE;
			this.JE				=source.JE;
			this.CE				=source.CE;
			this.UE				=source.UE;
			this.EE				=source.EE;
			this.YE				=source.YE;
			this.ME				=source.ME;
			this.AE				=source.AE;

			this.RE				=source.RE.R();
			
			this.W				=source.W;
			this.Q				=source.Q;
			this.IE				=source.QE;

			// Clearing first keeps repeated calls from appending duplicate lines.
			this.N.Clear();
			for(Int32 n=0;n<source.DE.Count;n++) this.N.U(new HP(source.DE[n].S,source.DE[n].K,source.DE[n].U,source.DE[n].M,source.DE[n].A));
		}
	}
}
