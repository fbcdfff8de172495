using ZenleRex.TaxEngine2014;

namespace ZenleRex.Forms
{
	/// <summary>
	/// The form set of a return of that province: the part holds no provincial form registry
	/// for it (only Quebec's), so the set has no forms and uses the common T1 pages.
	/// </summary>
	public class ZenleRexOnForms : ZenleRexProvForms
	{
		private readonly ZenleRexForm[] forms = new ZenleRexForm[0];

		public ZenleRexOnForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
			: base(taxEngine, tabG, deviceWidth, deviceHeight)
		{
		}

		public override ZenleRexForm[] AllForms
		{
			get { return forms; }
		}
	}

	/// <summary>The form set of a return of that province; no forms (see ZenleRexOnForms).</summary>
	public class ZenleRexABForms : ZenleRexProvForms
	{
		private readonly ZenleRexForm[] forms = new ZenleRexForm[0];

		public ZenleRexABForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
			: base(taxEngine, tabG, deviceWidth, deviceHeight)
		{
		}

		public override ZenleRexForm[] AllForms
		{
			get { return forms; }
		}
	}

	/// <summary>The form set of a return of that province; no forms (see ZenleRexOnForms).</summary>
	public class ZenleRexBCForms : ZenleRexProvForms
	{
		private readonly ZenleRexForm[] forms = new ZenleRexForm[0];

		public ZenleRexBCForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
			: base(taxEngine, tabG, deviceWidth, deviceHeight)
		{
		}

		public override ZenleRexForm[] AllForms
		{
			get { return forms; }
		}
	}

	/// <summary>The form set of a return of that province; no forms (see ZenleRexOnForms).</summary>
	public class ZenleRexNLForms : ZenleRexProvForms
	{
		private readonly ZenleRexForm[] forms = new ZenleRexForm[0];

		public ZenleRexNLForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
			: base(taxEngine, tabG, deviceWidth, deviceHeight)
		{
		}

		public override ZenleRexForm[] AllForms
		{
			get { return forms; }
		}
	}

	/// <summary>The form set of a return of that province; no forms (see ZenleRexOnForms).</summary>
	public class ZenleRexPEIForms : ZenleRexProvForms
	{
		private readonly ZenleRexForm[] forms = new ZenleRexForm[0];

		public ZenleRexPEIForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
			: base(taxEngine, tabG, deviceWidth, deviceHeight)
		{
		}

		public override ZenleRexForm[] AllForms
		{
			get { return forms; }
		}
	}

	/// <summary>The form set of a return of that province; no forms (see ZenleRexOnForms).</summary>
	public class ZenleRexNSForms : ZenleRexProvForms
	{
		private readonly ZenleRexForm[] forms = new ZenleRexForm[0];

		public ZenleRexNSForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
			: base(taxEngine, tabG, deviceWidth, deviceHeight)
		{
		}

		public override ZenleRexForm[] AllForms
		{
			get { return forms; }
		}
	}

	/// <summary>The form set of a return of that province; no forms (see ZenleRexOnForms).</summary>
	public class ZenleRexNBForms : ZenleRexProvForms
	{
		private readonly ZenleRexForm[] forms = new ZenleRexForm[0];

		public ZenleRexNBForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
			: base(taxEngine, tabG, deviceWidth, deviceHeight)
		{
		}

		public override ZenleRexForm[] AllForms
		{
			get { return forms; }
		}
	}

	/// <summary>The form set of a return of that province; no forms (see ZenleRexOnForms).</summary>
	public class ZenleRexMBForms : ZenleRexProvForms
	{
		private readonly ZenleRexForm[] forms = new ZenleRexForm[0];

		public ZenleRexMBForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
			: base(taxEngine, tabG, deviceWidth, deviceHeight)
		{
		}

		public override ZenleRexForm[] AllForms
		{
			get { return forms; }
		}
	}

	/// <summary>The form set of a return of that province; no forms (see ZenleRexOnForms).</summary>
	public class ZenleRexSKForms : ZenleRexProvForms
	{
		private readonly ZenleRexForm[] forms = new ZenleRexForm[0];

		public ZenleRexSKForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
			: base(taxEngine, tabG, deviceWidth, deviceHeight)
		{
		}

		public override ZenleRexForm[] AllForms
		{
			get { return forms; }
		}
	}

	/// <summary>The form set of a return of that province; no forms (see ZenleRexOnForms).</summary>
	public class ZenleRexNWTForms : ZenleRexProvForms
	{
		private readonly ZenleRexForm[] forms = new ZenleRexForm[0];

		public ZenleRexNWTForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
			: base(taxEngine, tabG, deviceWidth, deviceHeight)
		{
		}

		public override ZenleRexForm[] AllForms
		{
			get { return forms; }
		}
	}

	/// <summary>The form set of a return of that province; no forms (see ZenleRexOnForms).</summary>
	public class ZenleRexYTForms : ZenleRexProvForms
	{
		private readonly ZenleRexForm[] forms = new ZenleRexForm[0];

		public ZenleRexYTForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
			: base(taxEngine, tabG, deviceWidth, deviceHeight)
		{
		}

		public override ZenleRexForm[] AllForms
		{
			get { return forms; }
		}
	}

	/// <summary>The form set of a return of that province; no forms (see ZenleRexOnForms).</summary>
	public class ZenleRexNUForms : ZenleRexProvForms
	{
		private readonly ZenleRexForm[] forms = new ZenleRexForm[0];

		public ZenleRexNUForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
			: base(taxEngine, tabG, deviceWidth, deviceHeight)
		{
		}

		public override ZenleRexForm[] AllForms
		{
			get { return forms; }
		}
	}
}
