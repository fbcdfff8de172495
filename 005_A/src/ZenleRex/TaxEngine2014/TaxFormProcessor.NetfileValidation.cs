/*
 * Runs the NETFILE pre-submission checks for one return and collects a message from TaxEngineNLS
 * for each rule that fails. ValidateForNetfile reads the return's data through the engine
 * manager's DataCache tables (mostly at the shared rowId), typed rows such as userInfo and
 * userIncome, and the GetValue, GetMultiValue and GetString helpers. For linked returns it also
 * reads values from the spouse's engine manager or return id. Checks run in a fixed order and most
 * stand alone, but a few flags (isError, isO1, IsSplit, hasT4Sfd) carry results from an earlier
 * section to a later one. Bankrupt returns leave before the last section, which copies the
 * NetfileErrors of child slip processors into the result. The method returns the same collection
 * it filled.
 */
using System;
using System.Data;
using System.Collections.Specialized;
namespace ZenleRex.TaxEngine2014
{
	public abstract partial class TaxFormProcessor : NetfileEfileHandlerInterface
	{
        #region Base Methods

        /// <summary>
        /// Returns the collection it appends to: NetfileErrors when forQC is false, NetfileQCErrors
        /// when it is true. Nothing here clears that collection first, so the messages are added
        /// after whatever it already holds, in the order the checks run. Most checks add at most
        /// one message, but independent checks can each report on the same lines, so several
        /// related messages can appear together.
        /// </summary>
        public StringCollection ValidateForNetfile(bool forQC)
        {
            // Whatever the first assignment holds, the if/else below settles it: forQC false keeps
            // NetfileErrors, forQC true switches to NetfileQCErrors. Every later Add, including
            // the child-processor copies near the end, goes to this reference.
            StringCollection coll = NetfileErrors;
            if(!forQC) coll = NetfileErrors;
            else coll = NetfileQCErrors;
            // The bankruptcy flag is cached here and used by the bankruptcy block further down.
            // The direct-deposit check, the alternative-return check and the early return before
            // the slip section read engMgr.IsBankrupt again instead.
            bool isBancrupt = engMgr.IsBankrupt;
            // The date of birth is read as year at positions 0–3, month at 4–5 and day at 6–7, and
            // only an 8-character value is checked. For example, "20140231" gives year 2014, month
            // 2 and day 31, which is more than DateTime.DaysInMonth(2014, 2) = 28, so
            // DOB_NOT_VALID is added. A non-numeric part makes Convert.ToInt32 throw, and a month
            // outside 1–12 makes DaysInMonth throw. Neither is caught in this method.
            String data = userInfo.DateOfBirth;
            if (data.Length == 8)
            {
                Int32 val = Convert.ToInt32(data.Substring(4, 2));
                Int32 val2 = Convert.ToInt32(data.Substring(6, 2));
                Int32 year = Convert.ToInt32(data.Substring(0, 4));
                if (val2 > DateTime.DaysInMonth(year, val))
                {
                    // dummy only receives the index that StringCollection.Add returns. The same
                    // pattern appears wherever a dummy local is assigned below.
                    int dummy = coll.Add(TaxEngineNLS.ErrorMessage(MSGID.DOB_NOT_VALID));
                }
            }
            String sstr;
            // is maried
            if (IsMaried)
            {
                // For a married filer, a MaritalStatus text that does not begin with "NETFILE"
                // requires a nonzero spouse net income, or ERROR_1 is added.
                sstr = GetString((DataRow)userInfo, "MaritalStatus");
                if (!sstr.StartsWith("NETFILE"))
                {
                    if (Zero(userInfo.SpouceNetIncome))
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_1));
                    }
                }

