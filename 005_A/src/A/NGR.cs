using System;
using System.Collections.Generic;
using System.Data;

using System.Collections.Specialized;
using System.Resources;

using ZenleRex.TaxEngine2014;
using ZenleRex.TaxEngine2014.TaxDataRep;


namespace A{
/// variables for each tax file being edited
public static class NGR
{
	public delegate void GGR(object sender, string toForm);

	public delegate void MGR(object sender, string Msg, DPC sev);
	public delegate void EGR(object sender, string Msg, DPC sev);
	public delegate void AGR(object sender);

	public delegate void HGR(object sender);
	public delegate void SGR(object sender);
	public delegate void IGR(object sender);
	public delegate void TGR(object sender, string filename);
	public delegate void PGR(object sender);

	/// <summary>
	/// Slot index equals RMR.PK; freed slots hold the shared dummy B rather than being removed, so
	/// indices stay stable.
	/// </summary>
	private static List<RMR> K = new List<RMR>();	
	private static RMR B = RMR.IK();
	private static StringCollection Q = null;
	private static StringCollection C = null;
	
	public static WGR R = null;
	
	public static YGR D = YGR.K; // the default

	private static RMR Z;
	private static bool O = false;
	
	/// <summary>
	/// Unused in the recent-file code below, which always reads and writes four entries.
	/// </summary>
	public static int W = 3;	// how many previous paths to remember
	
	// pagenum maximum and basic value
	public static int M = 1;
	private static int A = 1;
	
	/// <summary>
	/// Plain static flag with no locking.
	/// </summary>
	public static bool DK 
	{
		get { return O; } 
		set { O = value; }
	}
	
	/// <summary>
	/// Key code (i.e. name of client file - policies in use).
	/// </summary>
	public static string FK 
	{
		get 
		{ 
			if (R == null) { throw new Exception(DER.Z(1294361)); }
			return R.K;
		} 
	}

	public static string YK
	{
		get
		{ 
			if (R == null) { throw new Exception(DER.Z(1294361)); }
			return R.Z; 
		}
	}

	/// <summary>
	/// True only for one letter followed by four digits, e.g. "A1234"; throws like FK when no file
	/// is open.
	/// </summary>
	public static bool WK
	{
		get
		{
            string key_code = FK;

			if (string.IsNullOrEmpty(key_code)
			|| key_code.Length != 5)
			{
				return false;
			}
            char[] stArray = key_code.ToCharArray();

			if (!char.IsLetter(stArray[0])) 
			{
				return false;
			}

			for (int j=1; j<stArray.Length; j++) 
			{
				if (!char.IsDigit(stArray[j])) 
				{
					return false;
				}
			}
			return true;
		}
	}
	
	public static string GK
	{ 
		get { return FK; } 
	}

	public static string MK
	{  get { return YK; } }
	

	public static string EK
	{	
		get 
		{ 
			if (R == null) { throw new Exception(DER.Z(1294361)); }
			return R.B; 
		} 
	}
	
	public static bool AK 
	{ 
		get { return R == null; } 
	}


	public static OGR HK 
	{ 
		get 
		{ 
			if (R == null) { return OGR.K; }
			return R.R; 
		} 
	}
	
	/// how should Basic be shown on the form ?
	public static OGR IK 
	{ 
		get 
		{ 
			if (R == null) { return OGR.K; }
			if (R.R == OGR.B) { return OGR.Z; }
			return R.R;
		} 
	}

