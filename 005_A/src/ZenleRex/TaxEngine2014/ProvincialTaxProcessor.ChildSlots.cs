using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Dependant slot helpers that the PEI and Nova Scotia processors call.
    /// </summary>
    public abstract partial class ProvincialTaxProcessor
    {
        protected bool SpouceInPrison
        {
            get
            {
                return IsChecked(Netfile, "LowTax");
            }
        }

        protected int FillYoungChildSlots(bool IsShow)
        {
            TaxDataRep.MBDepRow r = engMgr.DataCache.MBDep.Rows[rowId] as TaxDataRep.MBDepRow;
            TaxDataRep.UserT778Row rsTX = engMgr.DataCache.UserT778.Rows[rowId] as TaxDataRep.UserT778Row;
            DataRow rsTX12 = engMgr.DataCache.FS5.Rows[rowId];
            if (rsTX == null || r == null)
            {
                return 0;
            }
            int iNoOfAttachIndividuals = 0;
            int n = 1;
            string iPosSuffix;
            foreach (DataRow peDR in engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow peR = peDR as TaxDataRep.DependantRow;
                if (peR.IsfnameNull())
                {
                    continue;
                }
                // Dependants with an empty R or D are never placed in a slot.
                if (!(peR.fname.Length == 0 || peR.lname.Length == 0))
                {
                    if (!peR.IsdobNull())
                    {
                        if (peR.dob.Length == 8)
                        {
                            int childAge = System.Convert.ToInt32(peR.dob.Substring(0, 4));
                            if (TaxEngineManager.TAX_YEAR - childAge <= 6 && n <= 4)
                            {
                                if (peR.IsMNull() || peR.M.Length == 0)
                                {
                                    iPosSuffix = System.Convert.ToString(n++);
                                    r[global::A.FI.M(56006) + iPosSuffix] = peR.Q;
                                    r[global::A.FI.M(1212215) + iPosSuffix] = peR.dob.Substring(0, 4);
                                    r[global::A.FI.M(1212220) + iPosSuffix] = peR.dob.Substring(4, 2);
                                    r[global::A.FI.M(1212225) + iPosSuffix] = peR.dob.Substring(6, 2);
                                    r[global::A.FI.M(19991) + iPosSuffix] = peR.IsrelatNull() ? global::A.FI.M(9586) : peR.relat;
                                    if (IsShow)
                                    {
                                        try
                                        {
                                            // yearNo is 12, except when the year in C equals
                                            // RMR.Z; then it counts from characters 5-6 through 12
                                            // inclusive. For example, 10 gives 12 - 10 + 1 = 3.
                                            int yearNo = 12;
                                            if (TaxEngineManager.TAX_YEAR == childAge)
                                            {
                                                yearNo = 12 - System.Convert.ToInt32(peR.dob.Substring(4, 2)) + 1;
                                            }
                                            int noOfBenefit = 0;
                                            if (!r.IsNull(global::A.FI.M(1288329) + iPosSuffix))
                                            {
                                                noOfBenefit = System.Convert.ToInt32(r[global::A.FI.M(1288329) + iPosSuffix]);
                                            }

                                            if (yearNo > 12)
                                            {
                                                yearNo = 12;
                                            }
                                            // A stored count above yearNo is reported and reset to
                                            // 0 in the row.
                                            if (noOfBenefit > yearNo)
                                            {
                                                engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, global::A.FI.M(100), System.Convert.ToString(yearNo));
                                                r[global::A.FI.M(1288329) + iPosSuffix] = 0;
                                            }
                                            iNoOfAttachIndividuals = iNoOfAttachIndividuals + noOfBenefit;
                                        }
                                        catch (Exception ex)
                                        {
                                        }
                                    }
                                    else
                                    {
                                        r[global::A.FI.M(1288329) + iPosSuffix] = peR.IsONull() ? global::A.FI.M(9586) : peR.O;
                                        iNoOfAttachIndividuals++;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Slots from n to 4 are always blanked, so a dependant removed since the last run
            // leaves no entry behind.
            for (int i = n; i <= 4; i++)
            {
                iPosSuffix = System.Convert.ToString(i);
                r[global::A.FI.M(56006) + iPosSuffix] = global::A.FI.M(9586);
                r[global::A.FI.M(1212215) + iPosSuffix] = global::A.FI.M(9586);
                r[global::A.FI.M(1212220) + iPosSuffix] = global::A.FI.M(9586);
                r[global::A.FI.M(1212225) + iPosSuffix] = global::A.FI.M(9586);
                r[global::A.FI.M(19991) + iPosSuffix] = global::A.FI.M(9586);
                r[global::A.FI.M(1288329) + iPosSuffix] = global::A.FI.M(9586);
            }
            // With IsShow this is the sum of the entered counts; otherwise it is the number of
            // dependants placed in slots.
            return iNoOfAttachIndividuals;
        }

        protected bool HasChildUnder7
        {
            get
            {
                int t = 0;
                foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
                {
                    TaxDataRep.DependantRow peR = row as TaxDataRep.DependantRow;
                    if (!peR.IsdobNull())
                    {
                        if (peR.dob.Length == 8)
                        {
                            int childAge = System.Convert.ToInt32(peR.dob.Substring(0, 4));
                            if (TaxEngineManager.TAX_YEAR - childAge <= 6)
                            {
                                t++;
                            }
                        }
                    }
                }
                return t > 0;
            }
        }
    }
}
