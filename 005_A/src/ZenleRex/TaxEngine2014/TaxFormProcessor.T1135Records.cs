/*
 * Turns stored T1135 tax data into typed record objects of the T1135 XML model, counts filled-in
 * entries, and validates a finished XML document against a schema. Each record kind (funds,
 * corporation shares, indebtedness, trust interests, real property, other property) has a pair of
 * builders. One reads a numbered slot of the main data through field names built from a prefix;
 * the other reads one attachment row whose Desc, Code and Col1..ColN columns map in order onto the
 * record's fields. The Canadian-held kind has only the attachment-row builder. In every builder a
 * text value is copied only when non-empty, the maximum amount is written whatever its value, and
 * each later amount is written only when non-zero. ValidateT1135 works through static W and C,
 * which it resets before each run and reads afterwards.
 */
using System;
using System.Data;
using System.Xml;
using ZenleRex.TaxEngine2014.T1135XML;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace ZenleRex.TaxEngine2014
{
	public abstract partial class TaxFormProcessor
	{
        /// <summary>
        /// Counts how many of four year-end held amounts in engMgr.DataCache.T1135 are non-zero, so
        /// the result lies between 0 and 4. The field names are the prefix followed by
        /// "_HeldYEAmt1" through "_HeldYEAmt4". For example, prefix "P" with stored amounts 0, 250,
        /// 0 and 10 gives a result of 2.
        /// </summary>
        private int QX(TaxDataRep.T1135Row t1135Row, string moneyFieldPrefix)
        {
            int activityCount = 0;

            if ((int)GetValue(engMgr.DataCache.T1135, moneyFieldPrefix + "_HeldYEAmt1") != 0)
                activityCount++;
            if ((int)GetValue(engMgr.DataCache.T1135, moneyFieldPrefix + "_HeldYEAmt2") != 0)
                activityCount++;
            if ((int)GetValue(engMgr.DataCache.T1135, moneyFieldPrefix + "_HeldYEAmt3") != 0)
                activityCount++;
            if ((int)GetValue(engMgr.DataCache.T1135, moneyFieldPrefix + "_HeldYEAmt4") != 0)
                activityCount++;

            return activityCount;
        }

        /// <summary>
        /// Counts rows of the given table whose t1135_OtherCost passes NzeroDol. The count argument
        /// is only compared with zero, so it acts as a guard that skips the scan entirely.
        /// </summary>
        private int QX(int count, DataTable at6Or7Table)
        {
            int activityCount = 0;

            // With count 0 the table is never touched, so 0 comes back even when the table has
            // rows, and a null at6Or7Table is tolerated only in this case; foreach over a null
            // table would throw NullReferenceException.
            if (count == 0)
                return activityCount;

            foreach (DataRow at6or7Row in at6Or7Table.Rows)
            {                
                // A null cell is treated as 0.0, so it is judged exactly like an explicitly stored
                // zero cost.
                double temp = 0d;
                // The unboxing cast needs the column to hold doubles; a cell boxed as any other
                // type, decimal for instance, throws InvalidCastException here.
                if (!at6or7Row.IsNull("t1135_OtherCost"))
                    temp = (double)at6or7Row["t1135_OtherCost"];

                // Example: three rows with costs 0, null and 12.5 yield 1 when NzeroDol accepts
                // 12.5 and rejects 0.
                if (NzeroDol(temp))
                    activityCount++;
            }
            return activityCount;
        }

        /// <summary>
        /// Builds a funds record from the numbered slot named by moneyFieldPrefix. With prefix "2"
        /// it reads "_Entity2" and "_Country2" as text through GetString, and "_HeldMaxAmt2",
        /// "_HeldYEAmt2" and "_IncomeAmt2" as amounts from engMgr.DataCache.T1135. Name and country
        /// stay null when their text is empty.
        /// </summary>
        private ForeignFundsRecordType PX(TaxDataRep.T1135Row t1135Row, string moneyFieldPrefix)
        {
            ForeignFundsRecordType foreignFundsRecordType = new ForeignFundsRecordType();

            string stringVal = GetString(t1135Row, "_Entity" + moneyFieldPrefix);
            // Length is read directly, so GetString has to return a non-null string here; a null
            // would throw NullReferenceException before the check runs.
            if (stringVal.Length > 0)
            {
                // A new NameDescription is created only on this branch, so an empty name leaves
                // the property null rather than holding an empty wrapper.
                foreignFundsRecordType.ForeignFundsBankEntityName = new NameDescription();
                foreignFundsRecordType.ForeignFundsBankEntityName.Value = stringVal;
            }

            // The country lookup uses the same prefix, so name and country always come from the
            // same numbered slot.
            stringVal = GetString(t1135Row, "_Country" + moneyFieldPrefix);
            if (stringVal.Length > 0)
            {
                foreignFundsRecordType.ForeignFundsCountryCode = stringVal;
            }

            // The maximum held amount is written even when it is zero, so a slot with no data
            // still yields "0". Convert.ToString(int) prints plain digits with no group
            // separators; for example, 15000 becomes "15000".
            foreignFundsRecordType.ForeignFundsMaximumYearlyHeldAmount = Convert.ToString((int)GetValue(engMgr.DataCache.T1135, "_HeldMaxAmt" + moneyFieldPrefix));

            // Unlike the maximum, a year-end amount of 0 leaves the property null. For 0 the field
            // stays unset; for -300 it becomes "-300".
            int temp = (int)GetValue(engMgr.DataCache.T1135, "_HeldYEAmt" + moneyFieldPrefix);
            if (temp != 0)
            {
                foreignFundsRecordType.ForeignFundsHeldYearEndAmount = Convert.ToString(temp);
            }

            // temp is reused for the income or loss amount, which follows the same non-zero rule;
            // negative values pass the check and are written with their sign.
            temp = (int)GetValue(engMgr.DataCache.T1135, "_IncomeAmt" + moneyFieldPrefix);
            if (temp != 0)
            {
                foreignFundsRecordType.ForeignFundsIncomeLossAmount = Convert.ToString(temp);
            }
            return foreignFundsRecordType;
        }

        /// <summary>
        /// Builds the same funds record from one attachment row: Desc gives the entity name, Code
        /// the country, Col1 the maximum, Col2 the year-end amount and Col3 the income. Desc, Code,
        /// Col2 and Col3 are read through their Is…Null guards, so a null there becomes empty text
        /// or 0.
        /// </summary>
        private ForeignFundsRecordType PX(TaxDataRep.T1135_AT1Row t1135_AT1Row)
        {
            ForeignFundsRecordType foreignFundsRecordType = new ForeignFundsRecordType();

            string stringVal = !t1135_AT1Row.IsDescNull() ? t1135_AT1Row.Desc : string.Empty;
            if (stringVal.Length > 0)
            {
                foreignFundsRecordType.ForeignFundsBankEntityName = new NameDescription();
                foreignFundsRecordType.ForeignFundsBankEntityName.Value = stringVal;
            }

            // Code is copied as it stands, without trimming, so a code made only of spaces still
            // counts as non-empty and is written.
            stringVal = !t1135_AT1Row.IsCodeNull() ? t1135_AT1Row.Code : string.Empty;
            if (stringVal.Length > 0)
            {
                foreignFundsRecordType.ForeignFundsCountryCode = stringVal;
            }

            // Col1 is read without an IsCol1Null check, so each row of this table must carry a
            // maximum value; in a typed DataSet, reading a null cell through its property throws
            // StrongTypingException.
            foreignFundsRecordType.ForeignFundsMaximumYearlyHeldAmount = Convert.ToString((int)t1135_AT1Row.Col1);

            // A null Col2 becomes 0 and so leaves the year-end amount unset, exactly as a stored
            // zero would.
            int yVal = !t1135_AT1Row.IsCol2Null() ? (int)t1135_AT1Row.Col2 : 0;
            if (yVal != 0)
            {
                foreignFundsRecordType.ForeignFundsHeldYearEndAmount = Convert.ToString(yVal);
            }

            yVal = !t1135_AT1Row.IsCol3Null() ? (int)t1135_AT1Row.Col3 : 0;
            if (yVal != 0)
            {
                foreignFundsRecordType.ForeignFundsIncomeLossAmount = Convert.ToString(yVal);
            }

            return foreignFundsRecordType;
        }

        /// <summary>
        /// Builds a corporation-share record from the slot named by the prefix, with "_Corp" and
        /// "_Country" for text and "_CostMaxAmt", "_CostYEAmt", "_IncomeAmt" and "_CapGainAmt" for
        /// amounts. Example: a slot holding 8000, 0, 0 and -120 yields a maximum of "8000", no
        /// year-end cost, no income, and a disposition amount of "-120".
        /// </summary>
        private NonResidentCorporationShareRecordType RX(TaxDataRep.T1135Row t1135Row, string moneyFieldPrefix)
        {
            NonResidentCorporationShareRecordType nonResidentCorporationShareRecordType = new NonResidentCorporationShareRecordType();

            // The name field here starts with "_Corp", where the funds builder uses "_Entity"; the
            // country field name is shared by every slot-based builder.
            string stringVal = GetString(t1135Row, "_Corp" + moneyFieldPrefix);
            if (stringVal.Length > 0)
            {
                nonResidentCorporationShareRecordType.NonResidentCorporationName = new NameDescription();
                nonResidentCorporationShareRecordType.NonResidentCorporationName.Value = stringVal;
            }

            stringVal = GetString(t1135Row, "_Country" + moneyFieldPrefix);
            if (stringVal.Length > 0)
            {
                nonResidentCorporationShareRecordType.NonResidentCorporationCountryCode = stringVal;
            }
            
            nonResidentCorporationShareRecordType.NonResidentCorporationShareMaximumYearlyCostAmount = Convert.ToString((int)GetValue(engMgr.DataCache.T1135, "_CostMaxAmt" + moneyFieldPrefix));

            // A zero year-end cost leaves the element unset; only the maximum is written
            // regardless of its value.
            int temp = (int)GetValue(engMgr.DataCache.T1135, "_CostYEAmt" + moneyFieldPrefix);
            if (temp != 0)
            {
                nonResidentCorporationShareRecordType.NonResidentCorporationShareYearEndCostAmount = Convert.ToString(temp);
            }

            temp = (int)GetValue(engMgr.DataCache.T1135, "_IncomeAmt" + moneyFieldPrefix);
            if (temp != 0)
            {
                nonResidentCorporationShareRecordType.NonResidentCorporationShareIncomeLossAmount = Convert.ToString(temp);
            }

            temp = (int)GetValue(engMgr.DataCache.T1135, "_CapGainAmt" + moneyFieldPrefix);
            if (temp != 0)
            {
                nonResidentCorporationShareRecordType.NonResidentCorporationShareDispositionGainLossAmount = Convert.ToString(temp);
            }

            return nonResidentCorporationShareRecordType;
        }

        /// <summary>
        /// Attachment-row twin of the slot-based corporation builder. It maps Desc, Code, Col1,
        /// Col2, Col3 and Col4 onto name, country, maximum cost, year-end cost, income, and
        /// disposition gain or loss. Only Col1 lacks a null guard, so it must be filled on every
        /// row.
        /// </summary>
        private NonResidentCorporationShareRecordType RX(TaxDataRep.T1135_AT2Row t1135_AT2Row)
        {
            NonResidentCorporationShareRecordType nonResidentCorporationShareRecordType = new NonResidentCorporationShareRecordType();

            string stringVal = !t1135_AT2Row.IsDescNull() ? t1135_AT2Row.Desc : string.Empty;
            if (stringVal.Length > 0)
            {
                nonResidentCorporationShareRecordType.NonResidentCorporationName = new NameDescription();
                nonResidentCorporationShareRecordType.NonResidentCorporationName.Value = stringVal;
            }

            stringVal = !t1135_AT2Row.IsCodeNull() ? t1135_AT2Row.Code : string.Empty;
            if (stringVal.Length > 0)
            {
                nonResidentCorporationShareRecordType.NonResidentCorporationCountryCode = stringVal;
            }

            nonResidentCorporationShareRecordType.NonResidentCorporationShareMaximumYearlyCostAmount = Convert.ToString((int)t1135_AT2Row.Col1);

            int yVal = !t1135_AT2Row.IsCol2Null() ? (int)t1135_AT2Row.Col2 : 0;
            if (yVal != 0)
            {
                nonResidentCorporationShareRecordType.NonResidentCorporationShareYearEndCostAmount = Convert.ToString(yVal);
            }

            yVal = !t1135_AT2Row.IsCol3Null() ? (int)t1135_AT2Row.Col3 : 0;
            if (yVal != 0)
            {
                nonResidentCorporationShareRecordType.NonResidentCorporationShareIncomeLossAmount = Convert.ToString(yVal);
            }

            // Col4 has no counterpart in the funds attachment; here it feeds the disposition gain
            // or loss and is skipped when null or zero.
            yVal = !t1135_AT2Row.IsCol4Null() ? (int)t1135_AT2Row.Col4 : 0;
            if (yVal != 0)
            {
                nonResidentCorporationShareRecordType.NonResidentCorporationShareDispositionGainLossAmount = Convert.ToString(yVal);
            }

            return nonResidentCorporationShareRecordType;
        }

        /// <summary>
        /// Builds an indebtedness record. It reads the same four amount fields as the corporation
        /// builder but takes its text from "_Desc" plus the prefix, and stores it as a description
        /// rather than a name.
        /// </summary>
        private NonResidentIndebtednessRecordType IX(TaxDataRep.T1135Row t1135Row, string moneyFieldPrefix)
        {
            NonResidentIndebtednessRecordType nonResidentIndebtednessRecordType = new NonResidentIndebtednessRecordType();

            string stringVal = GetString(t1135Row, "_Desc" + moneyFieldPrefix);
            if (stringVal.Length > 0)
            {
                nonResidentIndebtednessRecordType.NonResidentIndebtednessDescription = new NameDescription();
                nonResidentIndebtednessRecordType.NonResidentIndebtednessDescription.Value = stringVal;
            }

            stringVal = GetString(t1135Row, "_Country" + moneyFieldPrefix);
            if (stringVal.Length > 0)
            {
                nonResidentIndebtednessRecordType.NonResidentIndebtednessCountryCode = stringVal;
            }

            nonResidentIndebtednessRecordType.NonResidentIndebtednessMaximumYearlyCostAmount = Convert.ToString((int)GetValue(engMgr.DataCache.T1135, "_CostMaxAmt" + moneyFieldPrefix));

            int temp = (int)GetValue(engMgr.DataCache.T1135, "_CostYEAmt" + moneyFieldPrefix);
            if (temp != 0)
            {
                nonResidentIndebtednessRecordType.NonResidentIndebtednessYearEndCostAmount = Convert.ToString(temp);
            }

            temp = (int)GetValue(engMgr.DataCache.T1135, "_IncomeAmt" + moneyFieldPrefix);
            if (temp != 0)
            {
                nonResidentIndebtednessRecordType.NonResidentIndebtednessIncomeLossAmount = Convert.ToString(temp);
            }

            temp = (int)GetValue(engMgr.DataCache.T1135, "_CapGainAmt" + moneyFieldPrefix);
            if (temp != 0)
            {
                nonResidentIndebtednessRecordType.NonResidentIndebtednessDispositionGainLossAmount = Convert.ToString(temp);
            }
            return nonResidentIndebtednessRecordType;
        }

        /// <summary>
        /// Uses the same column mapping as the corporation attachment builder: Desc becomes the
        /// description, Code the country, Col1 the maximum cost, Col2 the year-end cost, Col3 the
        /// income, and Col4 the disposition gain or loss.
        /// </summary>
        private NonResidentIndebtednessRecordType IX(TaxDataRep.T1135_AT3Row t1135_AT3Row)
        {
            NonResidentIndebtednessRecordType nonResidentIndebtednessRecordType = new NonResidentIndebtednessRecordType();

            string stringVal = !t1135_AT3Row.IsDescNull() ? t1135_AT3Row.Desc : string.Empty;
            if (stringVal.Length > 0)
            {
                nonResidentIndebtednessRecordType.NonResidentIndebtednessDescription = new NameDescription();
                nonResidentIndebtednessRecordType.NonResidentIndebtednessDescription.Value = stringVal;
            }

            stringVal = !t1135_AT3Row.IsCodeNull() ? t1135_AT3Row.Code : string.Empty;
            if (stringVal.Length > 0)
            {
                nonResidentIndebtednessRecordType.NonResidentIndebtednessCountryCode = stringVal;
            }

            nonResidentIndebtednessRecordType.NonResidentIndebtednessMaximumYearlyCostAmount = Convert.ToString((int)t1135_AT3Row.Col1);

            int yVal = !t1135_AT3Row.IsCol2Null() ? (int)t1135_AT3Row.Col2 : 0;
            if (yVal != 0)
            {
                nonResidentIndebtednessRecordType.NonResidentIndebtednessYearEndCostAmount = Convert.ToString(yVal);
            }

            yVal = !t1135_AT3Row.IsCol3Null() ? (int)t1135_AT3Row.Col3 : 0;
            if (yVal != 0)
            {
                nonResidentIndebtednessRecordType.NonResidentIndebtednessIncomeLossAmount = Convert.ToString(yVal);
            }

            yVal = !t1135_AT3Row.IsCol4Null() ? (int)t1135_AT3Row.Col4 : 0;
            if (yVal != 0)
            {
                nonResidentIndebtednessRecordType.NonResidentIndebtednessDispositionGainLossAmount = Convert.ToString(yVal);
            }

            return nonResidentIndebtednessRecordType;
        }

        /// <summary>
        /// Builds a trust-interest record, the only kind here with five amounts. Besides the
        /// maximum and year-end cost, it keeps income received from "_IncomeAmt", capital received
        /// from "_CapAmt", and disposition gain or loss from "_CapGainAmt", each followed by the
        /// prefix.
        /// </summary>
        private NonResidentTrustInterestRecordType WX(TaxDataRep.T1135Row t1135Row, string moneyFieldPrefix)
        {
            NonResidentTrustInterestRecordType nonResidentTrustInterestRecordType = new NonResidentTrustInterestRecordType();

            string stringVal = GetString(t1135Row, "_Trust" + moneyFieldPrefix);
            if (stringVal.Length > 0)
            {
                nonResidentTrustInterestRecordType.NonResidentTrustInterestName = new NameDescription();
                nonResidentTrustInterestRecordType.NonResidentTrustInterestName.Value = stringVal;
            }

            stringVal = GetString(t1135Row, "_Country" + moneyFieldPrefix);
            if (stringVal.Length > 0)
            {
                nonResidentTrustInterestRecordType.NonResidentTrustInterestCountryCode = stringVal;
            }


            nonResidentTrustInterestRecordType.NonResidentTrustInterestMaximumYearlyCostAmount = Convert.ToString((int)GetValue(engMgr.DataCache.T1135, "_CostMaxAmt" + moneyFieldPrefix));

            int temp = (int)GetValue(engMgr.DataCache.T1135, "_CostYEAmt" + moneyFieldPrefix);
            if (temp != 0)
            {
                nonResidentTrustInterestRecordType.NonResidentTrustInterestYearEndCostAmount = Convert.ToString(temp);
            }

            temp = (int)GetValue(engMgr.DataCache.T1135, "_IncomeAmt" + moneyFieldPrefix);
            if (temp != 0)
            {
                nonResidentTrustInterestRecordType.NonResidentTrustInterestIncomeReceivedAmount = Convert.ToString(temp);
            }

            // "_CapAmt" and "_CapGainAmt" are separate fields, so capital received and disposition
            // gain or loss can differ for the same slot.
            temp = (int)GetValue(engMgr.DataCache.T1135, "_CapAmt" + moneyFieldPrefix);
            if (temp != 0)
            {
                nonResidentTrustInterestRecordType.NonResidentTrustInterestCapitalReceivedAmount = Convert.ToString(temp);
            }

            temp = (int)GetValue(engMgr.DataCache.T1135, "_CapGainAmt" + moneyFieldPrefix);
            if (temp != 0)
            {
                nonResidentTrustInterestRecordType.NonResidentTrustInterestDispositionGainLossAmount = Convert.ToString(temp);
            }

            return nonResidentTrustInterestRecordType;
        }

        /// <summary>
        /// Reads five amount columns, one more than the other attachment builders: Col3 is income
        /// received, Col4 capital received and Col5 disposition gain or loss. The table's column
        /// order must follow this mapping, or amounts land in the wrong elements.
        /// </summary>
        private NonResidentTrustInterestRecordType WX(TaxDataRep.T1135_AT4Row t1135_AT4Row)
        {
            NonResidentTrustInterestRecordType nonResidentTrustInterestRecordType = new NonResidentTrustInterestRecordType();

            string stringVal = !t1135_AT4Row.IsDescNull() ? t1135_AT4Row.Desc : string.Empty;
            if (stringVal.Length > 0)
            {
                nonResidentTrustInterestRecordType.NonResidentTrustInterestName = new NameDescription();
                nonResidentTrustInterestRecordType.NonResidentTrustInterestName.Value = stringVal;
            }

            stringVal = !t1135_AT4Row.IsCodeNull() ? t1135_AT4Row.Code : string.Empty;
            if (stringVal.Length > 0)
            {
                nonResidentTrustInterestRecordType.NonResidentTrustInterestCountryCode = stringVal;
            }

            nonResidentTrustInterestRecordType.NonResidentTrustInterestMaximumYearlyCostAmount = Convert.ToString((int)t1135_AT4Row.Col1);

            int yVal = !t1135_AT4Row.IsCol2Null() ? (int)t1135_AT4Row.Col2 : 0;
            if (yVal != 0)
            {
                nonResidentTrustInterestRecordType.NonResidentTrustInterestYearEndCostAmount = Convert.ToString(yVal);
            }

            yVal = !t1135_AT4Row.IsCol3Null() ? (int)t1135_AT4Row.Col3 : 0;
            if (yVal != 0)
            {
                nonResidentTrustInterestRecordType.NonResidentTrustInterestIncomeReceivedAmount = Convert.ToString(yVal);
            }

            yVal = !t1135_AT4Row.IsCol4Null() ? (int)t1135_AT4Row.Col4 : 0;
            if (yVal != 0)
            {
                nonResidentTrustInterestRecordType.NonResidentTrustInterestCapitalReceivedAmount = Convert.ToString(yVal);
            }

            // Col5 is guarded like Col2 to Col4, so a null leaves the disposition amount unset.
            yVal = !t1135_AT4Row.IsCol5Null() ? (int)t1135_AT4Row.Col5 : 0;
            if (yVal != 0)
            {
                nonResidentTrustInterestRecordType.NonResidentTrustInterestDispositionGainLossAmount = Convert.ToString(yVal);
            }

            return nonResidentTrustInterestRecordType;
        }
        
        /// <summary>
        /// Builds a real-property record, taking its description from "_Property" plus the prefix
        /// and its amounts from the same cost, income and gain fields as the corporation builder.
        /// </summary>
        private ForeignRealPropertyRecordType MX(TaxDataRep.T1135Row t1135Row, string moneyFieldPrefix)
        {
            ForeignRealPropertyRecordType foreignRealPropertyRecordType = new ForeignRealPropertyRecordType();

            string stringVal = GetString(t1135Row, "_Property" + moneyFieldPrefix);
            if (stringVal.Length > 0)
            {
                foreignRealPropertyRecordType.ForeignRealPropertyDescription = new NameDescription();
                foreignRealPropertyRecordType.ForeignRealPropertyDescription.Value = stringVal;
            }

            stringVal = GetString(t1135Row, "_Country" + moneyFieldPrefix);
            if (stringVal.Length > 0)
            {
                foreignRealPropertyRecordType.ForeignRealPropertyCountryCode = stringVal;
            }

            foreignRealPropertyRecordType.ForeignRealPropertyMaximumYearlyCostAmount = Convert.ToString((int)GetValue(engMgr.DataCache.T1135, "_CostMaxAmt" + moneyFieldPrefix));

            int temp = (int)GetValue(engMgr.DataCache.T1135, "_CostYEAmt" + moneyFieldPrefix);
            if (temp != 0)
            {
                foreignRealPropertyRecordType.ForeignRealPropertyYearEndCostAmount = Convert.ToString(temp);
            }

            temp = (int)GetValue(engMgr.DataCache.T1135, "_IncomeAmt" + moneyFieldPrefix);
            if (temp != 0)
            {
                foreignRealPropertyRecordType.ForeignRealPropertyIncomeLossAmount = Convert.ToString(temp);
            }

            temp = (int)GetValue(engMgr.DataCache.T1135, "_CapGainAmt" + moneyFieldPrefix);
            if (temp != 0)
            {
                foreignRealPropertyRecordType.ForeignRealPropertyDispositionGainLossAmount = Convert.ToString(temp);
            }
            return foreignRealPropertyRecordType;
        }

        /// <summary>
        /// Real-property attachment builder. Desc becomes the description and Code the country;
        /// Col1 to Col4 become maximum cost, year-end cost, income, and disposition gain or loss.
        /// </summary>
        private ForeignRealPropertyRecordType MX(TaxDataRep.T1135_AT5Row t1135_AT5Row)
        {
            ForeignRealPropertyRecordType foreignRealPropertyRecordType = new ForeignRealPropertyRecordType();

            string stringVal = !t1135_AT5Row.IsDescNull() ? t1135_AT5Row.Desc : string.Empty;
            if (stringVal.Length > 0)
            {
                foreignRealPropertyRecordType.ForeignRealPropertyDescription = new NameDescription();
                foreignRealPropertyRecordType.ForeignRealPropertyDescription.Value = stringVal;
            }

            stringVal = !t1135_AT5Row.IsCodeNull() ? t1135_AT5Row.Code : string.Empty;
            if (stringVal.Length > 0)
            {
                foreignRealPropertyRecordType.ForeignRealPropertyCountryCode = stringVal;
            }

            foreignRealPropertyRecordType.ForeignRealPropertyMaximumYearlyCostAmount = Convert.ToString((int)t1135_AT5Row.Col1);

            int yVal = !t1135_AT5Row.IsCol2Null() ? (int)t1135_AT5Row.Col2 : 0;
            if (yVal != 0)
            {
                foreignRealPropertyRecordType.ForeignRealPropertyYearEndCostAmount = Convert.ToString(yVal);
            }

            yVal = !t1135_AT5Row.IsCol3Null() ? (int)t1135_AT5Row.Col3 : 0;
            if (yVal != 0)
            {
                foreignRealPropertyRecordType.ForeignRealPropertyIncomeLossAmount = Convert.ToString(yVal);
            }

            yVal = !t1135_AT5Row.IsCol4Null() ? (int)t1135_AT5Row.Col4 : 0;
            if (yVal != 0)
            {
                foreignRealPropertyRecordType.ForeignRealPropertyDispositionGainLossAmount = Convert.ToString(yVal);
            }

            return foreignRealPropertyRecordType;
        }

        /// <summary>
        /// Builds an other-property record. Its text field name, "_Desc", is the same as the
        /// indebtedness builder's, so the prefix passed in alone decides which stored slot is read.
        /// </summary>
        private OtherForeignPropertyRecordType CX(TaxDataRep.T1135Row t1135Row, string moneyFieldPrefix)
        {
            OtherForeignPropertyRecordType otherForeignPropertyRecordType = new OtherForeignPropertyRecordType();

            string stringVal = GetString(t1135Row, "_Desc" + moneyFieldPrefix);
            if (stringVal.Length > 0)
            {
                otherForeignPropertyRecordType.OtherForeignPropertyDescription = new NameDescription();
                otherForeignPropertyRecordType.OtherForeignPropertyDescription.Value = stringVal;
            }

            stringVal = GetString(t1135Row, "_Country" + moneyFieldPrefix);
            if (stringVal.Length > 0)
            {
                otherForeignPropertyRecordType.OtherForeignPropertyCountryCode = stringVal;
            }

            otherForeignPropertyRecordType.OtherForeignPropertyMaximumYearlyCostAmount = Convert.ToString((int)GetValue(engMgr.DataCache.T1135, "_CostMaxAmt" + moneyFieldPrefix));

            int temp = (int)GetValue(engMgr.DataCache.T1135, "_CostYEAmt" + moneyFieldPrefix);
            if (temp != 0)
            {
                otherForeignPropertyRecordType.OtherForeignPropertyYearEndCostAmount = Convert.ToString(temp);
            }

            temp = (int)GetValue(engMgr.DataCache.T1135, "_IncomeAmt" + moneyFieldPrefix);
            if (temp != 0)
            {
                otherForeignPropertyRecordType.OtherForeignPropertyIncomeLossAmount = Convert.ToString(temp);
            }

            temp = (int)GetValue(engMgr.DataCache.T1135, "_CapGainAmt" + moneyFieldPrefix);
            if (temp != 0)
            {
                otherForeignPropertyRecordType.OtherForeignPropertyDispositionGainLossAmount = Convert.ToString(temp);
            }

            return otherForeignPropertyRecordType;
        }

        /// <summary>
        /// Other-property attachment builder, with the same Desc, Code and Col1 to Col4 mapping as
        /// the real-property one.
        /// </summary>
        private OtherForeignPropertyRecordType CX(TaxDataRep.T1135_AT6Row t1135_AT6Row)
        {
            OtherForeignPropertyRecordType otherForeignPropertyRecordType = new OtherForeignPropertyRecordType();

            string stringVal = !t1135_AT6Row.IsDescNull() ? t1135_AT6Row.Desc : string.Empty;
            if (stringVal.Length > 0)
            {
                otherForeignPropertyRecordType.OtherForeignPropertyDescription = new NameDescription();
                otherForeignPropertyRecordType.OtherForeignPropertyDescription.Value = stringVal;
            }

            stringVal = !t1135_AT6Row.IsCodeNull() ? t1135_AT6Row.Code : string.Empty;
            if (stringVal.Length > 0)
            {
                otherForeignPropertyRecordType.OtherForeignPropertyCountryCode = stringVal;
            }

            otherForeignPropertyRecordType.OtherForeignPropertyMaximumYearlyCostAmount = Convert.ToString((int)t1135_AT6Row.Col1);

            int yVal = !t1135_AT6Row.IsCol2Null() ? (int)t1135_AT6Row.Col2 : 0;
            if (yVal != 0)
            {
                otherForeignPropertyRecordType.OtherForeignPropertyYearEndCostAmount = Convert.ToString(yVal);
            }

            yVal = !t1135_AT6Row.IsCol3Null() ? (int)t1135_AT6Row.Col3 : 0;
            if (yVal != 0)
            {
                otherForeignPropertyRecordType.OtherForeignPropertyIncomeLossAmount = Convert.ToString(yVal);
            }

            yVal = !t1135_AT6Row.IsCol4Null() ? (int)t1135_AT6Row.Col4 : 0;
            if (yVal != 0)
            {
                otherForeignPropertyRecordType.OtherForeignPropertyDispositionGainLossAmount = Convert.ToString(yVal);
            }

            return otherForeignPropertyRecordType;
        }

        /// <summary>
        /// Builds a Canadian-held record from an AT7 row; this kind has no slot-based builder here.
        /// Desc becomes the dealer or trust company name, Code the country, Col1 the maximum fair
        /// market value, Col2 the year-end fair market value, Col3 income, and Col4 disposition
        /// gain or loss.
        /// </summary>
        private CanadianHeldForeignPropertyRecordType GF(TaxDataRep.T1135_AT7Row t1135_AT7Row)
        {
            CanadianHeldForeignPropertyRecordType canadianHeldForeignPropertyRecordType = new CanadianHeldForeignPropertyRecordType();

            string stringVal = !t1135_AT7Row.IsDescNull() ? t1135_AT7Row.Desc : string.Empty;
            if (stringVal.Length > 0)
            {
                canadianHeldForeignPropertyRecordType.CanadianHeldForeignPropertySecurityDealerTrustCompanyName = new NameDescription();
                canadianHeldForeignPropertyRecordType.CanadianHeldForeignPropertySecurityDealerTrustCompanyName.Value = stringVal;
            }

            stringVal = !t1135_AT7Row.IsCodeNull() ? t1135_AT7Row.Code : string.Empty;
            if (stringVal.Length > 0)
            {
                canadianHeldForeignPropertyRecordType.CanadianHeldForeignPropertyCountryCode = stringVal;
            }

            // Unguarded like the other Col1 reads, so each AT7 row must hold a maximum value; zero
            // is still written as "0".
            canadianHeldForeignPropertyRecordType.CanadianHeldForeignPropertyMaximumYearlyFairMarketValueAmount = Convert.ToString((int)t1135_AT7Row.Col1);

            int yVal = !t1135_AT7Row.IsCol2Null() ? (int)t1135_AT7Row.Col2 : 0;
            if (yVal != 0)
            {
                canadianHeldForeignPropertyRecordType.CanadianHeldForeignPropertyYearEndFairMarketValueAmount = Convert.ToString(yVal);
            }

            yVal = !t1135_AT7Row.IsCol3Null() ? (int)t1135_AT7Row.Col3 : 0;
            if (yVal != 0)
            {
                canadianHeldForeignPropertyRecordType.CanadianHeldForeignPropertyIncomeLossAmount = Convert.ToString(yVal);
            }

            yVal = !t1135_AT7Row.IsCol4Null() ? (int)t1135_AT7Row.Col4 : 0;
            if (yVal != 0)
            {
                canadianHeldForeignPropertyRecordType.CanadianHeldForeignPropertyDispositionGainLossAmount = Convert.ToString(yVal);
            }

            return canadianHeldForeignPropertyRecordType;
        }

		/// <summary>
		/// Validates a built document against the schema held in T1135_XSD. Schema problems are
		/// passed to ValidationHandler, and a non-zero C afterwards becomes an exception whose
		/// message is W. W and C are static, so every call shares them.
		/// </summary>
		public static void ValidateT1135(XmlDocument xdoc)
		{   
			// Both are reset first, so values left by an earlier document cannot make this call
			// fail.
			W = string.Empty;
            C = 0;

		    try
		    {
		        // Schemas.Add attaches the schema to this document's own schema set, which
		        // Validate then checks the whole document against.
		        xdoc.Schemas.Add(T1135_XSD);
		        // Because a handler is supplied, XmlDocument.Validate reports each schema error or
		        // warning to ValidationHandler instead of throwing XmlSchemaValidationException at
		        // the first one.
		        xdoc.Validate(ValidationHandler);		       
		    }
		    catch (Exception)
		    {
		    }

            // The outcome is decided only from C after validation: any value above 0 raises an
            // Exception carrying W as its message, while 0 returns normally.
            if (C > 0)
                throw new Exception(W);
		}
	}
}
