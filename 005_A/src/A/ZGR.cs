using System.Collections.Specialized;
using ZenleRex.TaxEngine2014.TaxDataRep;

namespace A {
public class ZGR : MSB {
	/// <summary>
	/// Sets fixed parameters on the ZR, YK, BR, QR and GK members once per instance. YK.SZ can read
	/// ContributionCap here because static field initializers run before the first instance
	/// constructor, so it gets 2171.
	/// </summary>
	public ZGR( RMR engine, int index ) : base( engine, index ) {
		ZR.K = 1150.0;
		ZR.Z = 500.0;
		ZR.B = 0.0;
		ZR.Q = 0.75;
		ZR.C = 0.0;
		ZR.R = 100.0;
		ZR.D = 0.5;
		ZR.O = 75.0;
		ZR.W = 550.0;
		ZR.M = 0.3333;
		ZR.A = 300.0;

		YK.SZ = ContributionCap;
		YK.IZ = 100000000.0;
		YK.VK = YSB.TB;
		YK.XZ = YSB.PB;

		BR.K = 34873.0;
		BR.Z = 6916.0;
		BR.B = 2000.0;

		QR.K = 120.0;
		QR.Z = 400.0;
		QR.B = 5000.0;

		GK.FB = 0.0;
	}

	private static double	FixedAmount = 11138.0;
	private static double	ContributionCap = 2171.0;
	/// <summary>
	/// Zeroes the GK and WK working values and XT. If the PS2 row at index U is not a CKQ, it
	/// returns before the row fields are cleared and before YZK runs.
	/// </summary>
	public override void VI() {
		GK.VZ = 0.0;
		GK.XB = "";
		WK.GK	= 0.0;
		WK.MK	= 0.0;
		WK.VK	= 0.0;
		WK.XZ	= 0.0;
		WK.BZ	= 0.0;
		WK.QZ	= 0.0;
		WK.DZ	= 0.0;
		WK.SZ	= 0.0;
		WK.IZ	= 0.0;
		WK.PZ	= 0.0;
		WK.LZ	= 0.0;
		WK.HB	= 0.0;
		WK.V	= "";
		WK.XK	= "";
		WK.KK	= "";

		XT = 0.0;

		CKQ data = L.RQ.PS2.Rows[U] as CKQ;
		if( data == null )
			return;
		data.B = data.Q = data.C = data.R = data.O = data.W = 0.0;
		data.D = data.M = data.A = 0.0;
		YZK();
	}

	/// <summary>
	/// XT has no field of its own and reads and writes GK.ZQ, so setting XT to zero in VI clears
	/// GK.ZQ.
	/// </summary>
	public override double XT {
		get { return GK.ZQ; }
		set { GK.ZQ = value; }
	}

	protected override double II( double amount ) {
		double	baseValue = base.II( amount );
		double	rate = 0.0;
		// Picks a rate by comparing GK.B with the ascending thresholds GK.N, GK.BK and GK.YK; each
		// `> ` check repeats what the earlier else branch already ensures. A value equal to a
		// threshold gets the lower rate.
		if( GK.B <= GK.N ) rate = 7.04;
		else if( GK.B <= GK.BK && GK.B > GK.N ) rate = 9.68;
		else if( GK.B <= GK.YK && GK.B > GK.BK ) rate = 11.44;
		else rate = 12.76;

		// A positive GK.FR raises the chosen rate by 5 percent, so 9.68 becomes 10.164, before the
		// base result is added.
		if( GK.FR > 0.0 ) rate *= 1.05;

		return rate + baseValue;
	}

	/// <summary>
	/// TT matches the top rate used in AP, and JT and VT match the pair passed to GDK there.
	/// </summary>
	protected override double TT { get { return 0.1276; } }
	protected override double LT { set { GK.KC = value; } }
	protected override double JT { get { return 0.1508; } }
	protected override double VT { get { return 0.0403; } }
	protected override double XP { get { return GK.WR; } }
	protected override double KP { get { return GK.DD; } }
	protected override double IP { get { return GK.AD; } }
	protected override double WT { get { return 42.4; } }

