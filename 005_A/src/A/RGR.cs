/*
 * Holds the string, int and object values for one record, set by the constructor.
 */
namespace A{
public class RGR
{
	public string K;
	public string Z;
	public string B;
	public string Q;
	public string C;
	public string R;
	public int D;
	public object W;
	public object M;
	public int O;

	public CGR A = CGR.K;
	public BGR S;
	public string N;

	/// <summary>
	/// Arguments are not stored in same-named fields: B goes to D, Q to B and C to S.
	/// </summary>
	public RGR(string K, string Z, int B, string Q, BGR C)
	{
		this.K = K;
		this.Z = Z;
		this.D = B;
		this.S = C;
		this.B = Q;
		this.C = "";
		this.Q = "";
		W = null;
		M = null;
	}

};



}