	/// <summary>
	/// True only for Windows NT version 6.0.
	/// </summary>
	public static bool TK() 
	{
		System.OperatingSystem osInfo = System.Environment.OSVersion;
		
		if (osInfo.Platform == System.PlatformID.Win32NT)
		{
			if (osInfo.Version.Major == 6)
			{
				if (osInfo.Version.Minor == 0) 
				{
					// Vista or SP 2008
					return true;
				}
				return false;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// For making the database 'pagenum' items unique.
	/// </summary>
	public static int PK 
	{
		get {
			M = A; 
			return A++;
		}
		set {
			M = 0;
			A = value;
		}
	}
	
	
	/// <summary>
	/// How many values should be shown when displaying grids?
	/// </summary>
	public static int NK 
	{
		get { return W; }
		set { W = value; }
	}


	public static int JK 
	{ 
		get 
		{ 
			if (R == null) { throw new Exception(DER.Z(1294361)); }
			return R.D; 
		} 
	}

	
	/// <summary>
	/// Generate a 16 character string name for this taxfile.
	/// </summary>
	public static string UK
	{
		get
		{
			DateTime dt = DateTime.Now;
			string S1 = RMR.B.Substring(2);
			
			string S2 = dt.Month.ToString(DER.Z(1211559));
			string S3 = dt.Day.ToString(DER.Z(1211559));
			if (S3.Length != 1)
			{
				// Only reached for day 16 to 31, giving indices 0 to 15.
				S3 = S[dt.Day-16];
			}

			string S4 = dt.Hour.ToString(DER.Z(1211559));
			if (S4.Length != 1)
			{
				S4 = S[dt.Hour-16];
			}

			// Up to 3599 plus N, so this field can run past three digits and make the name longer.
			int i = dt.Second+dt.Minute*60+N;
			string S5 = i.ToString(DER.Z(1211559));
			return S1+S2+S3+S4+S5.PadLeft(3,'0');
		}
	}


	/// <summary>
	/// Changing N changes names made within the same hour.
	/// </summary>
	public static int VK 
	{
		get { return N; }
		set { N = value; }
	}


	private static string[] S = {
		DER.Z(271), DER.Z(58248), DER.Z(58292), DER.Z(58305), DER.Z(1211535), 
		DER.Z(1211538), DER.Z(1210768),
			 DER.Z(6685), DER.Z(22303), DER.Z(1211541), DER.Z(1211544),
		DER.Z(1211547), DER.Z(6688), DER.Z(7263), DER.Z(1211550), DER.Z(1211553), 
		DER.Z(1211556), DER.Z(1211559), DER.Z(3044), DER.Z(1211562),
		};
			
	// extra time value in generating name (internal use only)
	private static int N = 0;

	
	// For debugging.  There are ZBA.ZZ() calls in the Main thread,
	//  the MCB thread and in TaxGrids.  A series of updates can be procesed
	//  by the Main thread and its calls to STT ZZ() while a MCB thread update
	//  is idle and waiting.  When the MCB thread gets time, it can redo
	//  the updates, undoing what main did.  This flag can 
	//  disable MCB's updates, setting them to be lost.
	public static bool U = false;

	/// <summary>
	/// Event to set the current form visible.
	/// </summary>
	public static event GGR L;

	
	// - - Notify the main thread of certain user input 
	//  (i.e. ask the main thread to call STTZ() )
	public static event MGR V;
	public static event EGR XK;
	public static event AGR KK;
	public static event HGR ZK;

	// - - ask main to do ZB's ZPK when displaying a screen.
	// calls STT.ZC() for show screen type events
	public static event SGR BK;
	public static event IGR QK;
	public static event TGR CK;

	// notify main of changes done in ZGR, but not elsewhere ...
	public static event PGR RK;
	
	/// <summary>
	/// Each raiser checks for null so that firing with no subscribers does nothing.
	/// </summary>
	public static void XZ(object sender)
	{
		if (RK != null) { RK(sender); }
	}
	
	public static void KZ(object sender, string S)
	{
		if (CK != null) { CK(sender, S); }
	}
	
	public static void BZ(object sender)
	{
		if (ZK != null) { ZK(sender); }
	}
	public static void QZ(object sender)
	{
		if (BK != null) { BK(sender); }
	}
	public static void CZ(object sender)
	{
		if (QK != null) { QK(sender); }
	}
	
	

	public static void RZ(object sender, string toForm)
	{
		if (L != null) { L(sender, toForm); }
	}


	
	// Note that ZBH() and ZBB() won't be called when inside ZGR
	//  events ...
	public static void DZ(DPC K, YPC Z)
	{
		string M = WPC.W(Z);
		if (V != null && U == false)
		{
			V(NGR.Z, M, K);
		}
		else if (U == true && XK != null)
		{
			XK(NGR.Z, M, K);
		}
	}

	
	public static void DZ(string K, DPC Z)
	{
		if (V != null && U == false)
		{
			V(NGR.Z, K, Z);
		}
		else if (U == true && XK != null)
		{
			XK(NGR.Z, K, Z);
		}
	}

	/// <summary>
	/// The argument is not passed on; handlers get the current file Z instead.
	/// </summary>
	public static void FZ(string K)
	{
		if (KK != null) { KK(Z); }
	}

	
	
	// ------- Start of recent file code ------------

	// remember the 4 most recent bin (only bin) paths used" 
	// (e.g. "C:\TaxData\Email\aabbc.bin")
	public static StringCollection YZ 
	{
		get
		{
			if (Q != null)
			{
				return Q;
			}
			Q = new StringCollection();
			for (int i = 1; i < 5; i++)
			{
                string path = ApplicationStorage.U(DER.Z(1294406),
					DER.Z(11822) + Convert.ToString(i));

                string name = ApplicationStorage.U(DER.Z(1294406),
					DER.Z(1294421) + Convert.ToString(i));
				if (path != null && path.Length != 0 
				&& name != null && name.Length != 0)
				{
					Q.Add(path + DER.Z(1294430) + name);
				}
			}
			return Q;
		}
	}
	
	
	public static StringCollection OZ
	{
		get
		{
			if (C != null)
			{
				return C;
			}
			C = new StringCollection();
			for (int i = 1; i < 5; i++)
			{
			}
			return C;
		}
	}
	
	// save stringcollection into registry i.e. 4 most recent filenames
	public static void WZ()
	{
		StringCollection S = YZ;
		if (S.Count == 0) { return; }
		try
		{
			int i = 0;
			while (i < 4 && i < S.Count)
			{
				string st = S[i];
				// Entries without the separator make IndexOf return -1 and Substring throw; the
				// empty catch then stops the save quietly.
				string path = st.Substring(0, st.IndexOf(DER.Z(1294430)));
				string name = st.Substring(st.IndexOf(DER.Z(1294430))+1);
                ApplicationStorage.V(DER.Z(1294406), DER.Z(11822) + Convert.ToString(i + 1), path);
                ApplicationStorage.V(DER.Z(1294406), DER.Z(1294421) + Convert.ToString(i + 1), name);
				i++;
			}
		}
		catch (Exception)
		{
		}
	}


	// ------ End of recent file code ---------


	// this is the code for adding a fresh RMR with No_Header ...
	public static RMR GZ(bool setCurrent)
	{
		RMR r1 = new RMR(false);
		K.Add(r1);
		r1.PK = K.IndexOf(r1); // 0, 1, 2 etc
		if (setCurrent)
		{
			Z = r1;
		}
		return r1; 
	}

	
	
	/// <summary>
	/// Never returns null: falls back to the dummy B when no current file is set.
	/// </summary>
	public static RMR MZ
	{
		get
		{ 
			if (Z == null) { return B; }
			return Z; 
		}
		set
		{ 
			Z = value; 
		}
	}


	// This version is for a screen where the caller
	//  finds the General node on its own (e.g. Input Data import)
	static internal int EZ(RMR R)
	{
		K.Add(R);
		R.PK = K.IndexOf(R); // 0, 1, 2 etc
		return R.PK; 
	}
	
	// fix up for that case where Basictax is destroyed but left
	//  in the array ...
	public static void AZ(int AX)
	{
		foreach (RMR R in K)
		{
			if (R.TK == AX)
			{
				switch (0)
				{
				default:
				{
					if (R.PK >= 0)
					{
						K[R.PK] = B;
					}
					return;
				}
				}
			}
		}
	}

	
		
	/// <summary>
	/// A negative X throws; X past the end is ignored.
	/// </summary>
	public static void HZ(int X)
	{
		// Passed the X'th element in array ...
		//  (i.e. check that array element really is for the ..)
		if (X < K.Count)
		{
			K[X] = B;
		}
	}

	/// <summary>
	/// Count up the General nodes.
	/// </summary>
	public static int SZ()
	{
		int count = 0;
		foreach (RMR R in K)
		{
			if (R.TK != -1)
			{
				switch (0)
				{
				default:
				count++;
				break;
				}
			}
		}
		return count;
	}


	public static bool IZ(int AX)
	{
		foreach (RMR R in NGR.K)
		{
			if (AX == R.TK)
			{
				return true;
			}
		}
		return false;
	}
	

		

	/// <summary>
	/// Out-of-range indices give the dummy instead of throwing.
	/// </summary>
	public static RMR TZ(int X)
	{
		// Passed the X'th element in array ...
		if (X < 0) { return B; }
		if (X >= K.Count) { return B; }
		return K[X];
	}

	/// <summary>
	/// Returns null, not the dummy, when nothing matches.
	/// </summary>
	public static RMR PZ(int AX)
	{
		foreach (RMR R in NGR.K)
		{
			if (R.TK == AX)
			{				
				switch (0)
				{
				default:
				return R;
				}
			}
		}
		return null;
	}


	
	// fix up for that case where Basictax is destroyed but left
	//  in the array... back to the question of whether the array
	// element is a real RMR thing or not
	//
	// shouldn't be called if the array element is the dummy
	// one ...
	public static int NZ(int AX)
	{
		RMR R = PZ(AX);
		if (R == null)
		{
			return -1;
		}
		MZ = R;
		XZ(R);
		R.WB();
		return R.PK;
	}



	/// <summary>
	/// No range check: an invalid X throws.
	/// </summary>
	public static int LZ(int X)
	{
		RMR R = NGR.K[X];
		MZ = R;
		XZ(R);
		return R.PK;
	}



	// (We make sure that PK =(array index) always)
	// A free slot holding the dummy entry is reused first,
	//  otherwise the new entry is added to the end.
	public static int JZ(BGR B, RGR R)
	{
		// Reference comparison finds slots freed by AZ or HZ.
		RMR z = new RMR(B, R);
		int AX = 0;
		while (AX < K.Count)
		{
			if ((object)NGR.K[AX] == (object)NGR.B)
			{
				NGR.K[AX] = z;
				z.PK = AX;
				return z.PK;
			}
			AX += 1;
		}
		NGR.K.Add(z);
		z.PK = K.IndexOf(z);
		return z.PK;
	}


	/// <summary>
	/// Create a new node.
	/// </summary>
	public static YSB UZ(RMR dataForm, int index)
	{
		string text = dataForm.XR(DER.Z(799), DER.Z(6345)).ToString();
        YSB y = null;
		
		// For screens, this setting got cleared when the NewNodes
		//  are added/created (e.g. big screen is 3 new nodes+ sub-nodes)
		dataForm.CQ = true;

		if (text == DER.Z(1294433))
		{
            y = new LPC(dataForm, index);
		}
		else if (text == DER.Z(1294448))
		{
            y = new EPC(dataForm, index);
		}
		else if (text == DER.Z(1294463) || text == DER.Z(1294496))
		{
            y = new APC(dataForm, index);
		}
		else if (text == DER.Z(1294537) || text == DER.Z(1294588))
		{
            y = new IPC(dataForm, index);
		}
		else if (text == DER.Z(1294635) || text == DER.Z(1294676))
		{
            y = new JPC(dataForm, index);
		}
		else if (text == DER.Z(1294717) || text == DER.Z(1294740))
		{
            y = new TPC(dataForm, index);
		}
		else if (text == DER.Z(1294769) || text == DER.Z(1294796))
		{
            y = new SPC(dataForm, index);
		}
		else if (text == DER.Z(1294831))
		{
            y = new ESB(dataForm, index, true);
		}
		else if (text == DER.Z(1294840))
		{
            y = new HPC(dataForm, index);
		}
		else if (text == DER.Z(1294857))
		{
            y = new KGR(dataForm, index);
		}
		else if (text == DER.Z(1294882) || text == DER.Z(1294925))
		{
            y = new NPC(dataForm, index);
		}
		else if (text == DER.Z(1294976))
		{
            y = new ZGR(dataForm, index);
		}
		else if (text == DER.Z(1294987))
		{
            y = new PPC(dataForm, index);
		}
		else if (text.StartsWith(DER.Z(1295002)) && text.EndsWith(DER.Z(1295007)))
		{
            y = new ESB(dataForm, index, true);
		}
		else
		{
            throw new Exception(DER.Z(1295014) + text + DER.Z(1295059));
		}

		// Want SK & WB always done with new nodes, even when they're ADDed 
		//  and others edited (e.g. subs). 
		VZ(dataForm);
		
		// The TQ, NQ, TQ order is kept as written; y.DDK runs only after the summary rows are
		// rebuilt.
		dataForm.TQ(DER.Z(5666));
		dataForm.NQ();
		dataForm.TQ(DER.Z(6756));

		y.DDK(dataForm);

		dataForm.CQ = false;
						
		dataForm.TQ(DER.Z(5666));
		
		return y;
	}

	public static void VZ()	
	{
		// Difference between this and Basictax.ZZ() is that 
		//  Basictax.ZZ() recalcs all the subtotals, while this
		//  only updates the 778 entries (and almost certainly will
		//  be called after the subs have been done ........)
		RMR r1 = MZ;
		VZ(r1);
		if (r1.UZ)
		{
			// children too
			VZ(r1.XB);
		}
	}

	/// <summary>
	/// Over DependExp rows whose key Q equals Z, sums R, and sets each O to R minus D floored at 0.
	/// With B it returns the sum of O, else the sum of R; e.g. R 100 and D 30 gives O 70.
	/// </summary>
	public static double XB(RMR Q, string Z, bool B)
	{
		double R1 = 0.0;
		double R2 = 0.0;
		bool alt = Q.CB.Equals(DER.Z(1097));

		foreach (DataRow D in Q.RQ.DependExp.Rows)
		{
            ZVB v = D as ZVB;
			if (v != null)
			{
				if (!v.V()) {
					if (!v.BK()
					&& Z.Equals(v.Q))
					{
						switch (0) { default: {
							R1 += v.R;
							v.O = v.R - v.D;
							if (v.O < 0.0) { v.O = 0.0; }
							R2 += v.O;
						} break; }
					}
				}
			}
		}
		if (B)
		{
			return R2;
		}
		return R1;
	}

	
	/// <summary>
	/// First blanks T778List rows whose N() is false, then refills them in order from Dependant
	/// rows that qualify; AX is the next T778List row to fill.
	/// </summary>
	public static void VZ(RMR Q)
	{
		// for checking that 778 codes/keywords are in the ATO dependant list
		//  i.e. rates can be applied.
		foreach (DataRow D in Q.RQ.T778List.Rows)
		{
            ZQQ z = D as ZQQ;
			// D is checked but z is used, so a row of another type throws here.
			if (D != null)
			{
				switch (0) { default: {
					if (!z.N())
					{
						z.Q = "";
						z.R = "";
						z.C = "";
						z.D = "";
						z.O = 0.0;
					}
				break; }}
			}
		}
		int AX = 0;
		bool alt = Q.CB.Equals(DER.Z(1097));

		foreach (DataRow D in Q.RQ.Dependant.Rows)
		{
            KVB k = D as KVB;
			if (D != null && k.WZ() == false)
			{
				if (k.MZ() == false)
				{
					string ST = k.C;
					double R = 0.0;
					if (alt)
					{
                        R = XB(Q, k.R, true);
					}
					if (ST.Length != 0)
					{
						// X is RMR.Z less the first four characters of C; C shorter than four
						// characters or not numeric throws.
						int X = RMR.Z - Convert.ToInt32(ST.Substring(0,4));
						bool Y = false;
						if (X >= 0 && k.VZ() == false && k.S.Equals(DER.Z(369)))
						{
							if (k.BB() == false
							&& (k.L.Equals(DER.Z(15809)) || k.L.Equals(DER.Z(15831)) || k.L.Equals(DER.Z(16004)) || k.L.Equals(DER.Z(16027))
							|| k.L.Equals(DER.Z(15822)) || k.L.Equals(DER.Z(15844)) || k.L.Equals(DER.Z(15983)) || k.L.Equals(DER.Z(16050))))
							{
							}
							else
							{
								Y = true;
							}
						}
						else if (X <= 6)
						{
							Y = true;
						}
						else if (X <= 16 && X > 6
							|| X <= 17 && k.VZ() == false 
							&& k.S.Equals(DER.Z(366)))
						{
							if (k.BB()
							|| !(k.L.Equals(DER.Z(15809)) || k.L.Equals(DER.Z(15831)) || k.L.Equals(DER.Z(16004)) || k.L.Equals(DER.Z(16027))
							|| k.L.Equals(DER.Z(15822)) || k.L.Equals(DER.Z(15844)) || k.L.Equals(DER.Z(15983)) || k.L.Equals(DER.Z(16050))))
							{
								Y = true;
							}
						}
						if (Y)
						{
							// Build up the string form
							string ST2 = "";
							if (k.AZ() == false)
							{
								ST2 += k.D;
								ST2 += DER.Z(116);
							}
							if (k.MZ() == false)
							{
								ST2 += k.R;
							}
							
							// A new row is added through JQ when the list has fewer than AX+1
							// rows; otherwise the existing row is overwritten in place.
							if (Q.RQ.T778List.Rows.Count <= AX)
							{
								Q.JQ(DER.Z(21324), DER.Z(28812), AX, k.Q);
								if (k.WZ() == false)
								{
									Q.JQ(DER.Z(21324), DER.Z(5743), AX, k.C);
								}
								// Only a computed amount above 0.001 fills the value columns, and
								// R is only computed when CB matches the alternate code, so
								// otherwise they are always cleared.
								if (R > 1E-3)  // 0.001
								{
                                    // ST2 is the value
                                    Q.JQ(DER.Z(21324), DER.Z(21341), AX, ST2);
									if (k.BB() == false)
									{
                                        Q.JQ(DER.Z(21324), DER.Z(17300), AX, k.L);
									}
									if (k.KQ() == false)
									{
                                        Q.JQ(DER.Z(21324), DER.Z(21356), AX, k.DK);
									}
								}
								else
								{
                                    Q.JQ(DER.Z(21324), DER.Z(21341), AX, "");
									if (k.BB() == false)
									{
										Q.JQ(DER.Z(21324), DER.Z(17300), AX, "");
									}
									if (k.KQ() == false)
									{
										Q.JQ(DER.Z(21324), DER.Z(21356), AX, 0.0);
									}
								}
							}
							else
							{
								ZQQ Z1 = Q.RQ.T778List.Rows[AX] as ZQQ;
								Z1.Q = k.Q;
                                Z1.C = R > 1E-3 ? ST2 : "";
                                if (k.WZ() == false)
                                {
                                    Z1.R = k.C;
                                }
                                if (k.BB() == false)
                                {
                                    Z1.D = R > 1E-3 ? k.L : "";
                                }
                                if (k.KQ() == false)
                                {
                                    Z1.O = R > 1E-3 ? k.DK : 0.0;
                                }
							}
							AX++;
						}
					}
				}
			}
		}
	}
}


}