	public override string WI { get { return DER.Z(789); } }
	protected override string OI { get { return DER.Z(1290059); } }

	protected override StringCollection CI {
		get {
			StringCollection messages = base.CI;
			if( TJ( MK.L ) ) {
				if( TJ( XK.QZ ) ) {
					int x = messages.Add( WPC.M( YPC.OO, DER.Z(789) ) );
				}
			}
			// Because && binds tighter than ||, this reads as (length is 5 and value matches) or
			// (value is empty), so an empty value adds the message on its own.
			if( SJ( QK, DER.Z(829) ).Length == 5 && SJ( DER.Z(799), DER.Z(816) ).Equals( DER.Z(467) ) || SJ( DER.Z(799), DER.Z(816) ).Length == 0 ) {
				int x = messages.Add( WPC.W( YPC.UY ) );
			}

			// The second message is added only when the first value matches and the second is
			// empty.
			if( SJ( DER.Z(799), DER.Z(816) ).Equals( DER.Z(390) ) ) {
				if( SJ( DER.Z(799), DER.Z(866) ).Length == 0 ) {
					int x = messages.Add( WPC.W( YPC.VY ) );
				}
			}
			return messages;
		}
	}
	public override void PI( bool flag ) {
	}

	protected override double ZN { get { return JMR.D; } }
	protected override double PP() { return KZK.SC( KZK.RQ.P428, DER.Z(5166) ); }
	protected override double NP() { return KZK.SC( KZK.RQ.P428, DER.Z(7173) ); }
	protected override double JP() {
		double	income = KZK.SC( KZK.RQ.UserTaxableIncome, DER.Z(12168) );
		// 14.2045... equals 1 / 0.0704, the lowest rate in AP. It is applied only when the income
		// is above GK.N; otherwise the income is returned unchanged.
		if( income > GK.N ) return LU( KZK.SC( KZK.RQ.P428, DER.Z(4720) ), 14.204545454545453 );
		return income;
	}

	protected override double UP() {
		return
			KZK.SC( KZK.RQ.P428, DER.Z(7136) ) + KZK.SC( KZK.RQ.P428, DER.Z(4422) ) +
			KZK.SC( KZK.RQ.P428, DER.Z(3645) ) + KZK.SC( KZK.RQ.P428, DER.Z(3658) ) +
			KZK.SC( KZK.RQ.P428, DER.Z(4474) ) + KZK.SC( KZK.RQ.P428, DER.Z(4500) ) +
			KZK.SC( KZK.RQ.P428, DER.Z(38092) ) + KZK.SC( KZK.RQ.P428, DER.Z(38122) ) +
			KZK.SC( KZK.RQ.P428, DER.Z(3597) ) + KZK.SC( KZK.RQ.UserFederalTax, DER.Z(14385) ) +
			KZK.SC( KZK.RQ.RC269, DER.Z(12977) );
	}

	protected override double MN() {
		double	total = 0.0;
		// The keys run from 9 through 23, because the loop stops before 24. AP sums the same
		// prefix from 9 through 25.
		for( int line = 9 ; line < 24 ; line++ ) {
			total += HJ( DER.Z(16349), DER.Z(7548) + System.Convert.ToString( line ) );
		}
		total += GK.VZ;
		total += GK.KB;
		total += XK.SQ;
		total += XK.QZ;
		total += XK.YZ;
		total += HJ( DER.Z(7675), DER.Z(12977) );
		return total;
	}

	public override void UI( bool flag ) {
	}

	/// <summary>
	/// Follows the same rule as JP, using BK.EK as the income and GK.VQ as the value scaled above
	/// GK.N.
	/// </summary>
	protected override double EN { get { if( BK.EK > GK.N ) return LU( GK.VQ, 14.204545454545453 ); return BK.EK; } }

