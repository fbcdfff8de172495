/*
 * Checks a BGR's U and V against the fixed pair in the static K and Z, then checks its L string
 * against a first-character rule and a last-digit rule. Any failed check throws an Exception whose
 * message says which check failed.
 */
using System;


namespace A
{
public static class FGR
{
	public static int K = 5;
	public static int Z = 0;

    public static void B(BGR K, OGR Z)
    {
        // Parameters K and Z hide the static fields, so FGR.K and FGR.Z are the expected values 5
        // and 0.
        if (K.U != FGR.K || K.V != FGR.Z)
	    {
            string i = String.Format(DER.Z(1293111), K.U, K.V);
            string j = String.Format(DER.Z(1293111), FGR.K, FGR.Z);
            throw new Exception(DER.Z(1293132) + i + DER.Z(1293187) + j
                + DER.Z(1293272) + RMR.B);
	    }

        string a = "";
        try
        {
		    string L = K.L;
		    if (L.Contains(DER.Z(1293339)))
            {
                a = DER.Z(1293348);
            }
		    else if (!L.Substring(0, 1).Equals(DSB.ZJ.Substring(0, 1)))
		    {
                a = DER.Z(1293540);
		    }
		    else
		    {
			    // Example: when L ends in "3" and Z casts to 1, the first message is chosen.
			    string st1=L.Substring(L.Length-1,1);
                string st2 = Convert.ToString((int)Z);
			    if (!st1.Equals(st2))
			    {
				    if (st1.Equals(Convert.ToString(3)))
				    {
					    a = DER.Z(1293710);
                    }
				    else if ((int)Z == 0)
				    {
					    a = DER.Z(1293940);
				    }
				    else
				    {
					    a = DER.Z(1294122);
				    }
			    }
		    }
        }
        catch (Exception )
        {
            // A null or empty L makes Contains or Substring throw, and this sets a fallback
            // message.
            if (a.Length == 0)
            {
                a = DER.Z(1294304);
            }
        }
		if (a.Length != 0)
		{
            throw new Exception(a);
		}
	}
};


}