                // When the T1031 field L1031_0EC holds at least 4 characters, the spouse net
                // income must be within 0.5 of L5263 + L5267. For example, with a sum of 1000.00,
                // any value from 999.50 to 1000.50 passes, and 1000.60 adds WorldSPIncError.
                if (GetString("T1031", "L1031_0EC").Length >= 4)
                {
                    if (userInfo.SpouceNetIncome < userIncome.L5263 + userIncome.L5267 - 0.5 || userInfo.SpouceNetIncome > userIncome.L5263 + userIncome.L5267 + 0.5)
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.WorldSPIncError));
                    }
                }
            }

            // On linked returns, this filer's Line369 plus the spouse's T1 Line369 may not exceed
            // 5000. For example, 3000 + 2500 = 5500 adds Line369Error, while 2500 + 2500 passes.
            if (engMgr.IsLinkedReturns)
            {
                if (userFederalTax.Line369 + engMgr.SpouseEngineMgr.GetValue("T1", "Line369") > 5000)
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.Line369Error));
                }

                // With Line369_Method1 checked, the two spouses' Line318 amounts together must be
                // within 1.0 of the combined Line369 worksheet totals from both returns. For
                // example, a sum of 1200 against childSum 1198.50 gives diff 1.5, which is
                // reported with childSum formatted to two decimals. A zero sum suppresses the
                // message even when the difference is large.
                if (IsChecked((DataRow)userFederalTax, "Line369_Method1"))
                {
                    Double childSum = GetMultiValue(engMgr.DataCache.UserFedWorkSheet, "Line369") + engMgr.SpouseEngineMgr.GetMultiValue(engMgr.SpouseEngineMgr.DataCache.UserFedWorkSheet, "Line369");
                    Double val1 = userFederalTax.Line318;
                    Double val2 = engMgr.SpouseEngineMgr.GetValue("T1", "Line318");
                    Double sum = val1 + val2;

                    Double diff = sum - childSum;
                    if (diff < -1.0 || diff > 1.0)
                    {
                        if (!Zero(sum))
                            coll.Add(TaxEngineNLS.ErrorMessage1(MSGID.Line318Error, String.Format("{0:N2}", childSum)));
                    }
                }
            }
            // A SpouseReturnId of -1 skips this check. Otherwise Line453 may not be nonzero on
            // both this return and the spouse's T1M2 Line453.
            if (engMgr.IsLinkedReturns)
            {
                int ind = engMgr.SpouseReturnId;
                if (ind != -1)
                {
                    double val = engMgr.GetValue(ind, "T1M2", "Line453");
                    if (Nzero(userTaxResult.Line453) && Nzero(val))
                    {
                        int dummy = coll.Add(TaxEngineNLS.ErrorMessage(MSGID.Line453LNK));
                    }
                }
            }

            // is Phone

            string s = "5145550101,6135550102,4165550103,4505550104,5875550105,4505550106,4505550107,4505550108,4165550109,5145550110";
            // The list above holds fixed ten-digit numbers, and StringCollection.Contains matches
            // them exactly. A home or work phone of exactly 10 characters fails if Int64.TryParse
            // rejects it or if it is in the list. Phones of any other length are not checked here.
            StringCollection c = new StringCollection();
            c.AddRange(s.Split(','));
            String phone = GetString((DataRow)userInfo, "HomePhone");
            Int64 tmp = 0;
            if (phone.Length == 10)
            {
                if (!Int64.TryParse(phone, out tmp) || c.Contains(phone))
                {
                    int dummy = coll.Add(TaxEngineNLS.ErrorMessage(MSGID.HOME_PHONE_ERROR));
                }
            }
            // The work phone goes through the same length, parse and list test as the home phone,
            // but reports WORK_PHONE_ERROR.
            phone = GetString((DataRow)userInfo, "WorkPhone");
            if (phone.Length == 10)
            {
                if (!Int64.TryParse(phone, out tmp) || c.Contains(phone))
                {
                    int dummy = coll.Add(TaxEngineNLS.ErrorMessage(MSGID.WORK_PHONE_ERROR));
                }
            }
            // address
            string add = string.Empty;

            // add is built only to test whether any address part exists, so the order of the
            // pieces has no effect on the result. It starts with StreetAddress when that is
            // non-empty.
            if (GetString((DataRow)userInfo, "StreetAddress").Length != 0)
            {
                add = GetString((DataRow)userInfo, "StreetAddress");
            }
            // A street number is appended only together with a non-empty street name. When the
            // number is present but the name is null or empty, neither piece is added. A name
            // without a number is added on its own through the else branch.
            if (!userInfo.IsStreetNumbNull() && userInfo.StreetNumb.Length > 0)
            {
                if (!userInfo.IsStreetNameNull())
                {
                    if (userInfo.StreetName.Length > 0)
                    {
                        add += userInfo.StreetNumb;
                        add += userInfo.StreetName;
                    }
                }
            }
            else if (!userInfo.IsStreetNameNull())
            {
                if (userInfo.StreetName.Length > 0)
                {
                    add += userInfo.StreetName;
                }
            }

            // CareOf and RR are passed through MakeValidAddress before they are appended.
            // ADDRESS_INVALID is raised only if the whole concatenation ends up null or empty.
            if (!userInfo.IsCareOfNull())
            {
                if (userInfo.CareOf.Length != 0)
                {
                    add += MakeValidAddress(userInfo.CareOf);
                }
            }

            if (!userInfo.IsRRNull())
            {
                if (userInfo.RR.Length != 0)
                {
                    add += MakeValidAddress(userInfo.RR);
                }
            }

            if (string.IsNullOrEmpty(add))
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ADDRESS_INVALID));
            // City only has to be non-empty.
            if (string.IsNullOrEmpty(userInfo.City))
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ADDRESS_CITY_ERROR));
            // A postal code must be exactly 6 characters and pass ValidPostalCode. Only a code
            // that passes is compared with ProvTerr through ValidPCForProv, so a malformed code
            // produces ADDRESS_CP_ERROR alone and never InvalidPCForProv.
            if (string.IsNullOrEmpty(userInfo.PostalCode) || (userInfo.PostalCode.Length != 6 || !ValidPostalCode(userInfo.PostalCode)))
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ADDRESS_CP_ERROR));
            else if (!ValidPCForProv(userInfo.ProvTerr, userInfo.PostalCode))
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.InvalidPCForProv));
            }
            // These two tests are independent, so both can fire. For example, Line101 = 1000,
            // Line102 = 300 and Line103 = 800 pass the first test (800 ≤ 1000) but fail the second
            // (1100 > 1000).
            if (userIncome.Line103 > userIncome.Line101)
            {
                int dummy = coll.Add(TaxEngineNLS.ErrorMessage(MSGID.LINE103_101));
            }
            if (userIncome.Line103 + userIncome.Line102 > userIncome.Line101)
            {
                int dummy = coll.Add(TaxEngineNLS.ErrorMessage(MSGID.LINE103_102_101));
            }
            // When Line185 is nonzero, four independent rules apply, and each may add its own
            // message. The amount comparisons cast to Int32, so cents are dropped; for example,
            // 500.90 against 500.10 compares 500 with 500 and passes. A MaritalStatus of "1" or
            // "4" adds LINE185_4.
            if (Nzero(userIncome.Line185))
            {
                if ((Int32)userIncome.Line185 > (Int32)GetValue(PersonalTag, MiscTag1))
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.LINE185_1));
                if ((Int32)userIncome.Line117 != 0)
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.LINE185_2));
                if ((Int32)userIncome.Line185 > (Int32)userIncome.Line117_1)
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.LINE185_3));
                }
                if (userInfo.MaritalStatus.Equals("1") || userInfo.MaritalStatus.Equals("4"))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.LINE185_4));
                }
            }
            // The dependant-name check runs only when Line305 or Line5816_3 is a nonzero dollar
            // amount and both FS5 name fields are non-null and non-empty. FindT778Index gives an
            // index that is reduced by one before it is used as the T778Data row argument.
            if (NzeroDol(userFederalTax.Line305) || NzeroDol(PWS.Line5816_3))
            {
                TaxDataRep.FS5Row row = engMgr.DataCache.FS5.Rows[rowId] as TaxDataRep.FS5Row;
                if (!row.IsL305FNNull())
                {
                    if (!row.IsL305LNNull())
                    {
                        if (row.L305FN.Length != 0)
                        {
                            if (row.L305LN.Length != 0)
                            {
                                int index = FindT778Index(row.L305FN, row.L305LN);

                                double ret = GetValue("T778Data", "Line9812", index - 1);
                                // A Line9812 value strictly between -0.001 and 0.01 counts as nil
                                // income. The message is then added only when that row's Line7701
                                // status text does not begin with "NETFILE".
                                if (ret < 0.01 && ret > -0.001)
                                {
                                    string status = GetString("T778Data", "Line7701", index - 1);
                                    if (!status.StartsWith("NETFILE"))
                                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.DEPEND_INC_NIL));
                                }
                            }
                        }
                    }
                }
            }
            // check for direct deposits
            if (engMgr.IsBankrupt)
            {
                // Bankrupt and deceased returns are each checked for T2201 direct-deposit data and
                // get their own message, so a return that is both can receive both.
                if (HasT2201Data())
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.BankrupNoDD));
            }

            if (engMgr.IsDeceased)
            {
                if (HasT2201Data())
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.DeceasedNoDD));
                if (!Zero(userTaxResult.Line453))
                {
                    // Like the date of birth, a date of death that is empty or shorter than eight
                    // characters skips the month and day check.
                    data = userInfo.DateOfDeath;
                    if (!string.IsNullOrEmpty(data) && data.Length >= 8)
                    {
                    // For example, "20140415" (month 4) and "20140629" (June, day 29) add
                    // DeceasedNo453, while "20140630" and "20140715" do not. This check runs only
                    // when Line453 is nonzero.
                    Int32 val = Convert.ToInt32(data.Substring(4, 2));
                    Int32 val2 = Convert.ToInt32(data.Substring(6, 2));
                    if (val < 6 || (val == 6 && val2 != 30))
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.DeceasedNo453));
                    }
                    }
                }
            }
            // RC269 requires L5118 and L5119 to be both zero or both nonzero, with L5119 not above
            // L5118. For example, L5118 = 0 with L5119 = 200 fails the first clause, and 100 with
            // 200 fails the last.
            TaxDataRep.RC269Row rc2 = engMgr.DataCache.RC269.Rows[rowId] as TaxDataRep.RC269Row;
            // check 269 cross checks for 269!
            if ((ZeroDol(rc2.L5118) && !ZeroDol(rc2.L5119)) || (!ZeroDol(rc2.L5118) && ZeroDol(rc2.L5119)) || (rc2.L5119 > rc2.L5118))
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.RC269_L5118_L5119));
            }
            // With L5122 at zero, L5119 above L5120 or a nonzero L5121 adds RC269_L5122_Zero. The
            // two blocks after this one use the same message ID for L5122 and L5123 and pass the
            // line number as the message argument.
            if (ZeroDol(rc2.L5122))
            {
                if (rc2.L5119 > rc2.L5120 || !ZeroDol(rc2.L5121))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.RC269_L5122_Zero));
                }
            }
            if (!ZeroDol(rc2.L5122))
            {
                if (ZeroDol(rc2.L5119))
                {
                    if (ZeroDol(rc2.L5121))
                        coll.Add(TaxEngineNLS.ErrorMessage1(MSGID.RC269_L5122_L5123_NotZero, "5122"));
                }
            }
            if (!ZeroDol(rc2.L5123))
            {
                if (ZeroDol(rc2.L5119))
                {
                    if (ZeroDol(rc2.L5121))
                        coll.Add(TaxEngineNLS.ErrorMessage1(MSGID.RC269_L5122_L5123_NotZero, "5123"));
                }
            }
            // RC268 needs L5125 whenever L5123 is nonzero.
            TaxDataRep.RC268Row rc3 = engMgr.DataCache.RC268.Rows[rowId] as TaxDataRep.RC268Row;
            if (!ZeroDol(rc3.L5123))
            {
                if (ZeroDol(rc3.L5125))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.RC268_L5123_5125));
                }
            }
            TaxDataRep.RC267Row rc4 = engMgr.DataCache.RC267.Rows[rowId] as TaxDataRep.RC267Row;
            // RC267 requires L5124 and L5122 to be both zero or both nonzero. The next test also
            // requires L5124 whenever L5123 is nonzero.
            if ((!ZeroDol(rc4.L5124) && ZeroDol(rc4.L5122)) || (ZeroDol(rc4.L5124) && !ZeroDol(rc4.L5122)))
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.RC267_L5124_5122));
            }
            if (!ZeroDol(rc4.L5123))
            {
                if (ZeroDol(rc4.L5124))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.RC267_L5123_5124));
                }
            }
            TaxDataRep.RC310Row rc31 = engMgr.DataCache.RC310.Rows[rowId] as TaxDataRep.RC310Row;
            // RC310 Line1 may not exceed the T1212 value L6518, and a nonzero Line3 requires a
            // nonzero Line1.
            if (rc31.Line1 > GetValue((DataTable)engMgr.DataCache.T1212, "L6518"))
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.RC310_T1212));
            if (Nzero(rc31.Line3))
            {
                if (Zero(rc31.Line1))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.RC310_L6518));
                }
            }
            // The three T626 rules below are checked only when L6774 is a nonzero dollar amount.
            // L6772 may not exceed Line101 + Line104.
            TaxDataRep.T626Row rows2 = engMgr.DataCache.T626.Rows[rowId] as TaxDataRep.T626Row;
            if (NzeroDol(rows2.L6774))
            {
                if (rows2.L6772 > userIncome.Line101 + userIncome.Line104)
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T626_L6772));
                }
                // Because L6774 is already nonzero, the first half of this condition is always
                // true here, so the message fires when L6770 is 0 or L6772 is zero. For example,
                // L6770 = 3, L6772 = 0 and L6774 = 500 adds T626_L6770_L6772_L6774.
                if ((rows2.L6770 != 0 || (Nzero(rows2.L6772) || Nzero(rows2.L6774))) && (rows2.L6770 == 0 || (Zero(rows2.L6772) || Zero(rows2.L6774))))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T626_L6770_L6772_L6774));
                }
                // A positive L6773 is rejected under the same incomplete-data condition, so both
                // messages can appear together.
                if (rows2.L6773 > 0 && (rows2.L6770 == 0 || (Zero(rows2.L6772) || Zero(rows2.L6774))))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T626_L6773));
                }
            }
            // FS13 L5493 is limited by Line101, and L5494 by the Netfile L5363 amount.
            TaxDataRep.FS13Row rows3 = engMgr.DataCache.FS13.Rows[rowId] as TaxDataRep.FS13Row;
            if (rows3.L5493 > userIncome.Line101)
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.FS13_Line101));
            if (rows3.L5494 > Netfile.L5363)
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.FS13_Line5363));
            double dTotal = 0;
            dTotal += userIncome.Line122;
            dTotal += userIncome.Line135N;
            dTotal += userIncome.Line137N;
            dTotal += userIncome.Line139N;
            dTotal += userIncome.Line141N;
            dTotal += userIncome.Line143N;
            if (Nzero(rows3.Line1_2))
            {
                if (Zero(dTotal) && !(rows3.L5478 > 1))
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.FS13_Line5355));
            }

            // otherLangName is the display name of the form language not in use. It is "English"
            // for French forms and otherwise the French name, written with an HTML character
            // reference. It is passed into the foreign-tax messages below.
            TaxDataRep.T2209Row rows4 = engMgr.DataCache.T2209.Rows[rowId] as TaxDataRep.T2209Row;
            bool isError = true;
            string otherLangName = "fran&#231;ais ";
            if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH)
                otherLangName = "English";
            {
                // Each of the three T2209 country slots must have both foreign tax and foreign
                // income or neither. Tax without income adds ForeignTaxNoInc and income without
                // tax adds ForeignIncNoTax, each at most once however many slots fail. Both clear
                // isError, but that flag is reset further down before it is read.
                if ((Nzero(rows4.ForTcn1) && Zero(rows4.ForIcn1)) || (Nzero(rows4.ForTcn2) && Zero(rows4.ForIcn2)) ||
                    (Nzero(rows4.ForTcn3) && Zero(rows4.ForIcn3)))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage2(MSGID.ForeignTaxNoInc, "english", otherLangName));
                    isError = false;
                }
                if ((Zero(rows4.ForTcn1) && Nzero(rows4.ForIcn1)) || (Zero(rows4.ForTcn2) && Nzero(rows4.ForIcn2)) ||
                    (Zero(rows4.ForTcn3) && Nzero(rows4.ForIcn3)))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage2(MSGID.ForeignIncNoTax, "english", otherLangName));
                    isError = false;
                }
            }
            // A non-empty T2209_TslipInError string is passed in as the first message argument.
            if (T2209_TslipInError.Length != 0)
            {
                coll.Add(TaxEngineNLS.ErrorMessage2(MSGID.ForeignTaxNoInc, T2209_TslipInError, otherLangName));
            }
            // Each GetCountryError call returns an empty string or error text for one slip table
            // and column set. The texts from the five calls are joined into strErrors, and a
            // single ForeignTslipTaxNoCountry2 message is added when any of them is non-empty.
            string strErrors = string.Empty;
            string s1 = GetCountryError(engMgr.DataCache.UserT3, "T3_1019", "Line3011", "Line3010");
            if(s1.Length > 0) strErrors += s1;

            s1 = GetCountryError(engMgr.DataCache.UserT3, "T3_1020", "Line3011", "Line3010");
            if(s1.Length>0) strErrors += s1;

            s1 = GetCountryError(engMgr.DataCache.T5, "T5_Box8", "Line3064", "Line3038");
            if (s1.Length > 0) strErrors += s1;

            s1 = GetCountryError(engMgr.DataCache.UserT4PS, "T4PSBoxA", "Line3081", "Line3052");
            if (s1.Length > 0) strErrors += s1;

            s1 = GetCountryError(engMgr.DataCache.T5013, "T5013_10", "GENERAL", "PROV");
            if (s1.Length > 0) strErrors += s1;
            if (strErrors.Length > 0)
            {
                coll.Add(TaxEngineNLS.ErrorMessage2(MSGID.ForeignTslipTaxNoCountry2, otherLangName, strErrors));
            }
            // The business-income block resets isError and otherLangName and repeats the tax and
            // income pairing on the ForB columns. Here isError stays true only if neither mismatch
            // message is added.
            isError = true;
            otherLangName = "fran&#231;ais";
            if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH)
                otherLangName = "English";
            {
                if ((Nzero(rows4.ForBTcn1) && Zero(rows4.ForBIcn1)) || (Nzero(rows4.ForBTcn2) && Zero(rows4.ForBIcn2)) ||
                    (Nzero(rows4.ForBTcn3) && Zero(rows4.ForBIcn3)))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage2(MSGID.ForeignTaxNoInc, "english", otherLangName));
                    isError = false;
                }
                if ((Zero(rows4.ForBTcn1) && Nzero(rows4.ForBIcn1)) || (Zero(rows4.ForBTcn2) && Nzero(rows4.ForBIcn2)) ||
                    (Zero(rows4.ForBTcn3) && Nzero(rows4.ForBIcn3)))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage2(MSGID.ForeignIncNoTax, "english", otherLangName));
                    isError = false;
                }
            }
            // Same T2209_TslipInError test as earlier, now using otherLangName from the business
            // block.
            if (T2209_TslipInError.Length != 0)
            {
                coll.Add(TaxEngineNLS.ErrorMessage2(MSGID.ForeignTaxNoInc, T2209_TslipInError, otherLangName));
            }
            // dlbic and dtbicT add up the three business-income and business-tax slot amounts.
            // Only when the pairing checks above passed, a mismatch is reported: Line5_1 must
            // equal dlbic or Line5_2, and Line4 must equal dtbicT. A Line5_1 whose integer part is
            // zero suppresses the message.
            double dlbic = rows4.ForBIcn1N + rows4.ForBIcn2N + rows4.ForBIcn3N;
            double dtbicT = rows4.ForBTcn1N + rows4.ForBTcn2N + rows4.ForBTcn3N;
            if (isError)
            {
                if ((!DblEqual(dlbic, rows4.Line5_1) && !DblEqual(rows4.Line5_2, rows4.Line5_1)) || !DblEqual(dtbicT, rows4.Line4))
                {
                    if ((Int32)rows4.Line5_1 != 0)
                        coll.Add(TaxEngineNLS.ErrorMessage1(MSGID.ForeignTslipTaxNoCountry, otherLangName));
                }
            }
            // Netfile L5522 and L5529 may not both be 1.
            if (Netfile.L5522 == 1)
            {
                if (Netfile.L5529 == 1)
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.F5529_F5522));
            }

            // The checks in this block are skipped only for the EFILE product version. isNil is
            // true when T1 Line485 is nonzero.
            if (TaxApplication.ProductVersion != ProductVersionType.EFILE)
            {
                bool isNil = Nzero(GetValue("T1", "Line485"));

                // alternative return
                string reason = GetString("ALTREASON", "Reason");
                // An alternative-return reason of exactly two characters other than "RE" forbids
                // bankrupt and deceased returns. Each case adds its own message.
                bool VAL = reason.Length == 2 && !reason.Equals("RE");
                if (VAL)
                {
                    if (engMgr.IsBankrupt)
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.AltBankrupt));
                    if (engMgr.IsDeceased)
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.AltDead));
                }
                // When isNil holds, EfileSettings must exist with an 8-character DiscounterNumber.
                // The signing date must also have a 4-character year and 2-character month and
                // day.
                if (isNil)
                {
                    // must get a discount number
                    if (TaxApplication.EfileSettings == null || TaxApplication.EfileSettings.DiscounterNumber.Length != 8)
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.DiscountNumbEmpty));
                    if (GetString("T1", "Line492_YR").Length != 4 || GetString("T1", "Line490_MON").Length != 2 || GetString("T1", "Line490_DAY").Length != 2)
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.DiscountSignDt));
                }
            }
            if (engMgr.IsLinkedReturns)
            {
                double netTot = 0;
                double o18Tot = 0;
                double mosNet = 0;
                double mos18Tot = 0;
                foreach (DataRow dr in engMgr.DataCache.Dependant.Rows)
                {
                    TaxDataRep.DependantRow row = dr as TaxDataRep.DependantRow;
                    if (!row.IsdobNull())
                    {
                        if (row.dob.Length == 8)
                        {
                            Int32 year = Convert.ToInt32(row.dob.Substring(0, 4));

                            if (!row.IsinfirmNull() && row.infirm.Equals("1") && TaxEngineManager.TAX_YEAR - year <= 18)
                            {
                                netTot += 1500;
                                o18Tot += 1000;
                            }
                            else if (TaxEngineManager.TAX_YEAR - year <= 16)
                            {
                                netTot += 1000;
                                o18Tot += 500;
                            }
                        }
                    }
                    // TuiTr and TuiTr_p are added into mosNet and mos18Tot, but the comparisons
                    // below use only netTot and o18Tot.
                    if (!row.IsTuiTrNull()) mosNet += row.TuiTr;

                    if (!row.IsTuiTr_pNull()) mos18Tot += row.TuiTr_p;

                }

                // Worked example: two dependants aged 10 give netTot 2000. A spouse Line367 of
                // 1200 plus this return's Line365 of 900 is 2100, which is more than 2000 and adds
                // LNK_L365. Line370 is compared with o18Tot in the same way, using the spouse's
                // Line369.
                double sof18 = engMgr.GetValue(engMgr.SpouseReturnId, "T1", "Line367");
                if (sof18 + userFederalTax.Line365 > netTot)
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.LNK_L365));
                }

                double soo18 = engMgr.GetValue(engMgr.SpouseReturnId, "T1", "Line369");
                if (soo18 + userFederalTax.Line370 > o18Tot)
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.LNK_L370));
                }
            }
            // In the NETFILE product version, any T2201 direct-deposit data adds
            // haveDirectDeposit, whatever the return's status.
            if (TaxApplication.IsProductVersionNetfile)
            {
                if (HasT2201Data())
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.haveDirectDeposit));
            }

            // Language and ForeignProperty are reported only when they are null. Any stored value
            // passes.
            if (userInfo.IsLanguageNull())
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.Language_missing));
            }
            if (userIncome.IsForeignPropertyNull())
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ForeignProprerty_missing));
            }

            // An age of 0 or above 120 is rejected. UserAge() is called twice here and again
            // below.
            if (UserAge() == 0 || UserAge() > 120)
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.AGE_ERROR));
            }
            // A checked Line488_Check requires a nonzero Line484.
            if (IsChecked((DataRow)Netfile, "Line488_Check"))
            {
                if (Zero(userTaxResult.Line484))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_3));
                }
            }
            if (DblGreater(userIncome.Line102, userIncome.Line101))
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_4));
            }
            // When the T1031 field L1031_XXX is "NR4", Netfile Line121_3 or Line125_2 must also be
            // "NR4", or ERROR_5 is added.
            if (GetString("T1031", "L1031_XXX").Equals("NR4"))
            {
                if (!GetString((DataRow)Netfile, "Line121_3").Equals("NR4"))
                {
                    if (!GetString((DataRow)Netfile, "Line125_2").Equals("NR4"))
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_5));
                    }
                }
            }
            // ALTREASON L5109_10000 and L5110_10000 may not both hold nonzero dollar amounts.
            if (NzeroDol(GetValue("ALTREASON", "L5109_10000")))
            {
                if (NzeroDol(GetValue("ALTREASON", "L5110_10000")))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.L5109_5110));
                }
            }
            // A nonzero L5030_PT365_CODE needs a nonzero Line114 and a nonzero Netfile L5540, or
            // L372_NoPension is added.
            if (GetInt("L365_PARTIAL", "L5030_PT365_CODE") != 0)
            {
                if (ZeroDol(userIncome.Line114) || Netfile.L5540 == 0)
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.L372_NoPension));
                }
            }

            // The CPT30 rules apply only to ages 65 through 69. year defaults to TAX_YEAR and is
            // replaced by the first four characters of an 8-character CPT30dt1. If those
            // characters do not parse, year becomes 0.
            int age = UserAge();
            if (age >= 65 && age < 70)
            {
                bool assess11 = HasSelfEmployment;
                TaxDataRep.FS8Row s11com = engMgr.DataCache.FS8.Rows[rowId] as TaxDataRep.FS8Row;
                int year = TaxEngineManager.TAX_YEAR;
                if (!s11com.IsCPT30dt1Null() && s11com.CPT30dt1.Length == 8)
                {
                    if (!int.TryParse(s11com.CPT30dt1.Substring(0, 4), out year))
                        year = 0;
                }
                // isElec and isRevoke are true when the election date (dt1) or the revocation date
                // (dt2) falls in the current tax year, compared as text with TAX_YEARST.
                // bPrior2012 is true when dt1 is complete and its year is at least 2012 and below
                // TAX_YEAR. Election and revocation in the same year add CPT30ElecRevoke for all
                // provinces.
                bool isElec = (!s11com.IsCPT30dt1Null() && s11com.CPT30dt1.Length == 8 && s11com.CPT30dt1.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST));
                bool isRevoke = (!s11com.IsCPT30dt2Null() && s11com.CPT30dt2.Length == 8 && s11com.CPT30dt2.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST));
                bool bPrior2012 = (!s11com.IsCPT30dt1Null() && s11com.CPT30dt1.Length == 8 && year >= 2012 && year < TaxEngineManager.TAX_YEAR);

                if (isElec && isRevoke)
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.CPT30ElecRevoke));
                }

                // The remaining CPT30 rules are skipped for Quebec. t371Index and t373Index read
                // two codes from L365_PARTIAL. Either code without self-employment adds a message.
                // An earlier election without a current-year revocation conflicts with t373Index.
                // Both codes set together add L372And374.
                if (!ProvSymbol.Equals("QC"))
                {
                    var t371Index = GetInt("L365_PARTIAL", "L5030_PT365_CODE");

                    if (!assess11 && t371Index != 0)
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.L372NoSelfEmplNoEmpl));
                    }
                    var t373Index = GetInt("L365_PARTIAL", "L5030_PT365_CODE1");

                    if (!assess11 && t373Index != 0)
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.L374NoSelfEmplNoEmpl));
                    }
                    if (bPrior2012 && !isRevoke && t373Index != 0)
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.L374WithElecNoRevoc));
                    }
                    if (t373Index != 0 && t371Index != 0)
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.L372And374));
                    }
                    // FS8 L372 and L374 are month counts limited to 12, each reported separately
                    // with its line name as the message argument.
                    if (s11com.L372 > 12)
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage1(MSGID.L372L374GT12, "L372"));
                    }
                    if (s11com.L374 > 12)
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage1(MSGID.L372L374GT12, "L374"));
                    }
                    // A Netfile L5030 of 5 conflicts with a current-year election, or with a
                    // current-year revocation when L5034 is zero.
                    if(Netfile.L5030 == 5)
                    {
                        if (isElec || (isRevoke && Zero(Netfile.L5034)))
                        {
                            coll.Add(TaxEngineNLS.ErrorMessage(MSGID.CPT30ElecRevokeL5030));
                        }
                    }
                    // A complete revocation date whose year is not the tax year adds
                    // CPT30InvalidRevocation.
                    if (!s11com.IsCPT30dt2Null() && s11com.CPT30dt2.Length == 8 && !s11com.CPT30dt2.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST))
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.CPT30InvalidRevocation));
                    }
                    // Without a current-year election, a nonzero t371Index requires that no T4
                    // slip with a nonzero box 14 or 26 belongs to a non-Quebec province. A slip
                    // with a null Line10 counts as non-Quebec. An exception on a row skips only
                    // that row. qc is set but never read.
                    if (!isElec && t371Index != 0)
                    {
                        bool nonQc = false;
                        bool qc = false;
                        DataTable t4Table = engMgr.FindTable("T4Data");
                        if (t4Table != null)
                        {
                            for (int i = 0; i < t4Table.Rows.Count; i++)
                            {
                                try
                                {
                                    var row34 = t4Table.Rows[i] as TaxDataRep.T4Row;
                                    if (row34 != null)
                                    {
                                        if ((!row34.IsLine14Null() && Nzero(row34.Line14)) || (!row34.IsLine26Null() && Nzero(row34.Line26)))
                                        {
                                            if (!row34.IsLine10Null() && ProvicialSymbol(row34.Line10).Equals("QC"))
                                                qc = true;
                                            else
                                                nonQc = true;
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                }
                            }
                        }
                        if (nonQc)
                        {
                            coll.Add(TaxEngineNLS.ErrorMessage(MSGID.L372NoElection));
                        }
                    }
                }
            }
            // Any non-empty ALTREASON Reason requires one of the two Netfile NR4 fields to read
            // "NR4", or ERROR_6 is added.
            if (!GetString("ALTREASON", "Reason").Equals(string.Empty))
            {
                if (!GetString((DataRow)Netfile, "Line121_3").Equals("NR4"))
                {
                    if (!GetString((DataRow)Netfile, "Line125_2").Equals("NR4"))
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_6));
                    }
                }
            }
            // Nonzero L4800_253Sum requires a nonzero T4Data value at L289_COMM_ESC_CHILDTAX for
            // the argument 6.
            if (Nzero(GetValue("L7_PENSION_INCOME", "L4800_253Sum")))
            {
                if (Zero(GetValue("T4Data", "L289_COMM_ESC_CHILDTAX", 6)))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_7));
                }
            }
            // Line366 plus Line352 may not exceed 22.
            if (userFederalTax.Line366 + userFederalTax.Line352 > 22)
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.F366_F352));
            }
            // A nonzero ScheduleA Line8 needs Line122 or Line126. A negative Line8 also adds
            // F5013L24 separately. That message, with different arguments, is reused for the
            // Schedule J and K lines below.
            if (Nzero(GetMultiValue("ScheduleA", "Line8")))
            {
                if (Zero(userIncome.Line122) && Zero(userIncome.Line126))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.F5354_F122_F126));
                }
            }
            if (GetMultiValue("ScheduleA", "Line8") < 0)
            {
                coll.Add(TaxEngineNLS.ErrorMessage2(MSGID.F5013L24, "8", "ScheduleA"));
            }
            if (GetMultiValue("ScheduleJ", "Line46b") < 0)
            {
                coll.Add(TaxEngineNLS.ErrorMessage2(MSGID.F5013L24, "WA", "J"));
            }
            if (GetMultiValue("ScheduleK", "Line53b") < 0)
            {
                coll.Add(TaxEngineNLS.ErrorMessage2(MSGID.F5013L24, "WB", "K"));
            }
            if (GetMultiValue("ScheduleK", "Line53f") < 0)
            {
                coll.Add(TaxEngineNLS.ErrorMessage2(MSGID.F5013L24, "WB", "11"));
            }

            // Line104 and Line130 may not be negative.
            if (userIncome.Line104 < 0)
            {
                coll.Add(TaxEngineNLS.ErrorMessage2(MSGID.NegativeAmountLine, "104", "f3"));
            }
            if (userIncome.Line130 < 0)
            {
                coll.Add(TaxEngineNLS.ErrorMessage2(MSGID.NegativeAmountLine, "130", "f3"));
            }
            // For each federal NETFILE row with a non-empty Tag, Format M.STRING selects
            // GetMultiValue and any other format selects GetValue. The value is rounded to 2
            // decimals and, if negative, reported unless CanBeNegative allows that Name.
            DataTable fedtable = GetFedNetFileTable();
            foreach (DataRow dr in fedtable.Rows)
            {
                if (dr["Tag"].ToString().Length != 0)
                {
                    double val;
                    switch (dr["Form"].ToString())
                    {
                        case "T1":
                            if (dr["Format"].Equals(M.STRING))
                            {
                                val = GetMultiValue(dr["Tag"].ToString(), dr["Form"].ToString());
                            }
                            else
                            {
                                val = GetValue(dr["Tag"].ToString(), dr["Form"].ToString());
                            }
                            val = Math.Round(val,2);
                            // For T1 rows, a value counts only when its truncated integer part is
                            // nonzero. For example, -0.75 truncates to 0 and is not reported,
                            // while -1.20 is. Other forms use Nzero instead of this test.
                            if ((Int32)val != 0 && val < 0)
                            {
                                if (!CanBeNegative(dr["Name"].ToString()))
                                {
                                    coll.Add(TaxEngineNLS.ErrorMessage1(MSGID.NegativeAmountLine2, dr["Name"].ToString()));
                                }
                            }
                            break;

                        default:


                            if (dr["Format"].Equals(M.STRING))
                            {
                                val = GetMultiValue(dr["Tag"].ToString(), dr["Form"].ToString());
                            }
                            else
                            {
                                val = GetValue(dr["Tag"].ToString(), dr["Form"].ToString());
                            }
                            val = Math.Round(val, 2);
                            if (Nzero(val) && val < 0)
                            {
                                if (!CanBeNegative(dr["Name"].ToString()))
                                {
                                    coll.Add(TaxEngineNLS.ErrorMessage1(MSGID.NegativeAmountLine2, dr["Name"].ToString()));
                                }
                            }
                            break;
                    }
                }
            }
            // A bankrupt return may not have Line129_2 or Line129_3 amounts, or a checked
            // Line488_Check. Each adds its own message.
            if (isBancrupt)
            {
                if (Nzero(userIncome.Line129_2))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.BankRupt_HBP));
                }
                if (Nzero(userIncome.Line129_3))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.BankRupt_LPP));
                }
                if (IsChecked((DataRow)Netfile, "Line488_Check"))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.BankRupt_L488));
                }
            }

            // A nonzero Netfile L5507 requires self-employment.
            if (Nzero(Netfile.L5507) && !HasSelfEmployment)
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.L5507NoSelfEmployment));
            }
            // Taxable Line253 above Line127 is reported for returns that are not deceased. For
            // deceased returns it is reported only when Line127 is negative and Line253 is
            // positive.
            if (DblGreater(userTaxableIncome.Line253, userIncome.Line127))
            {
                if (!engMgr.IsDeceased || (userIncome.Line127 < 0 && userTaxableIncome.Line253 > 0))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage3(MSGID.Line127_253, "101", "127", "253"));
                }
            }
            // Any amount on Line116 or Line210 requires a spouse SIN that is neither null nor 0.
            if (Nzero(userIncome.Line116) || Nzero(userNetIncome.Line210))
            {
                if (userInfo.IsSpouseSINNull() || userInfo.SpouseSIN == 0)
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T1032SpouceSinMissing));
                }
            }
            // With ProvOption checked on L272, a zero L272_101 adds T1032NoPensionToSplit.
            // Otherwise, a nonzero L4800 that equals L6802 + L6804 (compared as truncated
            // integers) adds T1032L6802L6804.
            if (IsChecked("L272", "ProvOption"))
            {
                if (Zero(GetValue("L272", "L272_101")))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T1032NoPensionToSplit));
                }
                else if ((Int32)GetValue("L272", "L4800") != 0)
                {
                    if ((Int32)GetValue("L272", "L4800") == (Int32)(GetValue("L272", "L6802") + GetValue("L272", "L6804")))
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T1032L6802L6804));
                    }
                }
                // When L6802_NMB is unchecked and L6802 is zero, L6804 may not exceed Line130.
                if (!IsChecked("L272", "L6802_NMB"))
                {
                    if ((Int32)GetValue("L272", "L6802") == 0)
                    {
                        if ((Int32)GetValue("L272", "L6804") > userIncome.Line130)
                        {
                            coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T1032L6806L130));
                        }
                    }
                }
            }
            // A nonzero L5345 with no OPT4 and no Line130 adds ERROR_8 only when every
            // self-employment line from 135 to 143 is zero or less and Line437 is zero.
            if (Nzero(Netfile.L5345))
            {
                if (Zero(GetValue("ALTREASON", "OPT4")) && Zero(userIncome.Line130))
                {
                    if (userIncome.Line135 <= 0 && userIncome.Line137 <= 0 && userIncome.Line139 <= 0 && userIncome.Line141 <= 0 && userIncome.Line143 <= 0)
                    {
                        if (Zero(userTaxResult.Line437))
                        {
                            coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_8));
                        }
                    }
                }
            }

            // The PROVRES comparison runs only for the NETFILE collection (forQC false). A
            // non-empty PROVRES must equal ResDec31.
            if (!forQC && GetString((DataRow)userInfo, "PROVRES").Length != 0)
            {
                if (!GetString((DataRow)userInfo, "PROVRES").Equals(userInfo.ResDec31))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_9));
                }
            }
            // T4_INFO Line100 needs Line29_40, and Line29_20 needs Line1. Both tests use
            // GetMultiValue.
            if (Zero(GetMultiValue("T4_INFO", "Line29_40")))
            {
                if (Nzero(GetMultiValue("T4_INFO", "Line100")))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_10_16));
                }
            }
            if (Zero(GetMultiValue("T4_INFO", "Line1")))
            {
                if (Nzero(GetMultiValue("T4_INFO", "Line29_20")))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_10_14));
                }
            }
            // The month fields Line100 and Line29_40 are added over every T4_INFO row, with
            // Convert.ToInt32 rounding each value to the nearest integer. For example, rows of 6
            // and 7 give 13, which is more than 12 and adds T4AP_B21GT12. A failing conversion
            // skips the rest of that row.
            DataTable t4InfoT = engMgr.FindTable("T4_INFO");
            if (t4InfoT != null)
            {
                Int32 sum1 = 0;
                for (int i = 0; i < t4InfoT.Rows.Count; i++)
                {
                    try
                    {
                        if (!t4InfoT.Rows[i].IsNull(t4InfoT.Columns["Line100"]))
                        {
                            sum1 += Convert.ToInt32(t4InfoT.Rows[i]["Line100"]);
                        }
                        if (!t4InfoT.Rows[i].IsNull(t4InfoT.Columns["Line29_40"]))
                        {
                            sum1 += Convert.ToInt32(t4InfoT.Rows[i]["Line29_40"]);
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }
                if (sum1 > 12)
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T4AP_B21GT12));
                }

                // 626
                if (IsChecked((DataTable)engMgr.DataCache.T626, "L6560_SPECIFYMONTHS"))
                {
                    TaxDataRep.T626Row t6 = engMgr.DataCache.T626.Rows[rowId] as TaxDataRep.T626Row;
                    if (Zero(t6.L6770) || Zero(t6.L6772) || Zero(t6.L6774))
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T626_L6769));
                    }
                }
            }
            // Only the first named dependant (non-blank fname) without an 8-character dob is
            // reported, because the loop stops after one message.
            foreach (System.Data.DataRow row in engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow row1 = row as TaxDataRep.DependantRow;
                if (!row1.IsfnameNull())
                {
                    if (row1.fname.Trim().Length != 0)
                    {
                        if (row1.IsdobNull() || row1.dob.Length != 8)
                        {
                            coll.Add(TaxEngineNLS.ErrorMessage1(MSGID.DEP_DOB_NOT, row1.fname));
                            break;
                        }
                    }
                }
            }
            // TOT holds the T4_INFO Line1 total, which must match the sum of the six columns
            // tested further down.
            double TOT = GetMultiValue("T4_INFO", "Line1");

            // Line152 may not exceed Line114, and neither may the T4_INFO Line29_40 total.
            if (DblGreater(userIncome.Line152, userIncome.Line114))
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_11));
            }
            if (DblGreater(GetMultiValue("T4_INFO", "Line29_40"), userIncome.Line114))
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_12));
            }
            // With neither Line29_20 nor Line100 present, any Line152 or Line29_40 amount adds
            // ERROR_13.
            if (Zero(GetMultiValue("T4_INFO", "Line29_20")) && Zero(GetMultiValue("T4_INFO", "Line100")) && (Nzero(userIncome.Line152) || Nzero(GetMultiValue("T4_INFO", "Line29_40"))))
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_13));
            }
            double TSUM = GetMultiValue("T4Q_INFO", "Line43") + GetMultiValue("T4Q_INFO", "Line61") + GetMultiValue("T4Q_INFO", "Line75");
            if (DblLess(GetMultiValue("T4Q_INFO", "L29_40"), TSUM))
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T4EB14_INVALID));
            }
            // ERROR_14 fires when TOT differs from Line29_40 + Line43 + Line100 + Line61 + Line88
            // + Line101 according to DblEqual.
            if (!DblEqual(TOT, GetMultiValue("T4_INFO", "Line29_40") + GetMultiValue("T4_INFO", "Line43") + GetMultiValue("T4_INFO", "Line100") + GetMultiValue("T4_INFO", "Line61") + GetMultiValue("T4_INFO", "Line88") + GetMultiValue("T4_INFO", "Line101")))
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_14));
            }
            // The truncated Line121 must be at least the truncated total of Netfile L9909 through
            // L9912.
            if ((Int32)userIncome.Line121 < (Int32)(Netfile.L9909 + Netfile.L9910 + Netfile.L9912 + Netfile.L9911))
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_15));
            }
            // Each L7_PENSION_INCOME amount below needs at least one related income or deduction
            // line, and each rule has its own message.
            if (NzeroDol(GetValue("L7_PENSION_INCOME", "L8436_STUDENT_MED_EXP")))
            {
                if (ZeroDol(userNetIncome.Line232) && ZeroDol(userIncome.Line141) && ZeroDol(userIncome.Line143))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_16));
                }
            }
            if (NzeroDol(GetValue("L7_PENSION_INCOME", "L4800")))
            {
                if (ZeroDol(userIncome.Line114) && ZeroDol(userIncome.Line115) && ZeroDol(userIncome.Line130) &&
                    ZeroDol(userIncome.Line141) && ZeroDol(userIncome.Line143) && ZeroDol(userTaxableIncome.Line251))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_17));
                }
            }
            if (NzeroDol(GetValue("L7_PENSION_INCOME", "L6571_SPLIT_PENSION_AMT")))
            {
                if (ZeroDol(userIncome.Line130))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_18));
                }
            }
            if (NzeroDol(GetValue("L7_PENSION_INCOME", "L5033")))
            {
                if (ZeroDol(GetValue("L254", "L8300_T")))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_19));
                }
            }
            // ERROR_20 requires Line214 to exceed both values GetValue returns for L25_TUICT with
            // 351 and 352.
            if (DblGreater(userNetIncome.Line214, GetValue("L25_TUICT", 351)))
            {
                if (DblGreater(userNetIncome.Line214, GetValue("L25_TUICT", 352)))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_20));
                }
            }
            if (NzeroDol(GetValue("L7_PENSION_INCOME", "L8480_AMT32")))
            {
                if (ZeroDol(userNetIncome.Line221) && ZeroDol(userNetIncome.Line232))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_21));
                }
            }
            // A nonzero L5496 needs Line141 above 0.0001 and may not exceed it. For example, L5496
            // = 300 with Line141 = 200 fails.
            if ((userTaxableIncome.Line5496 != 0 && userIncome.Line141 <= 0.0001) || (userTaxableIncome.Line5496 != 0 && DblGreater(userTaxableIncome.Line5496, userIncome.Line141)))
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.L5496_L141));
            }
            if (DblGreater(userTaxableIncome.Line244, userIncome.Line101))
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_22));
            }
            // The two S7_CAP_GAINS amounts each need their matching second field.
            if (NzeroDol(GetValue("S7_CAP_GAINS", "NetGainForFoundation")))
            {
                if (ZeroDol(GetValue("S7_CAP_GAINS", "NetGainForFoundationD2")))
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_23));
            }
            if (NzeroDol(GetValue("S7_CAP_GAINS", "NetGainForCharitableGiving")))
            {
                if (ZeroDol(GetValue("S7_CAP_GAINS", "L2550_137")))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_24));
                }
            }
            // Tax deducted (Line437) with none of the seven listed income lines and no L5345 or
            // L5347 adds TaxDeductedAndNoIncome.
            if (Nzero(userTaxResult.Line437))
            {
                if (Zero(userIncome.Line101) && Zero(userIncome.Line113) && Zero(userIncome.Line114) && Zero(userIncome.Line115) && Zero(userIncome.Line116) && Zero(userIncome.Line119) && Zero(userIncome.Line129))
                {
                    if (Zero(Netfile.L5345) && Zero(Netfile.L5347))
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.TaxDeductedAndNoIncome));
                    }
                }
            }
            // The T5 amounts below are tested only for ages 18 through 70 inclusive.
            if (Nzero(GetMultiValue("T5", "Line373")) || Nzero(GetMultiValue("T5", "Line22")))
            {
                if (Zero(Netfile.L5554))
                {
                    if (UserAge() >= 18 && UserAge() <= 70)
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_25));
                    }
                }
            }
            if (Nzero(GetMultiValue("T5", "Line31")))
            {
                if (Zero(Netfile.L5478) && Zero(userTaxResult.Line450_2))
                {
                    if (UserAge() >= 18 && UserAge() <= 70)
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.EI_AND_NO_INC));
                    }
                }
            }
            
            // The T5 amount read with "10100" is reported only when T5 Line14 and Line101 are both
            // zero and Line308 is nonzero.
            if (Nzero(GetMultiValue("T5", "10100")))
            {
                if (Zero(GetMultiValue("T5", "Line14")) && Zero(userIncome.Line101))
                {
                    if (Nzero(userFederalTax.Line308))
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.AGENCY_INC_NO_CODE));
                    }
                }
            }

            // T1206 Line1 is limited by Line120, and L6834 is limited both by Line180 and by
            // Line1.
            TaxDataRep.T1206Row r41 = engMgr.DataCache.T1206.Rows[rowId] as TaxDataRep.T1206Row;
            if (DblGreater(r41.Line1, userIncome.Line120))
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T1206_F6835));
            }
            if (DblGreater(r41.L6834, userIncome.Line180))
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T1206_F6834));
            }
            if (DblGreater(r41.L6834, r41.Line1))
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T1206_F6835_F6834));
            }

            // T1170 L6822/L6823 and L6824/L6825 must each be filled as complete pairs.
            TaxDataRep.T1170Row r81 = engMgr.DataCache.T1170.Rows[rowId] as TaxDataRep.T1170Row;
            if ((Nzero(r81.L6822) && Zero(r81.L6823)) || (Nzero(r81.L6823) && Zero(r81.L6822)))
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T1170_F6822_F6823));
            }
            if ((Nzero(r81.L6824) && Zero(r81.L6825)) || (Nzero(r81.L6825) && Zero(r81.L6824)))
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T1170_F6824_F6825));
            }

            // TV6001 boxes 112 and 145 together may not exceed the T2202A "A" total.
            if (DblGreater(GetValue("TV6001", "Box112") + GetValue("TV6001", "Box145"), GetMultiValue("T2202A", "A")))
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T1172));
            }
            if (NzeroDol(GetValue("ALTREASON", "OPT13")))
            {
                if (ZeroDol(GetValue("ALTREASON", "L6105")))
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_27));
            }

            // A positive TV9001 Box112 may not exceed Line115 + Line129 + the result of Sub
            // applied to Line130 and the split pension amount.
            if (DblGreater(GetValue("TV9001", "Box112"), 0))
            {
                if (DblGreater(GetValue("TV9001", "Box112"), userIncome.Line115 + userIncome.Line129 + Sub(userIncome.Line130, GetValue("L7_PENSION_INCOME", "L6571_SPLIT_PENSION_AMT"))))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_28));
                }
            }

            // totW adds Schedule 3 grid lines and the L6105_SUMMARY value L9281. A nonzero OPT13
            // read as an Int32 may not exceed totW truncated to an integer.
            TaxDataRep.UserSchedule3Row grid = engMgr.DataCache.UserSchedule3.Rows[rowId] as TaxDataRep.UserSchedule3Row;

            double totW = grid.Line106 + grid.Line109 + grid.Line123 + GetValue("L6105_SUMMARY", "L9281") + grid.Line136 + grid.Line151 + grid.Line154 + grid.Line159Pd + grid.Line158Pd + grid.Line153_3;
            Int32 totN = (Int32)GetValue("ALTREASON", "OPT13");
            if (Nzero(totN))
            {
                if (DblGreater(totN, (Int32)totW))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage1(MSGID.ERROR_29, "109"));
                }
            }

            // On linked returns, the two T2202Sum values together may not exceed 1000.
            if (engMgr.IsLinkedReturns)
            {
                int ind = engMgr.SpouseReturnId;
                double val = GetValue("OPTIONS", "T2202Sum");
                double val1 = engMgr.GetValue(ind, "OPTIONS", "T2202Sum");

                if (val + val1 > 1000)
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.FS9L343));
                }
            }
            // The two RC383 lines together may not exceed Netfile L5363.
            double la5363 = GetValue((DataTable)engMgr.DataCache.RC383, "Line5363") + GetValue((DataTable)engMgr.DataCache.RC383, "Line5364");
            if (la5363 > Netfile.L5363)
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.RC383L5363));
            }
            // Quebec reads L409_ATE from SCHEDULE_K1 and other provinces read Line409. Outside
            // Alberta, that value and SFC Line409 must be both zero or both nonzero, or ERROR_30
            // is added.
            double dTemp= 0;
            if (ProvSymbol.Equals(M.QC))
            {
                dTemp = GetValue("SCHEDULE_K1", "L409_ATE");
            }
            else
            {
                dTemp = GetValue("SCHEDULE_K1", "Line409");
            }

            if (!ProvSymbol.Equals(M.AB))
            {
                if ((NzeroDol(dTemp) && ZeroDol(GetValue("SFC", "Line409"))) || (ZeroDol(dTemp) && NzeroDol(GetValue("SFC", "Line409"))))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_30));
                }
            }
                
             // Outside Alberta, a nonzero SCHEDULE_K2 value at "90" needs L492_SMALL (ERROR_31).
             // When both are present, it may not exceed L492_SMALL + L494 (ERROR_32).
             if (!ProvSymbol.Equals(M.AB)) 
             {
                if (NzeroDol(GetMultiValue("SCHEDULE_K2", "90"))) 
                {
                    if (ZeroDol(GetMultiValue("SCHEDULE_K2", "L492_SMALL"))) 
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_31));
                    }
                }
                if (Nzero(GetMultiValue("SCHEDULE_K2", "90"))) 
                {
                    if (Nzero(GetMultiValue("SCHEDULE_K2", "L492_SMALL"))) 
                    {
                        if(DblGreater(GetMultiValue("SCHEDULE_K2", "90"), GetMultiValue("SCHEDULE_K2", "L492_SMALL") + GetMultiValue("SCHEDULE_K2", "L494")))
                        {
                            coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_32));
                        }
                    }
                }
             }
             // The Line550 pairing works like the Line409 one: Quebec uses L550_LARGE, and Alberta
             // is excluded.
             if (ProvSymbol.Equals(M.QC)) 
             {
                dTemp = GetValue("SCHEDULE_K1", "L550_LARGE");
             }
             else
             {
                dTemp = GetValue("SCHEDULE_K1", "Line550");
             }

             if (!ProvSymbol.Equals(M.AB))  
             {
                if ((NzeroDol(dTemp) && ZeroDol(GetValue("SFC", "Line550"))) || (ZeroDol(dTemp) && NzeroDol(GetValue("SFC", "Line550"))))
                {
                     coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_33));
                }
             }

             // In Quebec, P428 Line14 and SCHEDULE_K1 Line431 may not both be nonzero. Any SFC
             // Line431 or Line550 amount needs Line101 or Line104.
             if(ProvSymbol.Equals(M.QC))
             {
                if (NzeroDol(P428.Line14)) {
                    if (NzeroDol(GetValue("SCHEDULE_K1", "Line431"))) {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_34));
                    }
                }
                if (Nzero(GetValue("SFC", "Line431")) || Nzero(GetValue("SFC", "Line550"))) {
                    if (Zero(userIncome.Line101)) {
                        if (Zero(userIncome.Line104)) {
                            coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T1284_ERR2));
                        }
                    }
                }
             }
             // For Ontario and Nunavut, P428 Line53 and Line51 may not both be nonzero.
             if (ProvSymbol.Equals(M.ON) || ProvSymbol.Equals(M.NU)) 
             {
                if (Nzero(P428.Line53)) {
                    if (Nzero(P428.Line51)) {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_35));
                    }
                }
             }
            // In Manitoba, New Brunswick and Saskatchewan, a Netfile L5527 of 1 forbids text in
            // the P479 fields TDATA_18, TDATA_20 and TDATA_22.
            if (ProvSymbol.Equals(M.MB) || ProvSymbol.Equals(M.NB) || ProvSymbol.Equals(M.SK)) {
                if (Netfile.L5527 == 1) {
                    if (GetString((DataRow)P479, "TDATA_18").Length != 0 || GetString((DataRow)P479, "TDATA_20").Length != 0 || GetString((DataRow)P479, "TDATA_22").Length != 0) {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_54));
                    }
                }
            }
            bool IsAssess = (Nzero(userIncome.Line122) || Nzero(userIncome.Line135) || Nzero(userIncome.Line137) || Nzero(userIncome.Line139) || Nzero(userIncome.Line141) || Nzero(userIncome.Line143));
            if (ProvSymbol.Equals(M.MB))
            {
                if (R)
                {
                    if (Nzero(userIncome.Line145))
                    {
                        if (Nzero(userTaxResult.Line479))
                        {
                            if (GetString((DataRow)P479, "L250_TDATA_40").Length == 0)
                            {
                                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_18));
                            }
                        }
                    }
                }
                // For an unmarried Manitoba filer, a zero Line145 adds ERROR_55 unless
                // L2027_SCH49_Aux is exactly 1.
                if (!IsMaried)
                {
                    if (Zero(userIncome.Line145))
                    {
                        if (GetValue("IMPROVEDATA", "L2027_SCH49_Aux") != 1)
                        {
                            coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_55));
                        }
                    }
                }
                if (Nzero(P479.Line29))
                {
                    if (Zero(P479.Line30_1))
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_50_1));
                    }
                }

                // The Manitoba T4164 L6132 amount requires a nonzero Line141.
                TaxDataRep.MBT4164Row row164Ma = engMgr.DataCache.MBT4164.Rows[rowId] as TaxDataRep.MBT4164Row;
                if (Zero(userIncome.Line141))
                {
                    if (Nzero(row164Ma.L6132))
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T4164_LINE141));
                    }
                }

                if (!IsAssess)
                {
                    if (Nzero(P479.Line42))
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.MB6131_NOSELFEMP));
                    }
                }
                if (Nzero(GetValue("USERINFO", "L248_2_Aux")))
                {
                    if (GetString("USERINFO", "L252_DATA").Length == 0)
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T1005L6087));
                    }
                }
                // Manitoba P479 Line50 needs at least one of Line122, Line135N or Line137N.
                if (Nzero(P479.Line50))
                {
                    if (Zero(userIncome.Line122) && Zero(userIncome.Line135N) && Zero(userIncome.Line137N))
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.MBBookCreditsNoSelfEmpl));
                    }
                }
            }
            if (ProvSymbol.Equals(M.NU))
            {
                if (DblGreater(P479.Line18, P479.Line17))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_56));
                }
            }
            // Unlike most tables here, FS6 is read at row 0 rather than rowId, with a direct cast.
            // L385 needs L388 and may not exceed it.
            TaxDataRep.FS6Row S6 = (TaxDataRep.FS6Row)engMgr.DataCache.FS6.Rows[0];
            if (Nzero(S6.L385))
            {
                if (Zero(S6.L388))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.L385_388));
                }
            }
            if (DblGreater(S6.L385, S6.L388))
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.L385_GT_388));
            }
            // When Line551_OPTION is checked, the L5363 and L5378 amounts place conditions on L385
            // and L388, and TD1_DATA L5835 must be "1" or "2".
            if (IsChecked((DataRow)S6, "Line551_OPTION"))
            {
                if (Nzero(Netfile.L5363))
                {
                    if (Zero(S6.L385))
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.L5363_385));
                    }
                }
                if (Nzero(Netfile.L5378))
                {
                    if (!DblGreater(S6.L388, S6.L385))
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.L5378_385));
                    }
                }
                string val = GetString("TD1_DATA", "L5835");
                if (!val.Equals("1") && !val.Equals("2"))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.LQ382));
                }
            }
            // The T1032Data scan sets four flags that are reported after the loop. An exception on
            // a row skips the rest of that row.
            DataTable t1032Table = engMgr.FindTable("T1032Data");
            bool isOI = false, isO1 = false, isO1NS0 = false;
            bool qcAll = true;
            bool row14Err = false;
            if (t1032Table != null)
            {
                for (int i = 0; i < t1032Table.Rows.Count; i++)
                {
                    try
                    {
                        var row34Ma = t1032Table.Rows[i] as TaxDataRep.T4Row;
                        if (row34Ma != null)
                        {
                            // When L5548 or L5549 is nonzero, a row with box 14, 16 or 17 amounts
                            // but an empty or null Line10 clears qcAll.
                            if (Nzero(Netfile.L5548) || Nzero(Netfile.L5549))
                            {
                                if ((!row34Ma.IsLine14Null() && Nzero(row34Ma.Line14)) || (!row34Ma.IsLine16Null() && Nzero(row34Ma.Line16)) || (!row34Ma.IsLine17Null() && Nzero(row34Ma.Line17)))
                                {
                                    if (row34Ma.IsLine10Null() || row34Ma.Line10.Length == 0)
                                        qcAll = false;
                                }
                            }
                        }
                        // A row whose Line4685 is 11 sets isOI when Line1073 is zero. Otherwise it
                        // sets isO1, and isO1NS0 as well when Line4422 is nonzero. isO1 is used
                        // later, after the child-processor scan.
                        Int32 sum1 = Convert.ToInt32(t1032Table.Rows[i][M.Line4685]);
                        if (sum1 == 11)
                        {
                            if (Zero((double)t1032Table.Rows[i]["Line1073"]))
                                isOI = true;
                            else
                            {
                                isO1 = true;
                                if (Nzero((double)t1032Table.Rows[i]["Line4422"]))
                                    isO1NS0 = true;
                            }
                        }
                        // A nonzero box 17 whose Line10 is missing or does not map to Quebec sets
                        // row14Err.
                        if (!row34Ma.IsLine17Null())
                        {
                            if (Nzero(row34Ma.Line17))
                            {
                                if (row34Ma.IsLine10Null() || !ProvicialSymbol(row34Ma.Line10.ToString()).Equals(M.QC))
                                    row14Err = true;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }
            }
            if (isOI)
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T4L81Missing));
            }
            if (isO1NS0)
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T4C11L14Extra));
            }
            if (!qcAll)
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.F5548_5549_Prov));
            }
            if (row14Err)
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.Box17SetNonQC));
            }
            // r5c is read before the linked test because that block compares its L6803.
            TaxDataRep.T1032Row r5c = engMgr.DataCache.T1032.Rows[rowId] as TaxDataRep.T1032Row;
            // Line116 and Line210 may not both be nonzero.
            if (Nzero(userIncome.Line116))
            {
                if (Nzero(userNetIncome.Line210))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage3(MSGID.LINES_MISSMATCH, "116", "116", "210"));
                }
            }
            // The spouse's L116_Line27_L6803_Aux value is parsed as an int, and a parse failure
            // counts as 0. It must equal this return's L6803.
            if (engMgr.IsLinkedReturns)
            {
                int ind = engMgr.SpouseReturnId;
                int val = 0;
                if (!int.TryParse(engMgr.GetData(ind, "L272", "L116_Line27_L6803_Aux").ToString(), out val))
                     val = 0;
                if (r5c.L6803 != val)
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.Linked_L6803));
                }
            }
            // Bankrupt returns get every message added so far but skip the SFD record count, the
            // child-processor slips, T2017 and the remaining checks.
            if (engMgr.IsBankrupt)
                return coll;

            // More than 6 SFD records adds ERROR_57 with the count as its argument.
            Int32 num16 = SFDRecordCount;
            bool IsSplit = false;
            bool hasT4Sfd = false;

            if (num16 > 6)
            {
                coll.Add(TaxEngineNLS.ErrorMessage1(MSGID.ERROR_57, Convert.ToString(num16)));
            }

            // T4 processor slots 0–23 that return a processor with SFD records mark the return
            // split and set hasT4Sfd. Each such processor's own NetfileErrors are copied into
            // coll, whichever collection forQC selected.
            TaxFormProcessor tfp;
            int num9;
            for (num9 = 0; num9 < 24; num9++)
            {
                tfp = engMgr.GetProcessor("T4Data", num9) as TaxFormProcessor;
                if (tfp != null)
                {
                    if (tfp.HasSFDRecords)
                    {
                        IsSplit = true;
                        hasT4Sfd = true;
                        foreach (string errStr in tfp.NetfileErrors)
                        {
                            coll.Add(errStr);
                        }
                    }
                }
            }

            // T3 slots 0–5 and the single T4PS slot work the same way but leave hasT4Sfd
            // unchanged.
            for (num9 = 0; num9 < 6; num9++)
            {
                tfp = engMgr.GetProcessor("T3Data", num9) as TaxFormProcessor;
                if (tfp != null && tfp.HasSFDRecords)
                {
                    IsSplit = true;

                    foreach (string errStr in tfp.NetfileErrors)
                    {
                        coll.Add(errStr);
                    }
                }
            }
            tfp = engMgr.GetProcessor("T4PS", 0) as TaxFormProcessor;
            if (tfp != null)
            {
                if (tfp.HasSFDRecords)
                {
                    IsSplit = true;
                    foreach (string errStr in tfp.NetfileErrors)
                    {
                        coll.Add(errStr);
                    }
                }
            }
            // T776 processors with SFD records have their errors copied but do not set IsSplit.
            for (num9 = 0; num9 < TaxFormT776Processor.T776COUNT; num9++)
            {
                tfp = engMgr.GetProcessor("T776Data", num9) as TaxFormProcessor;
                if (tfp != null )
                {
                    if (tfp.HasSFDRecords)
                    {
                        foreach (string errStr in tfp.NetfileErrors)
                        {
                            coll.Add(errStr);
                        }
                    }
                }
            }
            // T5 slots 0–2 have their NetfileErrors copied whenever a processor exists, without an
            // SFD test.
            for (num9 = 0; num9 < 3; num9++)
            {
                tfp = engMgr.GetProcessor("T5Data", num9) as TaxFormProcessor;
                if (tfp != null)
                {
                    foreach (string errStr in tfp.NetfileErrors)
                    {
                        coll.Add(errStr);
                    }
                }
            }
            // A split return must have a non-empty PROVRES.
            if (IsSplit)
            {
                if (GetString((DataRow)userInfo, "PROVRES").Length == 0)
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.SelfProvMissing));
                }
            }
            // isO1 from the T1032Data scan adds T4box81SfdError only when no T4 processor had SFD
            // records.
            if (!hasT4Sfd)
            {
                if (isO1)
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T4box81SfdError));
                }
            }
            // The T2017 rules pair L6684 with L6708, L6694 and Schedule 3 Line110, and L6685 with
            // L6709, L6695 and Line107. For example, L6684 = 500, L6708 = 300, Line110 = 0 and
            // L6694 = 0 adds T2017Error1 here and T2017Error7 below.
            TaxDataRep.T2017Row en2 = (TaxDataRep.T2017Row)engMgr.DataCache.T2017.Rows[rowId];
            TaxDataRep.UserSchedule3Row aw3To = (TaxDataRep.UserSchedule3Row)engMgr.DataCache.UserSchedule3.Rows[rowId];
            if (en2.L6684 > 0)
            {
                if (en2.L6684 > en2.L6708)
                {
                    if (Zero(aw3To.Line110))
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T2017Error1));
                    }
                }
            }
            if (en2.L6685 > 0)
            {
                if (en2.L6685 > en2.L6709)
                {
                    if (Zero(aw3To.Line107))
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T2017Error2));
                    }
                }
            }
            // L6694 and L6695 may not exceed L6684 and L6685.
            if (en2.L6694 > en2.L6684)
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T2017Error3));
            }
            if (en2.L6695 > en2.L6685)
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T2017Error4));
            }
            if (en2.L6684 > 0)
            {
                if (en2.L6684 > en2.L6708)
                {
                    if (Nzero(aw3To.Line110))
                    {
                        if (Zero(en2.L6694))
                        {
                            coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T2017Error5));
                        }
                    }
                }
            }
            if (en2.L6685 > 0)
            {
                if (en2.L6685 > en2.L6709)
                {
                    if (Nzero(aw3To.Line107))
                    {
                        if (Zero(en2.L6695))
                        {
                            coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T2017Error6));
                        }
                    }
                }
            }
            if (en2.L6684 > 0)
            {
                if (en2.L6684 > en2.L6708)
                {
                    if (Zero(en2.L6694))
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T2017Error7));
                    }
                }
            }
            if (en2.L6685 > 0)
            {
                if (en2.L6685 > en2.L6709)
                {
                    if (Zero(en2.L6695))
                    {
                        coll.Add(TaxEngineNLS.ErrorMessage(MSGID.T2017Error8));
                    }
                }
            }
            // A Line232_8 amount needs Line114, and a Line423 amount needs RC383A L5365.
            if (!ZeroDol(userNetIncome.Line232_8))
            {
                if (ZeroDol(userIncome.Line114))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.F5363F114));
                }
            }
            if(!ZeroDol(userNetFederalTax.Line423))
            {
                if (ZeroDol(GetValue("RC383A", "L5365")))
                {
                    coll.Add(TaxEngineNLS.ErrorMessage(MSGID.FS1AF496));
                }
            }
            // Line232_2_1_2 + Line232_2_1 may not exceed Line232_2_1_3.
            if (userNetIncome.Line232_2_1_2 + userNetIncome.Line232_2_1 > userNetIncome.Line232_2_1_3)
            {
                coll.Add(TaxEngineNLS.ErrorMessage(MSGID.L232ForTaxExcessError));
            }
            // The HX scans run over T5, then UserT3, then T5013, each moving on only while no call
            // has returned true. The first true result stops the scan, and its out message is
            // added once. An exception anywhere in this try skips the rest of the scan and adds
            // nothing.
            try
            {
                DataTable t3Table = engMgr.DataCache.T5;
                bool isOB = false;
                string errStr1 = string.Empty;
                foreach (DataRow dr in t3Table.Rows)
                {
                    isOB = HX(dr, M.Line486_US, M.Line24, M.Line3011, M.Line487_US, M.Line25, out errStr1);
                    if (isOB) break;
                    isOB = HX(dr, M.Line1015, M.Line3011, M.Line3011, M.Line1016, M.Line1020, out errStr1);
                    if (isOB) break;
                }
                if(!isOB)
                {
                    t3Table = engMgr.DataCache.UserT3;

                    foreach (DataRow dr in t3Table.Rows)
                    {
                        isOB = HX(dr, "L4435", M.Line488_US, M.Line6000, M.Line489_US, M.Line1082, out errStr1);
                        if (isOB) break;
                        isOB = HX(dr, M.Line490_US, M.Line491_US, M.Line6000, M.Line1080, M.Line1020, out errStr1);
                        if (isOB) break;
                    }
                }
                if (!isOB)
                {
                    t3Table = engMgr.DataCache.T5013;

                    foreach (DataRow dr in t3Table.Rows)
                    {
                        isOB = HX(dr, M.Line38, M.Line26, M.Line29, M.Line46, M.Line44, out errStr1);
                        if (isOB) break;
                    }
                }
                if (isOB) coll.Add(errStr1);

            }
            catch (Exception e)
            {
            }

            // Non-bankrupt returns reach this return with every check applied, and the collection
            // returned is the same one selected at the top.
            return coll;
        }
        #endregion
	}
}