	/// <summary>
	/// Fills the JXQ row from values AP leaves in YK and ZK, so it expects ZK.R to be current. Each
	/// amount is capped by the room left after the ones before it.
	/// </summary>
	protected override void HP() {
		JXQ data = L.RQ.P479.Rows[U] as JXQ;
		if( data == null )
			return;
		// An OJ() below 19 does not allow a GK amount; it is cleared and a message is raised
		// through L.ER.
		if( OJ() < 19 && TJ( data.GK ) ) {
			data.GK = 0.0;
			L.ER( DPC.B, YPC.QZ );
		}

		data.DK = YK.PZ;
		data.FK = data.AK = ZK.R;
		data.YK = data.DK;
		// YK is the smaller of DK and FK. For example, with AK = FK = 10000 and DK = 4000, YK =
		// 4000, which leaves IK = 6000 as room for NK.
		if( data.YK > data.FK ) data.YK = data.FK;
		data.EK = data.GK + data.MK;
		data.HK = data.YK;
		data.IK = data.AK - data.HK;
		data.NK = data.EK;
		if( data.NK > data.IK ) data.NK = data.IK;
		// NK is the smaller of EK, the remaining room IK and 25000. With EK = 8000 and IK = 6000,
		// NK = 6000.
		if( data.NK > 25000.0 ) data.NK = 25000.0;
		// A QZ above 1250 is not trimmed. It is reset to 0 and reported.
		if( data.QZ > 1250.0 ) {
			data.QZ = 0.0;
			L.NR( DPC.B, YPC.EK, DER.Z(100), DER.Z(1290086) );
		}
		data.YZ = data.QZ + data.DZ;
		data.OZ = ZK.R;
		data.WZ = data.YK + data.NK;
		data.GZ = data.OZ - data.WZ;
		data.MZ = data.YZ;
		if( data.MZ > data.GZ ) data.MZ = data.GZ;
		data.UZ = data.NK + data.MZ + data.LZ;
		// Must run before XB is read, because it writes data.XQ, and it needs data.UZ computed
		// just above.
		ComputeRegionalShare();
		data.XB = data.XQ;
		data.KB = data.YK + data.UZ + data.XB;
		ZK.EK = data.KB;

		// The part of EK not used by NK is shared out in the order VK, XZ, BZ. Each is cut to what
		// is left, and any later one is zeroed once an earlier one takes it all. With 2000 left
		// and VK 500, XZ 1000, BZ 800, BZ is cut to 500. This is skipped when L.CQ is set.
		double	remaining = data.EK - data.NK;
		data.EZ = remaining;
		if( !L.CQ ) {
			if( data.VK > remaining ) {
				data.VK = remaining;
				data.XZ = data.BZ = 0.0;
			} else {
				remaining -= data.VK;
				if( data.XZ > remaining ) {
					data.XZ = remaining;
					data.BZ = 0.0;
				} else {
					remaining -= data.XZ;
					if( data.BZ > remaining ) data.BZ = remaining;
				}
			}
		}
		// Shares the YZ left over after MZ among SZ, IZ and PZ in the same order, and this step is
		// not tied to L.CQ.
		remaining = data.YZ - data.MZ;
		data.AZ = remaining;
		if( data.SZ > remaining ) {
			data.SZ = remaining;
			data.IZ = data.PZ = 0.0;
		} else {
			remaining -= data.SZ;
			if( data.IZ > remaining ) {
				data.IZ = remaining;
				data.PZ = 0.0;
			} else {
				remaining -= data.IZ;
				if( data.PZ > remaining ) data.PZ = remaining;
			}
		}

		JZK();
	}

	/// <summary>
	/// Reads and writes the L field of the PS2 row at index U.
	/// </summary>
	protected override double XN { get { CKQ data = L.RQ.PS2.Rows[U] as CKQ; return data.L; } set { CKQ data = L.RQ.PS2.Rows[U] as CKQ; data.L = value; } }

