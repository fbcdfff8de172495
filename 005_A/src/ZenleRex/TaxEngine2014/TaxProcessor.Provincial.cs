using System;
using System.Data;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Members of the federal processor that the provincial processors override or read.
    /// </summary>
    public abstract partial class TaxProcessor
    {
        /// <summary>Rate of the RC359 provincial line; provinces override it.</summary>
        protected virtual double RC359_PROV_PER
        {
            get { return 43.00d; }
        }

        /// <summary>Clears lines 465 and 466; provinces with a line 466 credit override it.</summary>
        protected virtual void handleLine466()
        {
            userTaxResult.Line465 = 0d;
            userTaxResult.Line466 = 0d;
        }

        /// <summary>Part of line 440 that is not minimum tax; 0 unless a province overrides it.</summary>
        protected virtual double Line440NoMinimumTax
        {
            get { return 0.0; }
        }

        /// <summary>
        /// True when the filer's net income is above the spouse's, or equal to it with the higher
        /// SIN.
        /// </summary>
        protected bool MyIncMoreSpInc
        {
            get
            {
                if (userInfo.SpouceNetIncome < userNetIncome.Line236)
                {
                    return true;
                }
                if (userInfo.SpouceNetIncome == userNetIncome.Line236)
                {
                    if (ToDbl(userInfo.SIN) > ToDbl(userInfo.SpouseSIN))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Half of the positive parts of the two schedule 3 values, capped at line 127 less the
        /// RC310 amount. When that room is zero, 0 is returned.
        /// </summary>
        protected double S3Line124Offset
        {
            get
            {
                double pl = 0.0;
                double pc = GetValue(engMgr.DataCache.UserSchedule3, global::A.FI.M(14085));
                if (pc > 0.0)
                {
                    pl = pl + pc;
                }
                pc = GetValue(engMgr.DataCache.UserSchedule3, global::A.FI.M(14100));
                if (pc > 0.0)
                {
                    pl = pl + pc;
                }
                pl = pl * 0.5;
                double rm = userIncome.Line127 - P479.RC310;
                if (Zero(rm) || (pl < 0.0))
                {
                    return 0.0;
                }
                else if (rm < pl)
                {
                    return rm;
                }
                return pl;
            }
        }

        /// <summary>
        /// True when the dependant with this first name can be claimed as an eligible dependant:
        /// a listed relation aged 18 or under (or infirm), or a relation outside the excluded set.
        /// </summary>
        protected bool IsEligibleDependant(string dependantId)
        {
            foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow dependant = row as TaxDataRep.DependantRow;
                if (!dependant.IsfnameNull() && dependant.fname.Equals(dependantId))
                {
                    int age = 0;
                    if (!dependant.IsdobNull() && dependant.dob.Length == 8)
                    {
                        try
                        {
                            age = TaxEngineManager.TAX_YEAR - Convert.ToInt32(dependant.dob.Substring(0, 4));
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (!dependant.IsrelatNull() && IsStudent(dependant.relat))
                    {
                        // An age of 0 after a failed parse counts as 18 or under.
                        if (age <= 18)
                        {
                            return true;
                        }
                        if (!dependant.IsinfirmNull() && (dependant.infirm.Equals(global::A.FI.M(369)) || dependant.infirm.Equals(global::A.FI.M(366))))
                        {
                            return true;
                        }
                        return false;
                    }
                    if (dependant.IsrelatNull() || IsNS(dependant.relat))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
