/*
 * Holds one person's first and last names, integer SIN, tax processor and a list of child TaxPayer
 * records. The constructor copies its four arguments and starts Children empty. Derives from
 * NSObject.
 */
using System.Collections.Generic;
using ZenleRex.TaxEngine2014;
using MonoMac.ObjCRuntime;
using MonoMac.Foundation;

namespace ElbeNor
{
	public class TaxPayer : NSObject 
	{
		public TaxPayer(string fname, string lname, int sin, TaxProcessor proccesor)
		{

			this.FirstName = fname;
			this.LastName = lname;
			this.SIN = sin;
			this.Processor = proccesor;
			this.Children = new List<TaxPayer>();
		}
		public string FirstName { get; set; }
		public string LastName { get; set; } 
		public int SIN { get; set; }
		public TaxProcessor Processor { get; set; }
		public List<TaxPayer> Children { get; set; } 
	}
}