	protected override void KN( CKQ row, bool enabled ) {
		if( enabled ) {
			// The base KN runs in both branches, after row.L is set when enabled or after row.N is
			// cleared when disabled.
			float	factor = IZK;
			row.L = LU( KZK.SC( KZK.RQ.UserFederalTax, DER.Z(14310) ), factor );
			base.KN( row, enabled );
		} else {
			row.N = 0.0;
			base.KN( row, enabled );
		}
	}

	protected override void AN( ZenleRex.TaxEngine2014.TaxDataRep.QKQ row ) {
		// Each count is multiplied by a unit amount. With QR.K set to 120 in the constructor, C =
		// 2 gives R = 240, D = 40 and O = 280. The W count uses QR.Z (400) and 65.
		row.R = row.C * QR.K;
		row.D = row.C * 20.00;
		row.O = row.R + row.D;
		row.M = row.W * QR.Z;
		row.A = row.W * 65.00;
		row.S = row.M + row.A;
	}

	protected override void AP() {
		LXQ data = L.RQ.P428.Rows[U] as LXQ;
		if( data == null )
			return;
		GN();
		// Clears the keys built from the prefix, x from 2 to 5 and y from 2 to 8, but keeps any
		// entry whose y is 5.
		for( int x = 2; x <= 5; x++ )
			for( int y = 2; y < 9; y++ )
				if( y != 5 ) data[DER.Z(7548) + x + DER.Z(12654) + y] = 0.0;
		data.B = BK.EK;
		// Each fixed amount equals the tax on every lower band at its rate, rounded: 43953 ×
		// 0.0704 ≈ 3094, 3094 + 43954 × 0.0968 ≈ 7349, and 7349 + 48363 × 0.1144 ≈ 12882.
		data.N = 43953.0;
		data.V = 3094.0;
		data.BK = 87907.0;
		data.RK = 7349.0;
		data.YK = 136270.0;
		data.MK = 12882.0;
		// Only the block for the band holding data.B is filled, and each block stores its result
		// in VQ.
		if( data.B <= data.N ) {
			data.C = data.B;
			data.D = data.C - data.R;
			data.O = LU( data.D, 0.0704 );
			data.M = data.O + data.W;
			data.VQ = data.M;
		} else if( data.B <= data.BK && data.B > data.N ) {
			data.S = data.B;
			data.L = data.S - data.N;
			data.U = LU( data.L, 0.0968 );
			data.XK = data.U + data.V;
			data.VQ = data.XK;
		} else if( data.B <= data.YK && data.B > data.BK ) {
			data.ZK = data.B;
			data.QK = data.ZK - data.BK;
			data.CK = LU( data.QK, 0.1144 );
			data.DK = data.CK + data.RK;
			data.VQ = data.DK;
		} else {
			data.FK = data.B;
			data.WK = data.FK - data.YK;
			data.GK = LU( data.WK, 0.1276 );
			data.EK = data.GK + data.MK;
			data.VQ = data.EK;
		}

		double	factor = IZK;
		data.GZ = LU( FixedAmount, factor );
		data.MZ = XK.EK;
		data.IZ = XK.HK;
		data.TZ = XK.PK;
		data.PZ = XK.CZ;
		data.FB = XK.RZ;
		data.YB = XK.DZ;
		data.OB = XK.FZ;
		data.WB = XK.EZ;
		data.GB = XK.HZ;
		data.KB = XK.UZ;
		data.HB = data.KB;
		data.IB = XK.VZ;
		data.PB = XK.XB;
		data.JB = XK.KB;
		data.UB = XK.ZB;
		data.XQ = XK.QB;
		data.KQ = HJ( DER.Z(5959), DER.Z(4672) );
		data.BQ = LU( HJ( L.RQ.PS2, DER.Z(7136) ), L.TZ ? factor : 1.0 );
		// Keeps only the larger of TZ and IZ and zeroes the other. When they are equal, TZ is
		// zeroed.
		if( data.TZ > data.IZ )	data.IZ = 0.0;
		else					data.TZ = 0.0;

		data.QQ = XK.WB;
		// CQ is 3 percent of V.YZ capped at ContributionCap. A V.YZ of 50000 gives 1500, and
		// 100000 gives 3000, which is cut to 2171.
		double	amount = V.YZ * 0.03;
		data.CQ = (amount < ContributionCap ? amount : ContributionCap);
		data.DQ = PU( data.QQ, data.CQ );
		data.YQ = XK.OQ;
		data.OQ = data.DQ + data.YQ;

		amount = 0.0;
		for( int x = 9; x <= 25; x++ ) {
			amount = amount + System.Convert.ToDouble( data[DER.Z(7548) + x] );
		}
		amount = amount + data.RB;
		amount = amount + data.BQ;
		amount = amount + XK.YZ;
		amount = amount + XK.SQ;
		data.VZ = XK.NZ;
		amount = amount + data.VZ;
		amount = amount + XK.QZ;
		amount = amount + data.OQ;
		amount = amount + HJ( DER.Z(7675), DER.Z(12977) );
		data.GQ = amount;

		// The summed amount and the first looked-up value use the lowest rate, and the second uses
		// the top rate.
		data.HQ = LU( amount, 0.0704 );
		data.IQ = LU( HJ( DER.Z(4786), DER.Z(78865) ), 0.0704 );
		data.NQ = LU( HJ( DER.Z(4786), DER.Z(78880) ), 0.1276 );
		data.LQ = data.IQ + data.NQ;

		data.FC = data.JQ = data.HQ + data.LQ;
		data.CC = data.VQ + data.KC;
		data.OC = GDK( 0.1508, 0.0403 );
		data.WC = LU( KK.O, 0.44 );
		data.GC = LU( KK.W, 0.44 );
		data.HC = data.FC + data.OC + data.WC + data.GC;
		data.SC = PU( data.CC, data.HC );
		if( TJ( HJ( DER.Z(4630), DER.Z(5560) ) ) )	data.MC = HJ( DER.Z(4630), DER.Z(65953) );
		else										data.MC = 0.0;
		data.TC = LU( data.MC, 0.44 );
		data.JC = data.SC + data.TC;
		data.UC = data.JC;
		data.XR = 6000.0;
		data.BR = PU( data.UC, data.XR );

		// Runs here because it publishes ZK.XK and ZK.O from GK.DD and the JXQ row. FR is computed
		// from BR after it.
		ComputeRegionalShare();

		data.FR = LU( data.BR, 0.05 );
		data.OR = data.JC + data.FR;
		data.ER = V.YZ;
		data.AR = CK.N;
		data.HR = PU( data.ER, data.AR );
		data.VR = 15000.0;
		// The 300 amount and UR are set only when HR is below 25000 and either JU is false or PQK
		// is true. Otherwise both are zero.
		if( data.HR < 25000 && (!JU || PQK) ) {
			data.NR = 300.00;
			data.UR = data.HR;
		} else {
			data.NR = 0.0;
			data.UR = 0.0;
		}
		// ComputeNetCredit is called first with WR at 0 for YCK, then again with the looked-up WR
		// to produce DD. The second call overwrites the row fields written by the first.
		data.WR = 0.0;
		YCK( ComputeNetCredit( data ) );

		data.WR = HJ( DER.Z(3586), DER.Z(62981) );
		data.DD = ComputeNetCredit( data );

		// When OJ() is 17 or less, ECK runs and ZK.R is left as it is. Otherwise ZK.R takes DD,
		// and HP reads it next.
		if( OJ() <= 17 ) {
			ECK();
		} else {
			ZK.R = data.DD;
		}

		HP();
	}

