/*
 * Fills T1135XML record objects of six kinds (other foreign property, real property, trust
 * interest, indebtedness, corporation shares and funds), counts entries, and validates a finished
 * XmlDocument against a schema. Each record builder has two overloads: one takes a VKQ and a key
 * suffix, reading text through SJ and amounts through HJ on this.L.RQ.T1135 with DER.Z keys; the
 * other reads the same fields from a typed record and its check methods. Both overloads fill a
 * record the same way: text and non-zero amounts only, with the maximum yearly amount always
 * written. The two GL overloads count entries, and the static ML reports validation results
 * through the shared static fields B and K.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using SeriousBit.Licensing;
using System.Xml.Schema;

using ZenleRex.TaxEngine2014.TaxDataRep;
using ZenleRex.TaxEngine2014.T1XML;
using ZenleRex.TaxEngine2014.S3XML;
using ZenleRex.TaxEngine2014.T1135XML;
using ZenleRex.TaxEngine2014.UTILITY;
using ZenleRex.TaxEngine2014.TDBMGT;
using ZenleRex.TaxEngine2014.TaxXMLLoader;
using ZenleRex.TaxEngine2014.FEDERAL;
using ZenleRex.TaxEngine2014.T232XML;
using System.Collections;
using T1135XML = ZenleRex.TaxEngine2014.T1135XML;

namespace A
{
    public abstract partial class DSB : RSB
    {
        /// <summary>
        /// Builds one record from keyed values. Each key is a DER.Z string with suffix appended, so
        /// one method serves every numbered row of the category. Text comes from SJ on record, but
        /// every amount is read through HJ from this.L.RQ.T1135, so record plays no part in the
        /// amounts.
        /// </summary>
        private T1135XML.OtherForeignPropertyRecordType RL(VKQ record, string suffix)
        {
            T1135XML.OtherForeignPropertyRecordType otherForeignPropertyRecordType = new T1135XML.OtherForeignPropertyRecordType();
            string description = this.SJ(record, DER.Z(2603) + suffix);
            // An empty description leaves OtherForeignPropertyDescription null instead of holding
            // an empty NameDescription; the NameDescription is created only when there is text to
            // put in it.
            if (description.Length > 0)
            {
                otherForeignPropertyRecordType.OtherForeignPropertyDescription = new T1135XML.NameDescription();
                otherForeignPropertyRecordType.OtherForeignPropertyDescription.Value = description;
            }
            // The country code follows the same rule: it is assigned only when SJ returns a
            // non-empty string, otherwise the field keeps its default.
            string countryCode = this.SJ(record, DER.Z(2614) + suffix);
            if (countryCode.Length > 0)
                otherForeignPropertyRecordType.OtherForeignPropertyCountryCode = countryCode;
            // The maximum yearly amount is written even when it is zero, giving "0", unlike the
            // three amounts below. If HJ yields a floating value, the cast truncates toward zero,
            // so 1234.99 becomes "1234".
            otherForeignPropertyRecordType.OtherForeignPropertyMaximumYearlyCostAmount = Convert.ToString((int)this.HJ(this.L.RQ.T1135, DER.Z(2625) + suffix));
            int amount = (int)this.HJ(this.L.RQ.T1135, DER.Z(2636) + suffix);
            // A zero amount leaves the field unset; any non-zero value is written, negatives
            // included, so -250 becomes "-250". The same variable is reused for each later amount.
            if (amount != 0)
                otherForeignPropertyRecordType.OtherForeignPropertyYearEndCostAmount = Convert.ToString(amount);
            amount = (int)this.HJ(this.L.RQ.T1135, DER.Z(2647) + suffix);
            if (amount != 0)
                otherForeignPropertyRecordType.OtherForeignPropertyIncomeLossAmount = Convert.ToString(amount);
            amount = (int)this.HJ(this.L.RQ.T1135, DER.Z(2658) + suffix);
            if (amount != 0)
                otherForeignPropertyRecordType.OtherForeignPropertyDispositionGainLossAmount = Convert.ToString(amount);
            return otherForeignPropertyRecordType;
        }

        /// <summary>
        /// Same mapping as the keyed overload, but values come from the record's own members. When
        /// a check method such as L() or BK() returns true, the paired value is taken as empty or
        /// zero and is therefore left out of the result.
        /// </summary>
        private T1135XML.OtherForeignPropertyRecordType RL(CZQ record)
        {
            T1135XML.OtherForeignPropertyRecordType otherForeignPropertyRecordType = new T1135XML.OtherForeignPropertyRecordType();
            string description = record.L() ? "" : record.Q;
            if (description.Length > 0)
            {
                otherForeignPropertyRecordType.OtherForeignPropertyDescription = new T1135XML.NameDescription();
                otherForeignPropertyRecordType.OtherForeignPropertyDescription.Value = description;
            }
            string countryCode = record.V() ? "" : record.C;
            if (countryCode.Length > 0)
                otherForeignPropertyRecordType.OtherForeignPropertyCountryCode = countryCode;
            // R has no check method in front of it, so the maximum yearly amount is always taken
            // from the record and always written, even when it is zero.
            otherForeignPropertyRecordType.OtherForeignPropertyMaximumYearlyCostAmount = Convert.ToString((int)record.R);
            // BK() guards D, CK() guards O and DK() guards W; a true check forces 0, which then
            // skips the assignment just like a real zero would.
            int amount = record.BK() ? 0 : (int)record.D;
            if (amount != 0)
                otherForeignPropertyRecordType.OtherForeignPropertyYearEndCostAmount = Convert.ToString(amount);
            amount = record.CK() ? 0 : (int)record.O;
            if (amount != 0)
                otherForeignPropertyRecordType.OtherForeignPropertyIncomeLossAmount = Convert.ToString(amount);
            amount = record.DK() ? 0 : (int)record.W;
            if (amount != 0)
                otherForeignPropertyRecordType.OtherForeignPropertyDispositionGainLossAmount = Convert.ToString(amount);
            return otherForeignPropertyRecordType;
        }

        /// <summary>
        /// Real-property counterpart of the keyed RL, with its own run of DER.Z keys: description
        /// and country are set only when non-empty, the maximum is always written, and the other
        /// three amounts only when non-zero.
        /// </summary>
        private T1135XML.ForeignRealPropertyRecordType DL(VKQ record, string suffix)
        {
            T1135XML.ForeignRealPropertyRecordType propertyRecordType = new T1135XML.ForeignRealPropertyRecordType();
            string description = this.SJ(record, DER.Z(2669) + suffix);
            if (description.Length > 0)
            {
                propertyRecordType.ForeignRealPropertyDescription = new T1135XML.NameDescription();
                propertyRecordType.ForeignRealPropertyDescription.Value = description;
            }
            string countryCode = this.SJ(record, DER.Z(2680) + suffix);
            if (countryCode.Length > 0)
                propertyRecordType.ForeignRealPropertyCountryCode = countryCode;
            // Written unconditionally, so the record always carries a maximum yearly cost, "0"
            // included.
            propertyRecordType.ForeignRealPropertyMaximumYearlyCostAmount = Convert.ToString((int)this.HJ(this.L.RQ.T1135, DER.Z(2691) + suffix));
            int amount = (int)this.HJ(this.L.RQ.T1135, DER.Z(2702) + suffix);
            if (amount != 0)
                propertyRecordType.ForeignRealPropertyYearEndCostAmount = Convert.ToString(amount);
            amount = (int)this.HJ(this.L.RQ.T1135, DER.Z(2713) + suffix);
            if (amount != 0)
                propertyRecordType.ForeignRealPropertyIncomeLossAmount = Convert.ToString(amount);
            amount = (int)this.HJ(this.L.RQ.T1135, DER.Z(2724) + suffix);
            if (amount != 0)
                propertyRecordType.ForeignRealPropertyDispositionGainLossAmount = Convert.ToString(amount);
            return propertyRecordType;
        }

        /// <summary>
        /// Typed real-property overload; it pairs the same check methods with the same members as
        /// RL(CZQ): L with Q, V with C, BK with D, CK with O and DK with W.
        /// </summary>
        private T1135XML.ForeignRealPropertyRecordType DL(QZQ record)
        {
            T1135XML.ForeignRealPropertyRecordType propertyRecordType = new T1135XML.ForeignRealPropertyRecordType();
            string description = record.L() ? "" : record.Q;
            if (description.Length > 0)
            {
                propertyRecordType.ForeignRealPropertyDescription = new T1135XML.NameDescription();
                propertyRecordType.ForeignRealPropertyDescription.Value = description;
            }
            string countryCode = record.V() ? "" : record.C;
            if (countryCode.Length > 0)
                propertyRecordType.ForeignRealPropertyCountryCode = countryCode;
            propertyRecordType.ForeignRealPropertyMaximumYearlyCostAmount = Convert.ToString((int)record.R);
            int amount = record.BK() ? 0 : (int)record.D;
            if (amount != 0)
                propertyRecordType.ForeignRealPropertyYearEndCostAmount = Convert.ToString(amount);
            amount = record.CK() ? 0 : (int)record.O;
            if (amount != 0)
                propertyRecordType.ForeignRealPropertyIncomeLossAmount = Convert.ToString(amount);
            amount = record.DK() ? 0 : (int)record.W;
            if (amount != 0)
                propertyRecordType.ForeignRealPropertyDispositionGainLossAmount = Convert.ToString(amount);
            return propertyRecordType;
        }

        /// <summary>
        /// Trust-interest builder. It differs from the others by carrying five amounts: the maximum
        /// is always written, while year-end, income, capital and disposition amounts appear only
        /// when non-zero after the cast.
        /// </summary>
        private T1135XML.NonResidentTrustInterestRecordType FL(VKQ record, string suffix)
        {
            T1135XML.NonResidentTrustInterestRecordType interestRecordType = new T1135XML.NonResidentTrustInterestRecordType();
            string name = this.SJ(record, DER.Z(2735) + suffix);
            if (name.Length > 0)
            {
                interestRecordType.NonResidentTrustInterestName = new T1135XML.NameDescription();
                interestRecordType.NonResidentTrustInterestName.Value = name;
            }
            string countryCode = this.SJ(record, DER.Z(2746) + suffix);
            if (countryCode.Length > 0)
                interestRecordType.NonResidentTrustInterestCountryCode = countryCode;
            // Always written; a zero here still produces "0" in the record.
            interestRecordType.NonResidentTrustInterestMaximumYearlyCostAmount = Convert.ToString((int)this.HJ(this.L.RQ.T1135, DER.Z(2757) + suffix));
            int amount = (int)this.HJ(this.L.RQ.T1135, DER.Z(2768) + suffix);
            if (amount != 0)
                interestRecordType.NonResidentTrustInterestYearEndCostAmount = Convert.ToString(amount);
            amount = (int)this.HJ(this.L.RQ.T1135, DER.Z(2779) + suffix);
            if (amount != 0)
                interestRecordType.NonResidentTrustInterestIncomeReceivedAmount = Convert.ToString(amount);
            amount = (int)this.HJ(this.L.RQ.T1135, DER.Z(2790) + suffix);
            if (amount != 0)
                interestRecordType.NonResidentTrustInterestCapitalReceivedAmount = Convert.ToString(amount);
            amount = (int)this.HJ(this.L.RQ.T1135, DER.Z(2801) + suffix);
            if (amount != 0)
                interestRecordType.NonResidentTrustInterestDispositionGainLossAmount = Convert.ToString(amount);
            return interestRecordType;
        }

        /// <summary>
        /// Typed trust overload, with its own check methods: U guards the name, XK the country, QK,
        /// RK, FK and WK the four conditional amounts. The disposition amount comes from member M,
        /// since W holds the capital amount here.
        /// </summary>
        private T1135XML.NonResidentTrustInterestRecordType FL(BZQ record)
        {
            T1135XML.NonResidentTrustInterestRecordType interestRecordType = new T1135XML.NonResidentTrustInterestRecordType();
            string name = record.U() ? "" : record.Q;
            if (name.Length > 0)
            {
                interestRecordType.NonResidentTrustInterestName = new T1135XML.NameDescription();
                interestRecordType.NonResidentTrustInterestName.Value = name;
            }
            string countryCode = record.XK() ? "" : record.C;
            if (countryCode.Length > 0)
                interestRecordType.NonResidentTrustInterestCountryCode = countryCode;
            interestRecordType.NonResidentTrustInterestMaximumYearlyCostAmount = Convert.ToString((int)record.R);
            int amount = record.QK() ? 0 : (int)record.D;
            if (amount != 0)
                interestRecordType.NonResidentTrustInterestYearEndCostAmount = Convert.ToString(amount);
            amount = record.RK() ? 0 : (int)record.O;
            if (amount != 0)
                interestRecordType.NonResidentTrustInterestIncomeReceivedAmount = Convert.ToString(amount);
            amount = record.FK() ? 0 : (int)record.W;
            if (amount != 0)
                interestRecordType.NonResidentTrustInterestCapitalReceivedAmount = Convert.ToString(amount);
            // WK() forces zero, and so an omitted field, for the disposition amount regardless of
            // what M holds.
            amount = record.WK() ? 0 : (int)record.M;
            if (amount != 0)
                interestRecordType.NonResidentTrustInterestDispositionGainLossAmount = Convert.ToString(amount);
            return interestRecordType;
        }

        /// <summary>
        /// Indebtedness builder following the keyed pattern: text from SJ, amounts from HJ on
        /// this.L.RQ.T1135, with the maximum always set and the remaining three amounts only when
        /// non-zero.
        /// </summary>
        private T1135XML.NonResidentIndebtednessRecordType YL(VKQ record, string suffix)
        {
            T1135XML.NonResidentIndebtednessRecordType indebtednessRecordType = new T1135XML.NonResidentIndebtednessRecordType();
            string description = this.SJ(record, DER.Z(2812) + suffix);
            if (description.Length > 0)
            {
                indebtednessRecordType.NonResidentIndebtednessDescription = new T1135XML.NameDescription();
                indebtednessRecordType.NonResidentIndebtednessDescription.Value = description;
            }
            string countryCode = this.SJ(record, DER.Z(2823) + suffix);
            if (countryCode.Length > 0)
                indebtednessRecordType.NonResidentIndebtednessCountryCode = countryCode;
            indebtednessRecordType.NonResidentIndebtednessMaximumYearlyCostAmount = Convert.ToString((int)this.HJ(this.L.RQ.T1135, DER.Z(2834) + suffix));
            int amount = (int)this.HJ(this.L.RQ.T1135, DER.Z(2845) + suffix);
            if (amount != 0)
                indebtednessRecordType.NonResidentIndebtednessYearEndCostAmount = Convert.ToString(amount);
            amount = (int)this.HJ(this.L.RQ.T1135, DER.Z(2856) + suffix);
            if (amount != 0)
                indebtednessRecordType.NonResidentIndebtednessIncomeLossAmount = Convert.ToString(amount);
            amount = (int)this.HJ(this.L.RQ.T1135, DER.Z(2867) + suffix);
            if (amount != 0)
                indebtednessRecordType.NonResidentIndebtednessDispositionGainLossAmount = Convert.ToString(amount);
            return indebtednessRecordType;
        }

        /// <summary>
        /// Typed indebtedness overload; the check-to-member pairing matches RL(CZQ), so a true
        /// check blanks the paired value and leaves the field unset.
        /// </summary>
        private T1135XML.NonResidentIndebtednessRecordType YL(ZZQ record)
        {
            T1135XML.NonResidentIndebtednessRecordType indebtednessRecordType = new T1135XML.NonResidentIndebtednessRecordType();
            string description = record.L() ? "" : record.Q;
            if (description.Length > 0)
            {
                indebtednessRecordType.NonResidentIndebtednessDescription = new T1135XML.NameDescription();
                indebtednessRecordType.NonResidentIndebtednessDescription.Value = description;
            }
            string countryCode = record.V() ? "" : record.C;
            if (countryCode.Length > 0)
                indebtednessRecordType.NonResidentIndebtednessCountryCode = countryCode;
            indebtednessRecordType.NonResidentIndebtednessMaximumYearlyCostAmount = Convert.ToString((int)record.R);
            int amount = record.BK() ? 0 : (int)record.D;
            if (amount != 0)
                indebtednessRecordType.NonResidentIndebtednessYearEndCostAmount = Convert.ToString(amount);
            amount = record.CK() ? 0 : (int)record.O;
            if (amount != 0)
                indebtednessRecordType.NonResidentIndebtednessIncomeLossAmount = Convert.ToString(amount);
            amount = record.DK() ? 0 : (int)record.W;
            if (amount != 0)
                indebtednessRecordType.NonResidentIndebtednessDispositionGainLossAmount = Convert.ToString(amount);
            return indebtednessRecordType;
        }

        /// <summary>
        /// Corporation-share builder on the keyed pattern. The name goes into a new NameDescription
        /// only when non-empty, and the share amounts follow the zero-skipping rule apart from the
        /// maximum.
        /// </summary>
        private T1135XML.NonResidentCorporationShareRecordType OL(VKQ record, string suffix)
        {
            T1135XML.NonResidentCorporationShareRecordType corporationShareRecordType = new T1135XML.NonResidentCorporationShareRecordType();
            string name = this.SJ(record, DER.Z(2878) + suffix);
            if (name.Length > 0)
            {
                corporationShareRecordType.NonResidentCorporationName = new T1135XML.NameDescription();
                corporationShareRecordType.NonResidentCorporationName.Value = name;
            }
            string countryCode = this.SJ(record, DER.Z(2889) + suffix);
            if (countryCode.Length > 0)
                corporationShareRecordType.NonResidentCorporationCountryCode = countryCode;
            // The maximum is the only amount written even at zero.
            corporationShareRecordType.NonResidentCorporationShareMaximumYearlyCostAmount = Convert.ToString((int)this.HJ(this.L.RQ.T1135, DER.Z(2900) + suffix));
            int amount = (int)this.HJ(this.L.RQ.T1135, DER.Z(2911) + suffix);
            if (amount != 0)
                corporationShareRecordType.NonResidentCorporationShareYearEndCostAmount = Convert.ToString(amount);
            amount = (int)this.HJ(this.L.RQ.T1135, DER.Z(2922) + suffix);
            if (amount != 0)
                corporationShareRecordType.NonResidentCorporationShareIncomeLossAmount = Convert.ToString(amount);
            amount = (int)this.HJ(this.L.RQ.T1135, DER.Z(2933) + suffix);
            if (amount != 0)
                corporationShareRecordType.NonResidentCorporationShareDispositionGainLossAmount = Convert.ToString(amount);
            return corporationShareRecordType;
        }

        /// <summary>
        /// Typed corporation-share overload with the same check pairing as RL(CZQ).
        /// </summary>
        private T1135XML.NonResidentCorporationShareRecordType OL(KZQ record)
        {
            T1135XML.NonResidentCorporationShareRecordType corporationShareRecordType = new T1135XML.NonResidentCorporationShareRecordType();
            string name = record.L() ? "" : record.Q;
            if (name.Length > 0)
            {
                corporationShareRecordType.NonResidentCorporationName = new T1135XML.NameDescription();
                corporationShareRecordType.NonResidentCorporationName.Value = name;
            }
            string countryCode = record.V() ? "" : record.C;
            if (countryCode.Length > 0)
                corporationShareRecordType.NonResidentCorporationCountryCode = countryCode;
            corporationShareRecordType.NonResidentCorporationShareMaximumYearlyCostAmount = Convert.ToString((int)record.R);
            int amount = record.BK() ? 0 : (int)record.D;
            if (amount != 0)
                corporationShareRecordType.NonResidentCorporationShareYearEndCostAmount = Convert.ToString(amount);
            amount = record.CK() ? 0 : (int)record.O;
            if (amount != 0)
                corporationShareRecordType.NonResidentCorporationShareIncomeLossAmount = Convert.ToString(amount);
            amount = record.DK() ? 0 : (int)record.W;
            if (amount != 0)
                corporationShareRecordType.NonResidentCorporationShareDispositionGainLossAmount = Convert.ToString(amount);
            return corporationShareRecordType;
        }

        /// <summary>
        /// Funds builder. It has only two conditional amounts, year-end held and income or loss,
        /// while the maximum held amount is always written.
        /// </summary>
        private T1135XML.ForeignFundsRecordType WL(VKQ record, string suffix)
        {
            T1135XML.ForeignFundsRecordType foreignFundsRecordType = new T1135XML.ForeignFundsRecordType();
            string name = this.SJ(record, DER.Z(2944) + suffix);
            if (name.Length > 0)
            {
                foreignFundsRecordType.ForeignFundsBankEntityName = new T1135XML.NameDescription();
                foreignFundsRecordType.ForeignFundsBankEntityName.Value = name;
            }
            string countryCode = this.SJ(record, DER.Z(2955) + suffix);
            if (countryCode.Length > 0)
                foreignFundsRecordType.ForeignFundsCountryCode = countryCode;
            // Unconditional, so a zero maximum still yields "0".
            foreignFundsRecordType.ForeignFundsMaximumYearlyHeldAmount = Convert.ToString((int)this.HJ(this.L.RQ.T1135, DER.Z(2966) + suffix));
            int amount = (int)this.HJ(this.L.RQ.T1135, DER.Z(2977) + suffix);
            if (amount != 0)
                foreignFundsRecordType.ForeignFundsHeldYearEndAmount = Convert.ToString(amount);
            amount = (int)this.HJ(this.L.RQ.T1135, DER.Z(2988) + suffix);
            if (amount != 0)
                foreignFundsRecordType.ForeignFundsIncomeLossAmount = Convert.ToString(amount);
            return foreignFundsRecordType;
        }

        /// <summary>
        /// Typed funds overload with its own checks: N guards the name, U the country, ZK the
        /// year-end amount and QK the income amount; R is always written.
        /// </summary>
        private T1135XML.ForeignFundsRecordType WL(XZQ record)
        {
            T1135XML.ForeignFundsRecordType foreignFundsRecordType = new T1135XML.ForeignFundsRecordType();
            string name = record.N() ? "" : record.Q;
            if (name.Length > 0)
            {
                foreignFundsRecordType.ForeignFundsBankEntityName = new T1135XML.NameDescription();
                foreignFundsRecordType.ForeignFundsBankEntityName.Value = name;
            }
            string countryCode = record.U() ? "" : record.C;
            if (countryCode.Length > 0)
                foreignFundsRecordType.ForeignFundsCountryCode = countryCode;
            foreignFundsRecordType.ForeignFundsMaximumYearlyHeldAmount = Convert.ToString((int)record.R);
            int amount = record.ZK() ? 0 : (int)record.D;
            if (amount != 0)
                foreignFundsRecordType.ForeignFundsHeldYearEndAmount = Convert.ToString(amount);
            amount = record.QK() ? 0 : (int)record.O;
            if (amount != 0)
                foreignFundsRecordType.ForeignFundsIncomeLossAmount = Convert.ToString(amount);
            return foreignFundsRecordType;
        }

        /// <summary>
        /// Counts how many of four keyed values are non-zero, so the result runs from 0 to 4. Here
        /// the prefix comes before each DER.Z key, the reverse of the builders, which append a
        /// suffix. record is not used. Example: values 100, 0, -5, 0 give 2.
        /// </summary>
        private int GL(VKQ record, string prefix)
        {
            int count = 0;
            // A value that truncates to zero on the int cast, for a floating value such as 0.4, is
            // not counted.
            if ((int)this.HJ(this.L.RQ.T1135, prefix + DER.Z(2999)) != 0)
                ++count;
            if ((int)this.HJ(this.L.RQ.T1135, prefix + DER.Z(3008)) != 0)
                ++count;
            if ((int)this.HJ(this.L.RQ.T1135, prefix + DER.Z(3017)) != 0)
                ++count;
            if ((int)this.HJ(this.L.RQ.T1135, prefix + DER.Z(3026)) != 0)
                ++count;
            return count;
        }

        /// <summary>
        /// Counts table rows whose value in one column passes PJ. entryCount only acts as a switch:
        /// any non-zero value enables the scan, and its size does not limit how many rows are
        /// counted.
        /// </summary>
        private int GL(int entryCount, DataTable table)
        {
            int count = 0;
            // With entryCount zero the table is never read and 0 is returned, even if rows exist.
            if (entryCount != 0)
            {
                // Walks the rows by hand and disposes the enumerator in finally, which matches
                // what foreach would do.
                IEnumerator enumerator = table.Rows.GetEnumerator();
                try
                {
                    while (enumerator.MoveNext())
                    {
                        DataRow row = (DataRow)enumerator.Current;
                        // A null cell is treated as 0.0 and still goes through PJ, so whether an
                        // empty cell counts depends on what PJ returns for zero.
                        double value = 0.0;
                        if (!row.IsNull(DER.Z(3035)))
                        {
                            // The unboxing cast needs the column to hold double values; any other
                            // stored type throws InvalidCastException and ends the count.
                            value = (double)row[DER.Z(3035)];
                        }
                        if (this.PJ(value))
                            ++count;
                    }
                }
                finally
                {
                    IDisposable disposable = enumerator as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }
            }
            return count;
        }

        /// <summary>
        /// Validates a document and reports through the static fields B and K, so every call shares
        /// them, and one validation should finish before the next begins. The method either returns
        /// normally or throws a single Exception carrying B.
        /// </summary>
        public static void ML(XmlDocument document)
        {
            // Both fields are reset before validating, so text or a count left by an earlier call
            // cannot make this call throw.
            DSB.B = DER.Z(37056);
            DSB.K = 0;
            try
            {
                // The schema in DSB.ZL is added to the document's own schema set, which Validate
                // then uses.
                document.Schemas.Add(DSB.ZL);
                // Because PL is passed as the handler, Validate reports problems to PL rather than
                // throwing them directly.
                ValidationEventHandler validationEventHandler = new ValidationEventHandler(DSB.PL);
                // Any exception from adding the schema or validating is caught and discarded
                // below, so the result rests only on K.
                document.Validate(validationEventHandler);
            }
            catch (Exception)
            {
            }
            // An exception is thrown only when K rose above zero after the reset; its message is
            // whatever B holds at that point.
            if (DSB.K > 0)
            {
                throw new Exception(DSB.B);
            }
        }
    }
}
