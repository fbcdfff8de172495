using System;
using System.Collections.Generic;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Message texts of the engine by MSGID, followed by the values they carry. The message tables are
    /// not part of the source: a message's text is the English text its MSGID comment gives
    /// (MessageCatalog.cs), else its identifier.
    /// </summary>
    public static class TaxEngineNLS
    {
        private static Dictionary<MSGID, string> messages;

        /// <summary>The English texts given in the comments of MSGID.</summary>
        private static readonly Dictionary<MSGID, string> English = new Dictionary<MSGID, string>
        {
            { MSGID.FILE_NOT_FOUND, "File not found - " },
            { MSGID.EMIGRATED, "Since you emigrated, you cannot file your return electronically, please contact the CRA" },
            { MSGID.LEFT_CANADA, "Since you left Canada, you cannot file your return electronically, please contact the CRA" },
            { MSGID.WorldSPIncError, "File contains invalid transaction" },
            { MSGID.CAIS_ERROR, "You are not allowed to NETFILE" },
            { MSGID.RC267_RC268_RC269, "Verify rejection code 0267" },
            { MSGID.NETFILE_DEAD, "Netfile dead" },
            { MSGID.NETFILE_BANKRUP, "Netfile bankrupt" },
            { MSGID.EFILE_DEAD_BANKRUP, "Electronic file not accepted since this is a bankruptcy of death return" },
            { MSGID.EFILE_BANKRUP_JAN1, "Electronic file not accepted since this is a bankruptcy return" },
            { MSGID.HOME_PHONE_ERROR, "Home phone number" },
            { MSGID.WORK_PHONE_ERROR, "Work phone number" },
            { MSGID.ADDRESS_INVALID, "Address" },
            { MSGID.ADDRESS_CITY_ERROR, "City Name" },
            { MSGID.ADDRESS_CP_ERROR, "Postal Code" },
            { MSGID.ADDRESS_STNUMB_WARNING, "A house number and a street name must be declared" },
            { MSGID.L293_RL1_WARNING, "Codes 1,2 and 3 are for Quebec residents" },
            { MSGID.SIN_NOT_VALID, "SIN" },
            { MSGID.DOB_NOT_VALID, "Incorrect date format" },
            { MSGID.RETURN_NOT_SAVED, "Please save your return to review it" },
            { MSGID.ERROR_RETURN_NOT_SAVED, "Use the Save command to save your return before closing it.\nClick Continue to save your return (recommended) or click Cancel." },
            { MSGID.L9913, "L-101 minus L -235 minus T1032 negative amount or doesn't reflect property taxes" },
            { MSGID.L5496_L141, "This amount does not seem to make sense when compared to Line 141" },
            { MSGID.NegativeAmount, "Negative amount not accepted on line" },
            { MSGID.NegativeAmountLine, "Negative amount not accepted on line" },
            { MSGID.NegativeAmountLine2, "Negative amount not accepted on line" },
            { MSGID.S7Line240, "Enter your proceeds of disposition in Schedule 3 and your ACB in Schedule 4.  " },
            { MSGID.FedProvAmount, "Province of residence is different from T1 line 241" },
            { MSGID.UnexpectedError, "An unexpected error has occurred" },
            { MSGID.WARNING_1, "Warning - there are no entries in the Schedule L agent table" },
            { MSGID.WARNING_2, "Schedule 5  - one residence only" },
            { MSGID.WARNING_3, "Schedule 6  - average tax rate" },
            { MSGID.WARNING_4, "Interest of type " },
            { MSGID.WARNING_5, "Schedule 8  - no disposition" },
            { MSGID.WARNING_6, "Schedule 9  - no entries" },
            { MSGID.WARNING_7, "Business Fiscal Year Has no entries" },
            { MSGID.WARNING_8, "Business Fscal Year Ends higher then 1 year" },
            { MSGID.WARNING_9, "Schedule 1 line 11320 is greater than the maximum allowed" },
            { MSGID.WARNING_10, "Schedule 1 line 13213 is greater than the maximum allowed" },
            { MSGID.WARNING_11, "Number of claimable weeks is between 0 and 15" },
            { MSGID.WARNING_12, "Number of claimable weeks is equal to zero and amount of tuition > 0" },
            { MSGID.WARNING_13, "Number of eligible months is equal to zero" },
            { MSGID.WARNING_14, "Number of allowable weeks is between 0 and 15" },
            { MSGID.WARNING_15, "Number of allowable weeks is equal to zero and amount of disability > 0" },
            { MSGID.WARNING_16, "Number of allowable weeks is less then the number of weeks" },
            { MSGID.WARNING_17, "MISSING DESIGNATION" },
            { MSGID.WARNING_18, "If you do not want to designate this payment, please enter zero for the amount" },
            { MSGID.WARNING_20, "Some values from the initial form were altered" },
            { MSGID.WARNING_21, "Some values were altered" },
            { MSGID.ERROR_1, "Cannot specify old age security amount if not receiving" },
            { MSGID.ERROR_2, "RC150 Client declares bankruptcy" },
            { MSGID.ERROR_3, "R0154_5_6" },
            { MSGID.ERROR_4, "R0155_To_0161" },
            { MSGID.ERROR_5, "Federal dividend rate" },
            { MSGID.ERROR_6, "This amount does not seem to make sense when compared to Line 154" },
            { MSGID.L5109_5110, "The amount in L-5109 and L-5110 must not be different" },
            { MSGID.ERROR_7, "Only one residence is deductible" },
            { MSGID.ERROR_8, "Less than one year of ownership for designated residence" },
            { MSGID.ERROR_9, "Year of 1st occupancy preceeds year of purchase" },
            { MSGID.ERROR_10_14, "Business cession is not valid as commune total matches total income" },
            { MSGID.ERROR_10_16, "Business cession is not valid as residence total matches total residency" },
            { MSGID.ERROR_11, "Property cession is not valid as residence total matches total income" },
            { MSGID.ERROR_12, "Property cession is not valid as commune total matches total residency" },
            { MSGID.ERROR_13, "Sum of MB Field 1 and 2 must equal MB Line 2" },
            { MSGID.ERROR_14, "Sum of MB Field 3 and 4 must equal MB Line 4" },
            { MSGID.ERROR_15, "Sum of MB Field 5 and 6 must equal MB Line 6" },
            { MSGID.ERROR_16, "Sum of MB Field 7 and 8 must equal MB Line 8" },
            { MSGID.ERROR_17, "Sum of LAC Part 7 and 8 must equal Part 7" },
            { MSGID.ERROR_18, "Sum of LAC Part 9 and 10 must equal Part 9" },
            { MSGID.ERROR_19, "Amount cannot be greater than Part 2" },
            { MSGID.ERROR_20, "Sum of LAC Part 13 and 14 must equal Part 13" },
            { MSGID.ERROR_21, "Sum of LAC Part 15 and 16 must equal Part 15" },
            { MSGID.ERROR_22, "Sum of LAC Part 17 and 18 must equal Part 17" },
            { MSGID.ERROR_23, "Only one of line 23 or line 24 fields can be positive. They will both be set to zero" },
            { MSGID.ERROR_24, "Sum of LAC Part 26 and 27 must equal Part 26" },
            { MSGID.ERROR_25, "Sum of LAC Part 28 and 29 must equal Part 28" },
            { MSGID.EI_AND_NO_INC, "Employee Contributions (line 370) are being calculated, however Line 101 Employment Income is zero" },
            { MSGID.ERROR_27, "CPP Contributions not refundable - MB box 129 exceeds MB box 134" },
            { MSGID.ERROR_28, "CPP Contributions total must equal line 370" },
            { MSGID.ERROR_29, "T2 Federal XML Report: RC11 - T1 Intake That Belongs to Filer" },
            { MSGID.ERROR_30, "T2 Federal XML Report: RC12 - Transmitter not the same as Filer" },
            { MSGID.ERROR_31, "T2 Federal XML Report: RC13 - SBN Check; invalid identification" },
            { MSGID.ERROR_31_1, "Cannot have both business number and income tax registration number" },
            { MSGID.ERROR_32, "T2 Federal XML Report: RC14 - SBN Check; BN not assigned" },
            { MSGID.ERROR_33, "T2 Federal XML Report: RC15 - Your software is not certified for this form/schedule" },
            { MSGID.ERROR_34, "T2 Federal XML Report: RC19 Additional business codification is required" },
            { MSGID.ERROR_35, "T2 Federal XML Report: RC28 " },
            { MSGID.ERROR_43, "Smarter Workplace Senior Managers public sector gif cannot be greater than XXX" },
            { MSGID.ERROR_44, "Number of days must be multiple of 6" },
            { MSGID.ERROR_46, "Insuficient days in fiscal year to meet full year rate" },
            { MSGID.ERROR_47, "Insuficient days in fiscal year to meet half year rate" },
            { MSGID.ERROR_48, "Sum of MB Box 17, 21, 27, 30, 38, 44, 48 plus 52 exceed Schedule 1 line 446" },
            { MSGID.ERROR_49, "You must exclude gains from 1994  - capital gains deduction is (X)" },
            { MSGID.ERROR_50, "Cannot have sale of farm adn enter CCA class 14.1" },
            { MSGID.ERROR_50_1, "N1 Additional Business Codes limit reached - XX Codes per form" },
            { MSGID.ERROR_54, "N1 adjustment 9 must be explained in schedule T1A" },
            { MSGID.ERROR_55, "N1 adjustment 16 must be explained in schedule T1A" },
            { MSGID.ERROR_56, "N1 adjustment 17 must be explained in schedule T1A" },
            { MSGID.ERROR_57, "N1 adjustment 31 must be explained in schedule T1A" },
            { MSGID.ERROR_58, "net income for tax purpouses must be adjusted by N4" },
            { MSGID.ERROR_59, "net income for tax purpouses must be adjusted by N4" },
            { MSGID.ERROR_60, "Schedule Q1 amount { 0 } exceeds Property TCP claimed { 1 } .  Please reduce Schedule Q1 amount" },
            { MSGID.ERROR_61, "You may not claim more than the TCP on the lesser of the Income and TCP portion" },
            { MSGID.ERROR_62, "Schedule 8 cost or UCC in non-personal use property cannot exceed disposition amount" },
            { MSGID.ERROR_63, "TP-979 error" },
            { MSGID.ERROR_64, "Please verify pay period entered" },
            { MSGID.INVALID_DOB, "Only 12 as the month of birth is accepted for a taxpayer who has died" },
        };

        /// <summary>Builds the message table once; later calls keep it.</summary>
        public static void InitAllMessages()
        {
            if (messages != null) return;
            Dictionary<MSGID, string> table = new Dictionary<MSGID, string>();
            foreach (MSGID id in Enum.GetValues(typeof(MSGID)))
            {
                if (id == MSGID.LAST_DO_NOT_USE || table.ContainsKey(id)) continue;
                string text;
                table.Add(id, English.TryGetValue(id, out text) ? text : id.ToString());
            }
            messages = table;
        }

        public static bool IsFrensh
        {
            get { return TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH; }
        }

        public static string ErrorMessage(MSGID id)
        {
            InitAllMessages();
            string text;
            return messages.TryGetValue(id, out text) ? text : id.ToString();
        }

        public static string ErrorMessage1(MSGID id, string arg1)
        {
            return ErrorMessage(id) + " " + arg1;
        }

        public static string ErrorMessage2(MSGID id, string arg1, string arg2)
        {
            return ErrorMessage(id) + " " + arg1 + " " + arg2;
        }

        public static string ErrorMessage3(MSGID id, string arg1, string arg2, string arg3)
        {
            return ErrorMessage(id) + " " + arg1 + " " + arg2 + " " + arg3;
        }
    }
}