	/// <summary>
	/// Combines UR and VR (15000) at 3 percent with NR into BD, and limits it to QD, 80 percent of
	/// GR. The smaller of the two is then combined with GR for the result. It writes its steps into
	/// the row.
	/// </summary>
	private double ComputeNetCredit( LXQ row ) {
		row.GR = PU( row.OR, row.WR );
		row.XD = PU( row.UR, row.VR );
		row.ZD = LU( row.XD, 0.03 );
		row.BD = PU( row.NR, row.ZD );
		row.QD = LU( row.GR, 0.80 );
		row.RD = row.BD;
		if( row.RD > row.QD ) row.RD = row.QD;
		return PU( row.GR, row.RD );
	}

	protected override double ST {
		get {
			string	d = L.HR( DER.Z(4630), 0 ).ZI();
			// When NJ holds, it runs the whole AP pass and returns the ZK.XK that
			// ComputeRegionalShare leaves. Otherwise only the regional percentage is applied to
			// KK.S.
			if( NJ( HJ( DER.Z(4630), DER.Z(5560) ) ) ) {
				AP();
				return ZK.XK;
			} else {
				bool	found;
				double	percent = GetRegionalPercentage( out found );
				if( found ) return LU( KK.S, percent / 100 );
			}
			return 0.0;
		}
	}

