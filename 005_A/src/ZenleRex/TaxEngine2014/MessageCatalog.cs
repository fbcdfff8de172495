using System.IO;


namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// BOTH asks for text in English and French together.
    /// </summary>
    public enum TaxFormLanguage
    {
        ENGLISH,
        FRENCH,
        BOTH
    }

    /// <summary>
    /// Ordered from least to most serious; SYSTEM_ERROR is for internal failures rather than data
    /// entered by the user.
    /// </summary>
    public enum TaxEngineSeverity
    {
        INFO,
        WARNING,
        ERROR,
        SYSTEM_ERROR
    }

    /// <summary>
    /// Identifiers are implicit and sequential from 0, so inserting or reordering a member shifts
    /// every later value. Append new members just before LAST_DO_NOT_USE if the numbers are stored
    /// or matched to message text by position.
    /// </summary>
    public enum MSGID
    {
        /// <summary>
        /// Only this member has an explicit value; every other number follows from its position in
        /// the list.
        /// </summary>
        FILE_NOT_FOUND = 0,// "File not found - ";
        EMIGRATED, //    "Since you emigrated, you cannot file your return electronically, please contact the CRA";
        LEFT_CANADA, //    "Since you left Canada, you cannot file your return electronically, please contact the CRA";
        WorldSPIncError,//    "File contains invalid transaction";
        CAIS_ERROR,//    "You are not allowed to NETFILE";
        RC267_RC268_RC269,  //    "Verify rejection code 0267"; //    'R0268, R269
        NETFILE_DEAD,//    "Netfile dead";
        NETFILE_BANKRUP,//    "Netfile bankrupt";
        EFILE_DEAD_BANKRUP, //    "Electronic file not accepted since this is a bankruptcy of death return";
        EFILE_BANKRUP_JAN1, //    "Electronic file not accepted since this is a bankruptcy return";
        HOME_PHONE_ERROR,//    "Home phone number"
        WORK_PHONE_ERROR,//    "Work phone number"
        ADDRESS_INVALID, //    "Address"
        ADDRESS_CITY_ERROR,//    "City Name",
        ADDRESS_CP_ERROR,//    "Postal Code",
        ADDRESS_STNUMB_WARNING,//    "A house number and a street name must be declared"
        L293_RL1_WARNING,//    "Codes 1,2 and 3 are for Quebec residents"

        SIN_NOT_VALID,//    "SIN";
        DOB_NOT_VALID,//    "Incorrect date format";
        RETURN_NOT_SAVED,//    "Please save your return to review it";
        ERROR_RETURN_NOT_SAVED,//   "Use the Save command to save your return before closing it." & vbCrLf & "Click Continue to save your return (recommended) or click Cancel.",
        INVALID_DOB,// ''Only 12 as the month of birth is accepted for a taxpayer who has died
        /// <summary>
        /// Members without a trailing text comment carry no hint of their message here, so check
        /// where they are used before changing them.
        /// </summary>
        NT_68_69_70_SUM_ERR,
        L9913,//    "L-101 minus L -235 minus T1032 negative amount or doesn't reflect property taxes";
        L5496_L141,//    "This amount does not seem to make sense when compared to Line 141";
        T1206_F6835,
        T1206_F6834,
        T1206_F6835_F6834,
        T1172,
        Min_To_Max,
        S11_C_B,
        SpouseMore65,
        NotMarried,
        NotMarriedField,
        AgeLess18,
        SP_SIN_EQ_TP,
        NAICS_Not_Valid,
        NoL465Allowed,
        No55YearOld,
        LoggingTaxNotLogInc,
        LoggingTaxGTLogInc,
        InvalidFirstNatID,
        AgeLess19,
        NAME_NOT_VALID,
        NegativeAmount,//    "Negative amount not accepted on line",
        NegativeAmountLine,//    "Negative amount not accepted on line",
        NegativeAmountLine2,//    "Negative amount not accepted on line",

        S7Line240,//    "Enter your proceeds of disposition in Schedule 3 and your ACB in Schedule 4.  ",
        ProvChanged,
        FedProvAmount,//    "Province of residence is different from T1 line 241",
        UnexpectedError,//    "An unexpected error has occurred",
        /// <summary>
        /// Used when the return status is OK and there are no messages, so a result always has an
        /// identifier.
        /// </summary>
        NoError,// return status is OK and there are no messages from tax engine
        DateNotValid,//     Validation for the date
        T2222DaysError,
        FromDateYearError,//     from date is not less than to date
        FiscalYearError,//     Business Fiscal Year ends in current year
        FiscalYearMoreThanOneYear,
        FiscalYearEndError,//     Business Fiscal Year ends is less than Fiscal year start
        Line130OtherError,
        /// <summary>
        /// Trailing text comments are hints only; the displayed text is kept elsewhere.
        /// </summary>
        SpouseIncNilErr,// SIN is nil and takes the spouse income ---- with English text
        DEPEND_INC_NIL,
        ELG_DEPEND_MARIED,
        DEPEND331LS18,
        DEPENDBORDING_INC,
        DuplicateDepend,
        FiscalYearStartError,// Business Fiscal Year Start is in current year
        FiscalYearEndStartError,
        FiscalYearStartDayError,
        FiscalYearEndDayError,
        MissFiscalYearEnd,
        ChildExpNumbGt5,
        SFDAddressMissing,
        SFDBusinessNameMissing,
        GSTC_missing,
        ECR_missing,
        Language_missing,
        ForeignProprerty_missing,
        Amount1OR2,
        PrintError,

        SIN_EXISTS,
        SIN_EXISTS2,

        /// Warnings range
        WARNING_1,  //  "Warning - there are no entries in the Schedule L agent table");
        WARNING_2,  //        "Schedule 5  - one residence only";
        WARNING_3,  //        "Schedule 6  - average tax rate";
        WARNING_4,  //        "Interest of type ",
        WARNING_5,  //        "Schedule 8  - no disposition";
        WARNING_6,  //        "Schedule 9  - no entries";
        WARNING_7,  //        "Business Fiscal Year Has no entries";
        WARNING_8,  //        "Business Fscal Year Ends higher then 1 year";
        WARNING_9,  //        "Schedule 1 line 11320 is greater than the maximum allowed";
        WARNING_10, //        "Schedule 1 line 13213 is greater than the maximum allowed";
        WARNING_11, //        "Number of claimable weeks is between 0 and 15";
        WARNING_12, //        "Number of claimable weeks is equal to zero and amount of tuition > 0";
        WARNING_13, //        "Number of eligible months is equal to zero";
        WARNING_14, //        "Number of allowable weeks is between 0 and 15";
        WARNING_15, //        "Number of allowable weeks is equal to zero and amount of disability > 0";
        WARNING_16, //        "Number of allowable weeks is less then the number of weeks";
        WARNING_17, //         "MISSING DESIGNATION",
        WARNING_18, //         "If you do not want to designate this payment, please enter zero for the amount";
        /// <summary>
        /// Suffixes such as _1 mark later additions placed next to a related identifier, which
        /// renumbers everything after them.
        /// </summary>
        WARNING_18_1,//"Payments received for electronic filing services</designation> element needed
        WARNING_20, //         "Some values from the initial form were altered";
        WARNING_21, //         "Some values were altered";

        /// Errors range
        ERROR_1,       //  "Cannot specify old age security amount if not receiving";
        ERROR_2,       //  "RC150 Client declares bankruptcy";
        ERROR_3,       //  "R0154_5_6";
        ERROR_4,       //  "R0155_To_0161",
        ERROR_5,       //  "Federal dividend rate";
        ERROR_6,       //  "This amount does not seem to make sense when compared to Line 154";
        L5109_5110,    //  "The amount in L-5109 and L-5110 must not be different";
        ERROR_7,       //  "Only one residence is deductible";
        ERROR_8,       //  "Less than one year of ownership for designated residence";
        ERROR_9,       //  "Year of 1st occupancy preceeds year of purchase";
        ERROR_10_14,   //  "Business cession is not valid as commune total matches total income";
        ERROR_10_16,   //  "Business cession is not valid as residence total matches total residency";
        ERROR_11,      //  "Property cession is not valid as residence total matches total income";
        ERROR_12,      //  "Property cession is not valid as commune total matches total residency";
        ERROR_13,      //  "Sum of MB Field 1 and 2 must equal MB Line 2";
        ERROR_14,      //  "Sum of MB Field 3 and 4 must equal MB Line 4";
        ERROR_15,      //  "Sum of MB Field 5 and 6 must equal MB Line 6";
        ERROR_16,      //  "Sum of MB Field 7 and 8 must equal MB Line 8";
        ERROR_17,      //  "Sum of LAC Part 7 and 8 must equal Part 7";
        ERROR_18,      //  "Sum of LAC Part 9 and 10 must equal Part 9";
        ERROR_19,      //  "Amount cannot be greater than Part 2" or "Amount cannot exceed Part 2 - Gift to Medecins Sans Frontieres";
        ERROR_20,      //  "Sum of LAC Part 13 and 14 must equal Part 13";
        ERROR_21,      //  "Sum of LAC Part 15 and 16 must equal Part 15";
        ERROR_22,      //  "Sum of LAC Part 17 and 18 must equal Part 17";
        ERROR_23,      //  "Only one of line 23 or line 24 fields can be positive. They will both be set to zero";
        ERROR_24,      //  "Sum of LAC Part 26 and 27 must equal Part 26";
        ERROR_25,      //  "Sum of LAC Part 28 and 29 must equal Part 28";
        EI_AND_NO_INC, //  "Employee Contributions (line 370) are being calculated, however Line 101 Employment Income is zero",
        ERROR_27,      //  "CPP Contributions not refundable - MB box 129 exceeds MB box 134"
        ERROR_28,      //  "CPP Contributions total must equal line 370";
        ERROR_29,      //  "T2 Federal XML Report: RC11 - T1 Intake That Belongs to Filer";
        ERROR_30,      //  "T2 Federal XML Report: RC12 - Transmitter not the same as Filer";
        ERROR_31,      //  "T2 Federal XML Report: RC13 - SBN Check; invalid identification";
        ERROR_31_1,    //  "Cannot have both business number and income tax registration number"
        ERROR_32,      //  "T2 Federal XML Report: RC14 - SBN Check; BN not assigned";
        ERROR_33,      //  "T2 Federal XML Report: RC15 - Your software is not certified for this form/schedule";
        ERROR_34,      //  "T2 Federal XML Report: RC19 Additional business codification is required";
        ERROR_35,      //  "T2 Federal XML Report: RC28 ";
        ERROR_37,      //  'Only one residence is deductible";
        ERROR_43,      //  "Smarter Workplace Senior Managers public sector gif cannot be greater than XXX"
        ERROR_44,      //  "Number of days must be multiple of 6";
        ERROR_46,      //  "Insuficient days in fiscal year to meet full year rate"
        ERROR_47,      //  "Insuficient days in fiscal year to meet half year rate"
        ERROR_48,      //  "Sum of MB Box 17, 21, 27, 30, 38, 44, 48 plus 52 exceed Schedule 1 line 446"
        ERROR_49,      //  "You must exclude gains from 1994  - capital gains deduction is (X)"
        ERROR_50,      //  "Cannot have sale of farm adn enter CCA class 14.1"
        ERROR_50_1,    //  "N1 Additional Business Codes limit reached - XX Codes per form"
        ERROR_54,      //  "N1 adjustment 9 must be explained in schedule T1A"
        ERROR_55,      //  "N1 adjustment 16 must be explained in schedule T1A"
        ERROR_56,      //  "N1 adjustment 17 must be explained in schedule T1A"
        ERROR_57,      //  "N1 adjustment 31 must be explained in schedule T1A"
        ERROR_58,      //  "net income for tax purpouses must be adjusted by N4"
        ERROR_59,      //  "net income for tax purpouses must be adjusted by N4"
        ERROR_60,      //  "Schedule Q1 amount { 0 } exceeds Property TCP claimed { 1 } .  Please reduce Schedule Q1 amount"
        ERROR_61,      //  "You may not claim more than the TCP on the lesser of the Income and TCP portion",
        ERROR_62,      //  "Schedule 8 cost or UCC in non-personal use property cannot exceed disposition amount",
        ERROR_63,      //  "TP-979 error",
        ERROR_64,      //  "Please verify pay period entered",

        /// <summary>
        /// Later members are grouped by topic, not by severity.
        /// </summary>
        PARTNER_NAME_ERROR,
        //Farming
        T1163QUESTION1,
        T1163QuestionAafc,
        T1163QUESTION2,
        N_YEARS_FARM_MISSING,

        SFDInvalidPostalCode,
        AccountMethodMissing,

        Line1GTLine2,
        T4AP_B21GT12,
        T4AP_B21NO16,
        L372_NoPension,
        L372NoSelfEmplNoEmpl,
        L374NoSelfEmplNoEmpl,
        L374WithElecNoRevoc,
        L372And374,
        L372L374GT12,
        CPT30ElecRevoke,
        CPT30ElecRevokeL5030,
        CPT30InvalidRevocation,
        L372NoElection,
        T4EB14_INVALID,

        /// <summary>
        /// Warnings added outside the earlier warning group.
        /// </summary>
        WARNING_22,
        WARNING_23,

        YoungChildrenAmount,
        haveDirectDeposit,
        WARNING_SPOUSE_NET_CHANGED,
        /// <summary>
        /// Separate from FILE_NOT_FOUND; the two carry different numbers.
        /// </summary>
        FILE_NOT_FOUND1,
        FILE_FORMAT_ERROR,
        DESIGN_FILE_ERROR,
        SFDInvalidPCForProv,
        UCCBError,
        PARTNER_NOT_FOUND,
        PARTNER_SIN_NOT_FOUND,
        PARTNER_PIN_NOT_VALID,
        PARTNER_SIN_DUPLICATE,
        PARTNER_NO_PERC,
        PARTNER_PER_GT_100,
        PERC_NO_PARTNER,

        T1163_AMNT_NO_COMD,
        QC_PPIP_375_380,
        T1170_F6822_F6823,
        T1170_F6824_F6825,
        /// <summary>
        /// The ENT variants sit next to their base identifiers.
        /// </summary>
        ReturnsCounter,
        ReturnsCounterENT,
        MaxReturnsCounter,
        MaxReturnsCounterENT,
        S10_LINE377,
        S10_LINE380_101,
        S10_LINE380_375,
        S10_LINE379,
        S10_LINE379_2,
        ERROR_NU_5823_5900,
        T4164_LINE141,
        T1284_ERR1,
        T1284_ERR2,
        T2222_SPAN_LESS6Months,
        T2222_AandBOverlap,
        UCCB_NOT_PROVIDED,
        SPOUSE_UCCB_NOT_PROVIDED,
        UCCB_NOT_ON_LOWER_INC,
        F145_NOT_ON_Higher_INC,
        MB6131_NOSELFEMP,
        YukonFirstNationError,
        YukonFirstNationQuestion,
        TUITION_CARRYFORWARD,
        AGE_ERROR,
        AGE_WARNING,

        ForeignTaxNoInc,
        ForeignIncNoTax,
        ForeignTslipTaxNoCountry,
        ForeignTslipTaxNoCountry2,

        T5013_PARTNER_ID_TSID,

        RENTAL_NAICS,
        F366_F352,
        ERROR_5904_5825,
        L385_388,
        L385_GT_388,

        L5363_385,
        L5378_385,
        LQ382,
        L6803_6802,
        FED_L365,
        LNK_L365,
        LNK_L370,
        Linked_L6803,
        LINES_MISSMATCH,

        F5529_F5522,
        T4L81Missing,
        T4box81SfdError,
        T4C11L14Extra,
        SelfProvMissing,

        MB479DisabledCredit,
        MB48FitnessCredit,
        SavingT1032,
        T1032L6804,
        T1032L6804LNK,
        SavingS6,
        Line127_253,

        T3Box24,
        DeceasedNoGst,
        DeceasedNo453,
        DeceasedNoDD,
        BankrupNoDD,
        DeceasedNoCredits,
        BankruptNoCredits,
        T1032SpouceSinMissing,
        T1032L6802L6804,
        T1032NoPensionToSplit,
        T1032L6806L130,
        SeAccountMethodCash,
        T1163PartProf,

        OSHPTGError,
        ONBENError,
        ONBENLinkedError,
        ONBENError2,
        ONBENError3,
        ONBENError4,
        ONBENError5,
        ONBENF6109,
        T1005L6084,
        T1005L6087,
        MBBookCreditsNoSelfEmpl,

        SKEduTypeError,
        SKEduRebateError,
        SKEduRebateIncomple,
        SKEduRebateProgConflict,
        BankRupt_HBP,
        BankRupt_LPP,
        BankRupt_L488,
        AltDiscount,
        AltBankrupt,
        AltDead,
        DiscountNumbEmpty,
        DiscountSignDt,

        T1MNotCompleted,
        ImportError,
        F5354_F122_F126,
        PartNumberError,
        TaxShelterNumberError,
        PartPercError,
        PartNameError,
        ClosInvNoOpenInv,
        AddressMissing,
        T1014_1NeedSelEmpl,
        L6055_L6063,
        InvaliPerValue,
        OptimizerNotNeeded,
        L5507NoSelfEmployment,
        TaxDeductedAndNoIncome,
        FolderNotValid,
        ForeignPensionDeduc,
        UseT2125Professional,
        UseT2125Business,
        EligDependSaving,
        ConfirmCopy,
        ConfirmClear,
        DBNotOpen,

        ONCreditDaysError,
        DisabilityClaimWarning125,
        DisabilityClaimWarning316,
        DisabilityLine152_316,
        DisabilityClaimWarning357,
        Line351IsNilPrompt,
        Line5912IsNilPrompt,

        Line372CPT30,
        IncomeNoCPT30,
        EarlySelfEmplCPT30,
        SelfEmplNoCPT30,

        DisabilityClaimWarning318,
        RC269_L5118_L5119,
        RC269_L5122_Zero,
        RC269_L5122_L5123_NotZero,
        RC267_L5124_5122,
        RC267_L5123_5124,
        RC268_L5123_5125,

        ERROR_NU_6399,
        ForeignPropYes,

        Line453Student,
        ON479PropError,
        Line369Error,

        Line318Error,


        F5548_5549_Prov,
        CCA_CLASS_DUP,
        MINIMUM_TAX,

        T3Box42,
        RRSP_LIMIT_MISSING,

        L488_CHECKED,
        QC_FARM_MAIN_PRUDUCT,
        QC_FARM_MAIN_PROV,
        QC_FARM_NAME_PROV,

        QC_T5_RL3_MISSMATCH,

        TP350_1_COPY_ERROR,

        FitnessClaimed,
        ArtsClaimed,
        FitnessArtMaxClaimed,

        RC310_T1212,
        RC310_L6518,

        FS13_Line101,
        FS13_Line5363,
        FS13_Line5355,

        Line210Prompt,

        NL6173_SANITY,
        NL6173_SANITY120,
        NL6168_SANITY180,
        NL5572_SANITY,
        NL5589_SANITY,
        NL6173_5572_SANITY,
        NL6168_5589_SANITY,
        NL5572_5589_SANITY,
        MBL6145_SANITY,
        MBL6148_SANITY,
        MBL6136,
        MBL6132,
        MBL6145_6086_SANITY,
        ANNEXEC_ERROR1,
        ANNEXEC_ERROR2,
        ONFitness,
        ONDependants,

        SIN_ZERO,
        T4PROV,
        T4RL1PROV,
        T4PROVOK,
        T4CPPExempt,
        T4EIExempt,

        //Netfile Prompts
        ADDR_MISS,
        ADDR_CITY,
        ADDR_STRNUM,
        ADDR_CP,
        NOT_QC_RES,
        PHONE_REQ,
        DOB_SP_REQ,
        NAME_SP_REQ,
        INC_SP_NIL,
        SP_SIN_SUP_SIN,
        QC_SEX,
        RL3_ERR1,
        L94_L31,
        Line1071,
        Line1481,
        L1541,
        Line2071,
        L2501,
        L2761,
        L2871,
        L2971,
        QCLine436,
        QLine449,
        L4611,
        L4621,
        QCAlimony,
        QCT778List,
        QCDepsCNT,
        QCLM_3_M,
        QCLM_L515,

        ANN_D_ANS,
        ANN_D_L40,
        ANN_D_L46_48,
        ANN_D_L40_L44_50_61,
        ANN_D_L40_L44_50,
        ANN_D_L51_L48_50,
        ANN_D_L51_L48_50_2,
        ANN_D_L52_L51_1,
        ANN_D_L52_L46,
        ANN_D_NOT,
        ANN_D_L62_L61_L60,

        T5007_RL5,

        QC_AN_C_L96_1,
        QC_AN_C_L96_2,
        QC_AN_B_L33_1,
        QC_AN_P_L86_89,
        QC_SpouseDD,
        QC_RRSP_WRN,

        RL10_WRN,
        RL10_L413,
        ANN_D_WRN,
        ANN_D_WRN2,

        LINE185_1,
        LINE185_2,
        LINE185_3,
        LINE185_4,

        LINE103_101,
        LINE103_102_101,

        NewComerPartialInc,

        PROF_ADDR1,
        PROF_ADDR2,
        PROF_ADDR3,
        PROF_ADDR4,
        PROF_FISCAL,
        PROF_PROD,
        PROF_HM1,
        PROF_HM2,

        Line453LNK,

        ANN_Q_RL2,

        MART_ST_CHG_ERR,

        ANND_46_52,
        DEP_DOB_NOT,
        C0296T,

        TP_D_Line454,

        F5013L24,

        AGENCY_INC_NO_CODE,
        TRANSIT_NOT_NEEDED,

        T626_L6772,
        T626_L6770_L6772_L6774,
        T626_L6773,

        TP_D_L241_WARNING,

        Line319NotNeeded,
        Line324NotNeeded,
        NBLowIncomeCredit,

        ValidateInstr1,
        ValidateInstr2,
        EnterPass,
        FileDoesNotExit,

        NWTFirstNationResidencyCode,
        NWTFirstNationResidencyCode2,
        T626_L6769,

        FS9L343,
        RC383L5363,
        BC_NT_Tlicho_Empty,
        BC_Tlicho2_Error1,
        BC_Tlicho2_Error2,

        TP59_TP64_3,
        VD358Error,

        SpouseLine236,

        S7Transfers,
        LinkSpouceNetIncome,

        NETFILE_EXCLUSION,
        /// <summary>
        /// Identifiers for Netfile status and result messages.
        /// </summary>
        NETFILE_SUCEESS,
        NETFILE_FILEPATH,
        NETFILE_TRANSMIT,
        MESSAGE_PANE,
        LINKED_ERROR1,
        LINKED_ERROR2,
        LINKED_ERROR3,

        LINKED_INFO,

        T1032_ERROR,

        F5349_F5350,

        InvalidPCForProv,

        T778_S11,
        NAICS_SelectError,
        FormCopyPartError,
        FormCopyLinkError,

        ScheduleTL66,
        ScheduleTL68,
        T2017Error1,
        T2017Error2,
        T2017Error3,
        T2017Error4,
        T2017Error5,
        T2017Error6,
        T2017Error7,
        T2017Error8,
        L6098Error1,
        L6098Error2,

        FS1APromt,
        ScheduleS_err1,

        F5363F114,

        DividEntryError,
        T1032_NotSet,
        AnnexeQ_NotSet,

        Not_linked,
        NL_DIVIDENT,

        TP_B_LINE60,

        FS1A_SP_ClaimIt,
        FS1A_T1032Claim,
        FS1A_NoClaimCheck,
        FS1A_NotMarried,
        FS1A_IsBankrupt,
        FS1A_TPIncar,
        FS1A_NoDep,
        FS1A_MinimumTax,
        FS1AF496,

        Box17SetNonQC,
        TP_K_Line14Required,
        RL16DataMismatch,
        DOD_LINKED_ERR,
        QC_AQ_DUPLICATE,
        L232ForTaxExcessError,
        L232ForTaxExcessWarning,

        SwappingSINs, // This is a prompt about swapping SIN

        /// <summary>
        /// Messages of the front end (return wizard, file and NETFILE dialogs).
        /// </summary>
        MSG_1100290,
        MSG_1100291,
        MSG_1100292,
        MSG_1100295,
        MSG_1100296,
        MSG_1100297,
        MSG_1100298,
        MSG_1100299,
        MSG_1100300,
        MSG_1100301,
        MSG_1100302,
        MSG_1100303,
        MSG_1101421,
        MSG_35729,
        MSG_520,
        MSG_ATTEMPTS,
        MSG_CHECK_ATTEMPTS,
        MSG_CONFIRM_CLEAR,
        MSG_CONFIRM_LINKING,
        MSG_ERRORS,
        MSG_INVALID_SPOUSE_INCOME,
        MSG_NONETFILE,
        MSG_NO_DEPENDANT_OAS,
        MSG_WARNINGS,
        MSG_WIZARD,
        SPOUSE_ABT_MSG,
        TOO_MANY_CC_DEPENDANTS,
        S2_SPOUSE_AMOUNTS,

        /// <summary>
        /// Sentinel that must stay last; its value is the number of real identifiers, so never
        /// raise it as a message.
        /// </summary>
        LAST_DO_NOT_USE
    };
}