	/// <summary>
	/// found is set as soon as QK.GF() is false and QK.NZ is non-empty, even if the region matches
	/// neither list, and percent then stays 0. Eight region values give 95 and three give 75. Any
	/// exception is swallowed, and percent keeps whatever value it held, 0 unless already set.
	/// </summary>
	private double GetRegionalPercentage( out bool found ) {
		double percent = 0.0;
		found = false;
		try {
			if( !QK.GF() ) {
				if( QK.NZ.ToString().Length != 0 ) {
					found = true;
					string	region = QK.NZ;
					if( region != null ) {
						if( region == DER.Z( 6384 ) || region == DER.Z( 6417 ) ||
							region == DER.Z( 6428 ) || region == DER.Z( 6439 ) ||
							region == DER.Z( 6450 ) || region == DER.Z( 6461 ) ||
							region == DER.Z( 6472 ) || region == DER.Z( 6483 ) ) {
							percent = 95.0;
						} else if( region == DER.Z( 6373 ) || region == DER.Z( 6395 ) ||
							region == DER.Z( 6406 ) ) {
							percent = 75.0;
						}
					}
				}
			}
		}
		catch( System.Exception ) {}
		return percent;
	}
	/// <summary>
	/// Called from both HP and AP. When a region is found, PB takes the regional percentage of TB
	/// and XQ is 95 percent of VB, and these feed ZK.XK and ZK.O. When no region is found, every
	/// share field and both ZK values are zeroed, so no earlier result is left behind.
	/// </summary>
	private void ComputeRegionalShare() {
		JXQ data = L.RQ.P479.Rows[U] as JXQ;
		if( data == null )
			return;
		bool		found;
		double	percent = GetRegionalPercentage( out found );
		// The percentage is cut to an int for TK, and the exact values 95, 75 and 0 pass through
		// unchanged.
		data.TK = (int) percent;
		if( found ) {
			if( TJ( HJ( DER.Z(4630), DER.Z(5560) ) ) )	data.TB = HJ( DER.Z(4630), DER.Z(13188) );
			else data.TB = KK.S;

			data.PB = LU( data.TB, percent / 100 );
			ZK.XK = data.PB;
			data.JB = GK.DD;
			data.UB = data.UZ;
			data.VB = PU( data.JB, data.UB );
			data.XQ = LU( data.VB, 0.95 );
			data.KQ = data.PB + data.XQ;
			ZK.O = data.KQ;

		} else {
			data.TB = data.PB = data.JB = data.UB = data.VB = data.XQ = data.KQ = ZK.O = 0.0;
			ZK.XK = 0.0;
		}
	}
}
}
