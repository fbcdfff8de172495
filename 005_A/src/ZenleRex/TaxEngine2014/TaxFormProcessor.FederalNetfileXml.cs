/*
 * Builds one personal return as XML from the current return's data and writes it to a file. The
 * federal and provincial support tables are prepared first. The return body is then filled from
 * userInfo, EfileInfo, Netfile and the other engine rows. The body is placed under a netfile root
 * or an efile root, depending on the product version. Return lines are collected in an ArrayList
 * in a fixed order, and the selected financial data records come from this processor, the T2200
 * processors and the TL2 row. The object tree is then serialized, parsed, validated and written.
 * The progress object advances at fixed points during the build.
 */
using System;
using System.Collections;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using ZenleRex.TaxEngine2014.CRAXML;
using System.IO;
using Microsoft.Win32;
using System.Text;

namespace ZenleRex.TaxEngine2014
{
    public abstract partial class TaxFormProcessor
    {
        /// <summary>
        /// Fills one T1ReturnType (eType) in stages, then serializes whichever root wraps it to
        /// fileName, creating or truncating the file. The fields on eType are set the same way in
        /// both versions; only the wrapper and the efile-only blocks differ. Exceptions thrown
        /// before the final try block propagate unchanged. Exceptions inside that block are
        /// rethrown as a plain Exception that carries only the original message, prefixed with
        /// "Failed to create NetFile:".
        /// </summary>
        public void GenXMLNetFile(string fileName, NetfileProgress progress)
        {
            // einfo stays null for the NETFILE version and is read from the first EfileInfo row
            // otherwise. Later uses either test it for null or sit in non-NETFILE branches.
            TaxDataRep.EfileInfoRow einfo = null;
            if(TaxApplication.ProductVersion!= ProductVersionType.NETFILE) {

                einfo = engMgr.DataCache.EfileInfo.Rows[0] as TaxDataRep.EfileInfoRow;
            }


            // The support-field set is cleared before both tables mark their fields, so marks from
            // an earlier run are not kept. The GenIfSupportField(5522) checks further down read
            // the set built here.
            ResetSupportFieldSet();

            DataTable fedTable = GetFedNetFileTable();
            DataTable provTable = GetProvNetFileTable();
            SetSupportFieldForTable(fedTable);
            SetSupportFieldForTable(provTable);


            string sinStr;
            int temp;
            // The SIN is stored as an int, so leading zeros are lost. An 8-digit value starting
            // with 1 or 8 gets one zero put back in front, for example 12345678 becomes
            // "012345678". Values of any other length pass through unchanged.
            temp = userInfo.SIN;
            sinStr = temp.ToString().TrimEnd();

            if (sinStr.Length == 8)
            {
                if (sinStr.StartsWith("1") || sinStr.StartsWith("8"))
                {
                    sinStr = "0" + sinStr;
                }
            }

            // The fixed control number applies only to the NETFILE version; every other version
            // uses the configured efiler number.
            string dcn = "800900200";
            if (TaxApplication.ProductVersion != ProductVersionType.NETFILE) {
                dcn = TaxApplication.eFilerNumber;
            }

            // The assignments below override each other in order: the default value, then the
            // local pro file value, then the efile value. An EFILE or EFILE_PLUS product therefore
            // always gets the efile ID, even when IsLocalProFile is true.
            string softId = "508WDSKUTILITYT";
            if (IsLocalProFile)
            {
                softId = "508WDSKLPFT";
            }

            if (TaxApplication.ProductVersion == ProductVersionType.EFILE || TaxApplication.ProductVersion == ProductVersionType.EFILE_PLUS)
            {
                softId = "508WDSKUTILITYEFILET";
            }

            // eType is the single return body shared by both wrappers. Everything set on it later
            // ends up under whichever root is serialized at the end.
            T1ReturnType eType = new T1ReturnType();
            NetfileType nType = null;
            EfileType cType = null;

            if (TaxApplication.IsProductVersionNetfile)
            {
                nType = new NetfileType();
                T1NetfileType netfileType = new T1NetfileType();
                nType.T1Netfile = netfileType;
                netfileType.T1Return = eType;
            }
            else
            {
                // cType is still null at this point, so a fresh EfileType is always created here
                // and linked to eType.
                if (cType == null)
                {
                    cType = new EfileType();
                    cType.T1Return = eType;
                }
                EfileDataType eDataType = new EfileDataType();
                cType.EfileData = eDataType;
                eDataType.DocumentControlNumber = new DocumentControlNumberType();
                eDataType.DocumentControlNumber.TaxPreparerEfilerNumber = dcn;
                // A stored DCN is used only when it is exactly 8 characters; otherwise the
                // application's DCN_Number2 is used.
                if(!einfo.IsDCNNull() && einfo.DCN.Length == 8)
                {
                    eDataType.DocumentControlNumber.TaxPreparerReturnControlNumber = einfo.DCN;
                }else{
                    eDataType.DocumentControlNumber.TaxPreparerReturnControlNumber = TaxApplication.DCN_Number2;
                }

                // Any nonzero T183E1 sets the authorization indicator to "1". The expiry date is
                // added only when T183E1 is exactly 1 and EFILE/2PEAREA holds exactly 8
                // characters. When T183E1 is null or 0, both Specified flags are cleared so the
                // serializer leaves the indicator and the date out.
                if (!einfo.IsT183E1Null() && einfo.T183E1 != 0)
                {
                    eDataType.TaxPreparerAuthorizationIndicator = "1";
                    eDataType.TaxPreparerAuthorizationIndicatorSpecified = true;
                    if (einfo.T183E1 == 1)
                    {
                        string eArea = GetString("EFILE", "2PEAREA");
                        if (eArea.Length == 8)
                        {
                            eDataType.TaxPreparerAuthorizationExpiryDate = ToXmlDate(eArea);
                            eDataType.TaxPreparerAuthorizationExpiryDateSpecified = true;
                        }
                    }
                }
                else
                {
                    eDataType.TaxPreparerAuthorizationIndicatorSpecified = false;
                    eDataType.TaxPreparerAuthorizationExpiryDateSpecified = false;
                }
                // pca defaults to "2", and only a single-character PCM other than "N" replaces it.
                // For example, PCM "N" or an empty PCM gives "2", which maps to Item2. PCM "5"
                // matches no case, so the contact code is never assigned.
                string pca = "2";
                if (!einfo.IsPCMNull() && einfo.PCM.Length == 1)
                {
                    if (!einfo.PCM.Equals("N"))
                    {
                        pca = einfo.PCM;
                    }

                }
                switch (pca)
                {
                    case "1":
                        eDataType.TaxPreparerPreAssessmentReviewContactCode = TaxPreparerPreAssessmentReviewContactCode.Item1;
                        break;
                    case "2":
                        eDataType.TaxPreparerPreAssessmentReviewContactCode = TaxPreparerPreAssessmentReviewContactCode.Item2;
                        break;
                    case "3":
                        eDataType.TaxPreparerPreAssessmentReviewContactCode = TaxPreparerPreAssessmentReviewContactCode.Item3;
                        break;
                    default:
                        break;
                }

                // POM follows the same rule as PCM: the default is "2", "N" keeps the default, and
                // a value outside 1–3 leaves the post-assessment code unassigned.
                string poa = "2";
                if (!einfo.IsPOMNull() && einfo.POM.Length == 1)
                {
                    if (!einfo.POM.Equals("N"))
                    {
                        poa = einfo.POM;
                    }
                }
                switch (poa)
                {
                    case "1":
                        eDataType.TaxPreparerPostAssessmentReviewContactCode = TaxPreparerPostAssessmentReviewContactCode.Item1;
                        break;
                    case "2":
                        eDataType.TaxPreparerPostAssessmentReviewContactCode = TaxPreparerPostAssessmentReviewContactCode.Item2;
                        break;
                    case "3":
                        eDataType.TaxPreparerPostAssessmentReviewContactCode = TaxPreparerPostAssessmentReviewContactCode.Item3;
                        break;
                    default:
                        break;
                }
                // The discounter number is written only when MED19V/MPT is nonzero and the
                // configured number has exactly 8 characters.
                if(Nzero(GetValue(TAG_MED19V, MPT)) && TaxApplication.EfileSettings.DiscounterNumber.Length == 8) {
                    eDataType.DiscounterRegistrationNumber = TaxApplication.EfileSettings.DiscounterNumber;
                }
                eDataType.PasswordID = TaxApplication.eFilerPassword;

            }

            eType.SoftwareID = softId;
            // The software revision date comes from MSR through the same ToXmlDate conversion used
            // for the other dates in the return.
            eType.SoftwareRevisionDate = ToXmlDate(MSR);
            TaxpayerDataType txrDataType = new TaxpayerDataType();
            eType.TaxpayerData = txrDataType;

            txrDataType.TaxpayerBasicData = new IndividualBasicDataType();
            txrDataType.TaxpayerBasicData.TaxpayerBirthDate = ToXmlDate(userInfo.DateOfBirth);
            txrDataType.TaxpayerBasicData.TaxpayerMaritalStatusCode = NetMarialStatus;
            txrDataType.TaxpayerBasicData.TaxpayerSocialInsuranceNumber = sinStr;

            // The self-employed spouse indicator is 1 only when MarNotofiy is true and
            // SpouseSelfEmployed is exactly "1"; every other case writes 0.
            if(MarNotofiy && !userInfo.IsSpouseSelfEmployedNull() && userInfo.SpouseSelfEmployed.Equals("1"))
                txrDataType.TaxpayerBasicData.SelfEmployedSpouseDeadlineIndicator = 1;
            else
                txrDataType.TaxpayerBasicData.SelfEmployedSpouseDeadlineIndicator = 0;
            txrDataType.TaxpayerBasicData.TaxYear = TaxEngineManager.TAX_YEARST;

            txrDataType.TaxpayerContactData = new IndividualContactDataType();
            // Only the language value "FRA" selects Item0; any other language value selects Item1.
            txrDataType.TaxpayerContactData.CorrespondenceLanguageCode = userInfo.Language.Equals("FRA") ? CorrespondenceLanguageCode.Item0 : CorrespondenceLanguageCode.Item1;

            // NETFILE always sends Item00. Other versions map AAA "0"–"4" to Item00–Item04. A null
            // einfo, a null AAA or any other AAA value leaves the code unassigned.
            if (TaxApplication.ProductVersion == ProductVersionType.NETFILE)
            {
                txrDataType.TaxpayerContactData.AlternateAddressAuthorizationCode = AlternateAddressAuthorizationCode.Item00;
            }
            else
            {
                if (einfo != null && !einfo.IsAAANull())
                {
                    switch (einfo.AAA)
                    {
                        case "0":
                            txrDataType.TaxpayerContactData.AlternateAddressAuthorizationCode = AlternateAddressAuthorizationCode.Item00;
                            break;
                        case "1":
                            txrDataType.TaxpayerContactData.AlternateAddressAuthorizationCode = AlternateAddressAuthorizationCode.Item01;
                            break;
                        case "2":
                            txrDataType.TaxpayerContactData.AlternateAddressAuthorizationCode = AlternateAddressAuthorizationCode.Item02;
                            break;
                        case "3":
                            txrDataType.TaxpayerContactData.AlternateAddressAuthorizationCode = AlternateAddressAuthorizationCode.Item03;
                            break;
                        case "4":
                            txrDataType.TaxpayerContactData.AlternateAddressAuthorizationCode = AlternateAddressAuthorizationCode.Item04;
                            break;
                    }
                }
                // N020/L20 starting with "1", or exactly "3", gives Item2; anything else,
                // including an empty value, gives Item1. The Specified flag is always set on this
                // path.
                string n20 = GetString("N020","L20");
                if(n20.StartsWith("1") || n20.Equals("3")) {
                    txrDataType.TaxpayerContactData.NameChangeIndicator = NameChangeIndicator.Item2;
                }else{
                    txrDataType.TaxpayerContactData.NameChangeIndicator = NameChangeIndicator.Item1;
                }
                txrDataType.TaxpayerContactData.NameChangeIndicatorSpecified = true;
            }
            txrDataType.TaxpayerContactData.TaxpayerMailingAddress = new MailingAddressType();
            ///parentheses, periods and apostrophes are removed from the care-of line.
            string careOf = string.Empty;
            // The care-of text is first limited to 26 characters by MakeValidAddress and then
            // stripped of four characters. It is passed through MakeValidAddress again, with
            // default arguments, before it is stored. A null or empty care-of leaves careOf empty,
            // so no care-of element is created.
            if(!userInfo.IsCareOfNull())
            {
                if (userInfo.CareOf.Length > 0)
                {
                    careOf = MakeValidAddress(userInfo.CareOf, 26);
                    careOf = careOf.Replace("(", string.Empty);//remove(
                    careOf = careOf.Replace(")", string.Empty);//remove)
                    careOf = careOf.Replace("'", string.Empty);//remove'
                    careOf = careOf.Replace(".", string.Empty);//remove.
                }
            }
            txrDataType.TaxpayerContactData.TaxpayerMailingAddress = new MailingAddressType();
            if(careOf.Length > 0)
            {
                txrDataType.TaxpayerContactData.TaxpayerMailingAddress.AddressCareOfLineText = new AddressCareOfLineText();
                txrDataType.TaxpayerContactData.TaxpayerMailingAddress.AddressCareOfLineText.Value = MakeValidAddress(careOf);
            }
            txrDataType.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress = new CanadianMailingAddressType();

            txrDataType.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressMunicipalityName = new AddressMunicipalityName();
            // The city is passed through MakeValidAddress with a limit of 50. The postal code is
            // copied as it is stored, without that processing.
            txrDataType.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressMunicipalityName.Value = MakeValidAddress(userInfo.City, 50);
            txrDataType.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressPostalCode = userInfo.PostalCode;

            txrDataType.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressStreetText = new AddressStreetText();

            txrDataType.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressProvinceCode = XmlProvCode(userInfo.ProvTerr);

            // The street value comes from the processor's street member, not from userInfo.
            txrDataType.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressStreetText.Value = street;

            txrDataType.TaxpayerContactData.TaxpayerName = new CompleteIndividualNameType();

            txrDataType.TaxpayerContactData.TaxpayerName.FamilyName = new FamilyName1();
            txrDataType.TaxpayerContactData.TaxpayerName.GivenName = new GivenName1();
   

            // Both name objects are always created. The family and given names are filled only
            // outside the NETFILE version, so a NETFILE return carries empty name elements.
            if (TaxApplication.ProductVersion != ProductVersionType.NETFILE)
            {
                txrDataType.TaxpayerContactData.TaxpayerName.FamilyName.Value = userInfo.LastName;
                txrDataType.TaxpayerContactData.TaxpayerName.GivenName.Value = userInfo.FirstName;
            }

            // AdrCh starting with "1" writes "1", and exactly "2" writes "0". Any other AdrCh
            // value, or a null one, leaves the indicator unset.
            if (!userInfo.IsAdrChNull())
            {
                if (userInfo.AdrCh.StartsWith("1"))
                { /// same address
                    txrDataType.TaxpayerContactData.TaxpayerMailingAddress.HomeAddressSameAsMailingAddressIndicator = "1";
                }else if(userInfo.AdrCh.Equals("2")){
                    /// different address
                    txrDataType.TaxpayerContactData.TaxpayerMailingAddress.HomeAddressSameAsMailingAddressIndicator = "0";
                }
            }
            txrDataType.TaxpayerResidenceData = new IndividualResidenceDataType();

            // "N" marks that no answer was found. The question is read only for the four symbols
            // listed below. Q26 starting with "1" gives "1", exactly "3" gives "0", and anything
            // else stays "N", so no residence-on-aboriginal-land data is written.
            string code = "N";


            if(ProvSymbol.Equals("YT") || ProvSymbol.Equals("NT")
                || ProvSymbol.Equals("NU") || ProvSymbol.Equals("VU"))
            {
                string tmp = GetString("N01L26", "Q26");
                if (tmp.StartsWith("1"))
                {
                    code = "1";
                }
                else if (tmp.Equals("3"))
                {
                    code = "0";
                }
            }

            if(!code.Equals("N"))
            {
                // The mapping is inverted on purpose of the code as written: code "1" writes Item0
                // and code "0" writes Item1.
                txrDataType.TaxpayerResidenceData.AboriginalLandResidenceIndicator = code.Equals("1") ? AboriginalLandResidenceIndicator.Item0 : AboriginalLandResidenceIndicator.Item1;
                txrDataType.TaxpayerResidenceData.AboriginalLandResidenceIndicatorSpecified = true;

                // YT and NT read Q27 with the same "1"/"3"/"N" rule and the same inverted mapping
                // as Q26. This second indicator is reached only when Q26 produced an answer.
                if (ProvSymbol.Equals("YT") || ProvSymbol.Equals("NT"))
                {
                    string tmp = GetString("N01L27", "Q27");
                    code = "N";
                    if(tmp.StartsWith("1"))
                    {
                        code = "1";
                    }
                    else if(tmp.Equals("3"))
                    {
                        code = "0";
                    }
                    if(!code.Equals("N"))
                    {
                        txrDataType.TaxpayerResidenceData.FirstNationIdentificationIndicator =
                            code.Equals("1") ? FirstNationIdentificationIndicator.Item0 : FirstNationIdentificationIndicator.Item1;
                        txrDataType.TaxpayerResidenceData.FirstNationIdentificationIndicatorSpecified = true;
                    }

                }
                else if (ProvSymbol.Equals("NU"))
                {
                    // For NU, Q27 values "1"–"5" map directly to Item1–Item5. The Specified flag
                    // is raised only when Q27 parses to an integer from 1 to 5, so for example "3"
                    // gives Item3 with the flag set, while "6" gives neither.
                    string tmp = GetString("N01L27", "Q27");
                    switch (tmp)
                    {
                        case "1":
                            txrDataType.TaxpayerResidenceData.NWTFirstNationResidencyCode = NWTFirstNationResidencyCode.Item1;
                            break;
                        case "2":
                            txrDataType.TaxpayerResidenceData.NWTFirstNationResidencyCode = NWTFirstNationResidencyCode.Item2;
                            break;
                        case "3":
                            txrDataType.TaxpayerResidenceData.NWTFirstNationResidencyCode = NWTFirstNationResidencyCode.Item3;
                            break;
                        case "4":
                            txrDataType.TaxpayerResidenceData.NWTFirstNationResidencyCode = NWTFirstNationResidencyCode.Item4;
                            break;
                        case "5":
                            txrDataType.TaxpayerResidenceData.NWTFirstNationResidencyCode = NWTFirstNationResidencyCode.Item5;
                            break;
                    }
                    int nwt = 0;
                    if (int.TryParse(tmp, out nwt))
                    {
                        if (nwt >= 1 && nwt <= 5)
                        {
                            txrDataType.TaxpayerResidenceData.NWTFirstNationResidencyCodeSpecified = true;
                        }
                    }
                }
            }
            string tmpProvinceSymbol = ProvicialSymbol(GetString(userInfo, "151")).Trim(); 

            if (tmpProvinceSymbol.Length == 2)
            {
                txrDataType.TaxpayerResidenceData.TaxpayerCurrentResidenceProvinceCode = XmlProvCode(tmpProvinceSymbol);
                txrDataType.TaxpayerResidenceData.TaxpayerCurrentResidenceProvinceCodeSpecified = true;
            }

            // The year-end province has no length check; it is always converted and assigned,
            // whatever symbol comes back.
            tmpProvinceSymbol = ProvicialSymbol(GetString(userInfo, "97MOY")).Trim();  

            txrDataType.TaxpayerResidenceData.TaxpayerYearEndResidenceProvinceCode = XmlProvCode(tmpProvinceSymbol);

            // The number from 52L52 is preferred when it has exactly 10 characters; otherwise
            // 45HPH is used. Nothing is written unless the chosen value has exactly 10 characters.
            // It is then split 3 and 7, for example "6135550100" becomes "613" and "5550100".
            String tel = GetString(userInfo, "52L52");//addition phone line.
            if (tel.Length != 10)
            {
                tel = GetString(userInfo, "45HPH");
            }
            if (tel.Length == 10)
            {
                txrDataType.TaxpayerContactData.TaxpayerHomeTelephoneNumber = new NorthAmericanTelephoneNumberType();
                txrDataType.TaxpayerContactData.TaxpayerHomeTelephoneNumber.TelephoneAreaCode = tel.Substring(0, 3);
                txrDataType.TaxpayerContactData.TaxpayerHomeTelephoneNumber.TelephoneLocalNumber = tel.Substring(3);
            }


            //Email Address
            tel = GetString(userInfo, "97LOY");
            // The tel variable is reused for the e-mail value. The address is written only when it
            // is longer than 4 characters.
            if (tel.Length > 4)
            {
                txrDataType.TaxpayerContactData.TaxpayerEmailAddress = tel;
            }

            if (ProvSymbol.Equals("YT"))
            {
                string tmp = GetString(userInfo, "49FNS");
                if (tmp.Length > 0)
                {
                    // Specified is raised first and cleared again by the default case, so an
                    // unmapped value writes no settlement number.
                    txrDataType.TaxpayerResidenceData.YukonFirstNationsSettlementNumberSpecified = true;
                    switch (tmp)
                    {
                        case "D1093":
                            txrDataType.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = YukonFirstNationsSettlementNumber.Item11001;
                            break;
                        case "HT":
                            txrDataType.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = YukonFirstNationsSettlementNumber.Item11002;
                            break;
                        case "L52":
                            txrDataType.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = YukonFirstNationsSettlementNumber.Item11003;
                            break;
                        case "N106":
                            txrDataType.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = YukonFirstNationsSettlementNumber.Item11004;
                            break;
                        case "N109":
                            txrDataType.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = YukonFirstNationsSettlementNumber.Item11006;
                            break;
                        case "N98":
                            txrDataType.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = YukonFirstNationsSettlementNumber.Item11007;
                            break;
                        case "SCR":
                            txrDataType.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = YukonFirstNationsSettlementNumber.Item11009;
                            break;
                        case "VJ":
                            txrDataType.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = YukonFirstNationsSettlementNumber.Item11010;
                            break;
                        case "W806":
                            txrDataType.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = YukonFirstNationsSettlementNumber.Item11011;
                            break;
                        case "WCH":
                            txrDataType.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = YukonFirstNationsSettlementNumber.Item11012;
                            break;
                        case "WHT":
                            txrDataType.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = YukonFirstNationsSettlementNumber.Item11013;
                            break;
                        default:
                            txrDataType.TaxpayerResidenceData.YukonFirstNationsSettlementNumberSpecified = false;
                            break;
                    }
                }

            }

            // The move date is written only when MovDt is exactly 8 characters.
            if (!userInfo.IsMovDtNull() && userInfo.MovDt.Length == 8)
            {
                txrDataType.TaxpayerResidenceData.ProvinceOfResidenceEffectiveDate = ToXmlDate(userInfo.MovDt);
                txrDataType.TaxpayerResidenceData.ProvinceOfResidenceEffectiveDateSpecified = true;
            }

            // The immigrant entry date is built as the tax year string followed by the four stored
            // characters, and only when EntryDate has exactly 4 characters.
            if (!userInfo.IsEntryDateNull() && userInfo.EntryDate.Length == 4)
            {
                txrDataType.TaxpayerResidenceData.ImmigrantEntryDate = ToXmlDate(TaxEngineManager.TAX_YEARST + userInfo.EntryDate);
                txrDataType.TaxpayerResidenceData.ImmigrantEntryDateSpecified = true;
            }

            // haveSpouseTable can only become true here, through the support-field check, when
            // Netfile 42IQ starts with "1".
            bool haveSpouseTable = false;
            if (GetString(Netfile,"42IQ").StartsWith("1"))
            {
                haveSpouseTable = GenIfSupportField(5522);
            }

            // Because && binds tighter than ||, this reads as: status "1", or status "2", or
            // (status "3" and 36CSC starts with "1"), or haveSpouseTable. The last term alone is
            // enough to create spouse data, whatever the status.
            if (userInfo.MaritalStatus.Equals("1") || userInfo.MaritalStatus.Equals("2") || (userInfo.MaritalStatus.Equals("3") && GetString(Netfile,"36CSC").StartsWith("1") || haveSpouseTable)) ///have spouse
            {
                txrDataType.TaxpayerSpouseData = new IndividualSpouseDataType();
                string spouseSin;
                // The spouse SIN gets the same leading-zero repair as the taxpayer SIN. Any result
                // that is not 9 characters, such as "0" for an unset SIN, is replaced by
                // "999999999".
                spouseSin = Convert.ToString(userInfo.SpouseSIN);
                if (spouseSin.Length == 8)
                {
                    if (spouseSin.StartsWith("1") || spouseSin.StartsWith("8"))
                    {
                        spouseSin = "0" + spouseSin;
                    }
                }
                if (spouseSin.Length != 9)
                {
                    spouseSin = "999999999";
                }
                txrDataType.TaxpayerSpouseData.SpouseSocialInsuranceNumber = spouseSin;

                // A non-empty given name is cut to 4 characters or padded with spaces to 4, for
                // example "Jo" becomes "Jo  ". An empty name writes no SpouseGivenName element.
                string name = MakeValidName(GetString(userInfo,"53IBN"));
                if (name.Length > 0)
                {
                    if (name.Length  > 4)
                    {
                        name = name.Substring(0, 4);
                    }
                    else if (name.Length == 0)
                    {
                        name = "E";
                    }
                    else
                    {
                        name = name.PadRight(4, ' ');
                    }
                    txrDataType.TaxpayerSpouseData.SpouseGivenName = new SpouseGivenName();
                    txrDataType.TaxpayerSpouseData.SpouseGivenName.Value = name;

                }

                // Each spouse amount is truncated to a whole number, for example 1234.99 becomes
                // "1234", and an amount that truncates to 0 is omitted.
                if ((int)userInfo.SpouceNetIncome != 0)
                {
                    txrDataType.TaxpayerSpouseData.SpouseNetIncomeAmount = ((int)userInfo.SpouceNetIncome).ToString();
                }

                if((int)userInfo.SpouceUCCB != 0)
                {
                    txrDataType.TaxpayerSpouseData.SpouseUniversalChildCareBenefitAmount = ((int)userInfo.SpouceUCCB).ToString();
                }

                if((int)userInfo.SpouceUCCR != 0)
                {
                    txrDataType.TaxpayerSpouseData.SpouseUniversalChildCareRepaymentAmount = ((int)userInfo.SpouceUCCR).ToString();
                }
            }
            
            eType.RelatedProgramData = new RelatedProgramDataType();

            // Citizenship "1" maps to Item1 and "2" to Item2. Any other value leaves the indicator
            // at its default, because there is no Specified flag to clear.
            if (GetString(userInfo,"64CIT").Equals("1"))
            {
                eType.RelatedProgramData.CanadianCitizenshipIndicator = CRAXML.CanadianCitizenshipIndicator.Item1;
            }
            else if (GetString(userInfo,"64CIT").Equals("2"))
            {
                eType.RelatedProgramData.CanadianCitizenshipIndicator = CRAXML.CanadianCitizenshipIndicator.Item2;
            }

            // The Specified flag is raised first and cleared only by the final else. Note the
            // swap: answer "1" writes Item02 and answer "2" writes Item01.
            eType.RelatedProgramData.ElectionsCanadaAuthorizationIndicatorSpecified = true;
            if (GetString(userInfo,"67AED").Equals("1"))
            {
                eType.RelatedProgramData.ElectionsCanadaAuthorizationIndicator = ElectionsCanadaAuthorizationIndicator.Item02;
            }
            else if (GetString(userInfo,"67AED").Equals("2"))
            {
                eType.RelatedProgramData.ElectionsCanadaAuthorizationIndicator = ElectionsCanadaAuthorizationIndicator.Item01;
            }
            else
            {
                eType.RelatedProgramData.ElectionsCanadaAuthorizationIndicatorSpecified = false;
            }

            if (TaxApplication.ProductVersion != ProductVersionType.NETFILE)
            {
                // Bankruptcy is checked first, so a return marked both bankrupt and deceased gets
                // only bankruptcy data. For NS, the same truncated post-bankruptcy income is also
                // written as the adjusted amount.
                if (engMgr.IsBankrupt)
                {
                    eType.BankruptcyData = new BankruptcyDataType();
                    eType.BankruptcyData.BankruptcyIndicator = 1;
                    eType.BankruptcyData.PostBankruptcyNetIncomeAmount = Convert.ToString((int)userInfo.PostBankruptInc);
               
                    if (ProvSymbol.Equals("NS"))
                    {
                        eType.BankruptcyData.PostBankruptcyAdjustedNetIncomeAmount = Convert.ToString((int)userInfo.PostBankruptInc);
                    }
                }
                else if (engMgr.IsDead)
                {
                    eType.DeceasedData = new DeceasedDataType();
                    eType.DeceasedData.DeceasedIndicator = 1;
                    eType.DeceasedData.DeathDateSpecified = true;
                    // The death date falls back to "00000000" when it is null or not 8 characters.
                    // DeathDateSpecified is set in every deceased case, so a date element is
                    // always emitted.
                    string deathDate = "00000000";
                    if (!userInfo.IsDateOfDeathNull())
                    {
                        if (userInfo.DateOfDeath.Length == 8)
                        {
                            deathDate = userInfo.DateOfDeath;
                        }
                    }
                    eType.DeceasedData.DeathDate = ToXmlDate(deathDate);
                }
            }

            // arrList gathers the GenericReturnLineType values built by RTLine. Their order here
            // becomes the order of eType.ReturnLine at the end.
            ArrayList arrList = new ArrayList();

            // For NS, any '*' characters in N05/D16b are removed in the stored data while
            // notifications are off. The previous notification state is restored in finally, even
            // when SetData throws.
            if (ProvSymbol.Equals("NS"))
            {
                bool oldState = engMgr.DisableNotification;
                try
                {
                    engMgr.DisableNotification = true;
                    string strn5d16b = GetString("N05", "D16b");
                    if (strn5d16b.Length != 0)
                    {
                        if (strn5d16b.Contains("*"))
                        {
                            engMgr.SetData("N05", "D16b", strn5d16b.Replace("*", string.Empty));
                        }
                    }
                }
                finally
                {
                    engMgr.DisableNotification = oldState;
                }
            }
            
            if(userIncome.ForeignProperty.Equals("2"))
                arrList.Add(RTLine("413",1));        
            else
                arrList.Add(RTLine("413",2));


            if(TaxApplication.IsProductVersionNetfile)
            {
                arrList.Add(RTLine("5031",2));
            }
            else if (Nzero(GetValue(TAG_MED19V, MPT)))
            {
                arrList.Add(RTLine("5031",3));
            }
            else if(IsChecked(Netfile,"N8"))
            {
                arrList.Add(RTLine("5031",2));
            }
            else
            {
                arrList.Add(RTLine("5031",1));
            }


            if (GetString(Netfile,"20WCC").StartsWith("1"))
            {
                arrList.Add(RTLine("5043", 1));
            }

            string QABM1 = GetString(Netfile,"38QAB");
            if (QABM1.StartsWith("1"))
            {
                arrList.Add(RTLine("5051", 7));
            }

            string QWBM1 = GetString(Netfile,"39QWB");
            if (QWBM1.StartsWith("1"))
            {
                arrList.Add(RTLine("5060", 7));
            }

            if (HasNetfileL33)
            {
                arrList.Add(RTLine("5069", 7));
            }

            // Progress advances once after the basic lines, once after the federal credits, once
            // after the provincial credits and once for each T2200 record added.
            progress.NewStep();

          

            if(IsMaried)
            {
                QABM1 = GetString(userInfo,"31MCS");
                if(QABM1.StartsWith("1"))
                {
                    if (Zero((int)userInfo.SpouceNetIncome))
                    {
                        haveSpouseTable = true;

                        if (GetString(Netfile, "42IQ").StartsWith("1"))
                        {
                            haveSpouseTable = GenIfSupportField(5522);
                        }

                        if (userInfo.MaritalStatus.Equals("1") || userInfo.MaritalStatus.Equals("2"))
                            haveSpouseTable = true;

                        if (haveSpouseTable)
                        {
                            arrList.Add(RTLine("55", 7));
                        }
                    }
                }
                    
            }


            // Federal table credits are added before the provincial ones, which fixes their
            // relative order in ReturnLine.
            AddCredit(arrList, fedTable);
            if (Nzero(GetMultiValue(TAG_BD16, TAG_BD16_S_BD18)) && Zero(Netfile.L371))
            {
                arrList.Add(RTLine("5112", 1));
            }
            else if (ProvSymbol.Equals("PE") && Nzero(GetValue(TAG_S10101_M20b, TAG_S10101_M20b_S_BD19))
                && Zero(Netfile.L371) && !ZeroDol(userFederalTax.Line310))
            {
                arrList.Add(RTLine("5112", 1));
            }

            // Each nonzero T1170 amount whose matching F3828 value is zero adds two lines, each
            // with the value 1: 5261 and 5934 for L6822, and 5273 and 5935 for L6824.
            TaxDataRep.T1170Row t1170 = engMgr.DataCache.T1170.Rows[rowId] as TaxDataRep.T1170Row;
            if (Nzero(t1170.L6822) && Zero(GetValue("F3828S3P1", "AG246")))
            {
                arrList.Add(RTLine("5261", 1));
                arrList.Add(RTLine("5934", 1));
            }
            if (Nzero(t1170.L6824) && Zero(GetValue("F3828S3P2", "AG295")))
            {
                arrList.Add(RTLine("5273", 1));
                arrList.Add(RTLine("5935", 1));
            }

            progress.NewStep();

            AddCredit(arrList, provTable);

            progress.NewStep();

            // Each total adds the N10 and BC63 multi-values to the N158 value for its field. The
            // (int) cast drops the fractions, for example 12.7 becomes 12, and a line is added
            // only when NzeroDol accepts the sum.
            double sum = GetMultiValue("N10", TAG_BC60) + GetMultiValue(TAG_BC63, TAG_BC60) + GetValue(TAG_N158, TAG_BC60);
            double sum2 = GetMultiValue("N10", TAG_BC98) + GetMultiValue(TAG_BC63, TAG_BC98) + GetValue(TAG_N158, TAG_BC98);
            if (NzeroDol(sum))
            {
                arrList.Add(RTLine("5276", (int)sum));
            }
            if (NzeroDol(sum2))
            {
                arrList.Add(RTLine("5277", (int)sum2));
            }
            if (TaxApplication.ProductVersion != ProductVersionType.NETFILE)
            {
                if (Nzero(GetValue(TAG_MED19V, MPT)))
                {
                    arrList.Add(RTLine("5961", userTaxResult.Line484 * 100));
                    arrList.Add(RTLine("5979", GetValue(TAG_MED19V, MPT) * 100));
                    if (GetString(TAG_MED19V, TAG_MED19_PPso).Length == 4
                        || GetString(TAG_MED19V, TAG_MED19_PPm).Length == 2
                        || GetString(TAG_MED19V, TAG_MED19_PPsu).Length == 2)
                    {
                        arrList.Add(RTLine("5980", GetString(TAG_MED19V, TAG_MED19_PPso)
                            + GetString(TAG_MED19V, TAG_MED19_PPm)
                            + GetString(TAG_MED19V, TAG_MED19_PPsu)));
                    }
                }

                if (HasT2201Data())
                {
                    string tmp = GetString(userT2201, "Q67");
                    if (tmp.Length != 0)
                    {
                        arrList.Add(RTLine("5981", tmp));
                    }
                    tmp = GetString(userT2201, "Q20P");
                    if (tmp.Length != 0)
                    {
                        arrList.Add(RTLine("5982", tmp));
                    }
                    tmp = GetString(userT2201, "Q85");
                    if (tmp.Length != 0)
                    {
                        arrList.Add(RTLine("5983", tmp));
                    }
                }
            }

            // SFD records are written only for a non-bankrupt return with a nonzero count. The
            // count string always has a "0" prefix, for example 5 gives "05" and 10 gives "010".
            int totalSFD = SFDRecordCount;

            if (totalSFD != 0 && engMgr.IsBankrupt == false)
            {
                ///setup total number of SFD
                eType.SelectedFinancialDataRecordCount = "0" + Convert.ToString(totalSFD);

                // The array is sized from SFDRecordCount and filled through SFDindex.
                // GenXMLProfNetfile advances SFDindex by ref, then the T2200 processors for
                // indexes 0–2 follow, then the TL2 entry. Any slot left unfilled stays null in the
                // serialized array.
                eType.SelectedFinancialData = new SelectedFinancialDataType[totalSFD];

                int SFDindex = 0;
                GenXMLProfNetfile(eType.SelectedFinancialData, progress, false, ref SFDindex);


                TaxFormProcessor t = null;


                for (int i = 0; i < 3; i++)
                {
                    t = engMgr.GetProcessor(TaxFormTag.T2200, i);
                    if (t != null && t.HasSFDRecords)
                    {


                        eType.SelectedFinancialData[SFDindex] = new SelectedFinancialDataType();
                        t.GenerateXMLNetfileSFD(eType.SelectedFinancialData[SFDindex], i);
                        SFDindex++;
                        progress.NewStep();

                    }
                }


                TaxDataRep.TL2Row TL2 = engMgr.DataCache.TL2.Rows[rowId] as TaxDataRep.TL2Row;
                int Tl2Count = 0;
                if (Nzero(TL2.L8523))
                    Tl2Count++;
                if (Nzero(TL2.L9200))
                    Tl2Count++;
                if (Nzero(TL2.L8528))
                    Tl2Count++;

                if (Tl2Count != 0)
                {
                    MealLodgingExpenseDataType mealsum = new MealLodgingExpenseDataType();
                    mealsum.ReturnLine = new GenericReturnLineType[Tl2Count];

                    eType.SelectedFinancialData[SFDindex] = new SelectedFinancialDataType();
                    eType.SelectedFinancialData[SFDindex].Item = mealsum;
                    eType.SelectedFinancialData[SFDindex].ItemElementName = ItemChoiceType.MealLodgingExpenseData;


                    Tl2Count = 0;
                    if (Nzero(TL2.L8523))
                    {
                        // Math.Round to 2 places followed by the int cast keeps only the whole
                        // part, for example 45.678 becomes 45.68 and then 45.
                        mealsum.ReturnLine[Tl2Count] = RTLine("173", (int)Math.Round(TL2.L8523, 2));
                        Tl2Count++;
                    }
                    if (Nzero(TL2.L8528))
                    {
                        mealsum.ReturnLine[Tl2Count] = RTLine("175", (int)Math.Round(TL2.L8528, 2));
                        Tl2Count++;
                    }
                    if (Nzero(TL2.L9200))
                    {
                        mealsum.ReturnLine[Tl2Count] = RTLine("177", (int)Math.Round(TL2.L9200, 2));
                    }
                }
            }

            // The collected lines are copied in insertion order. Any element that is not a
            // GenericReturnLineType becomes null through the as cast.
            eType.ReturnLine = new GenericReturnLineType[arrList.Count];
            int eTypeIndex = 0;
            foreach (Object o in arrList)
            {
                GenericReturnLineType g = o as GenericReturnLineType;
                eType.ReturnLine[eTypeIndex++] = g;
            }


            try
            {
                object obj;
                // The root object matches the wrapper built earlier: nType for NETFILE, and
                // cType otherwise.
                if (!TaxApplication.IsProductVersionNetfile)
                {
                    obj = cType;
                }
                else
                {
                    obj = nType;
                }


                // The XML text is built once with the CRAEncoding encoding, then parsed and
                // validated. The output file is opened only after Validate returns, and the same
                // text is written with the same encoding. FileMode.Create replaces any existing
                // file at fileName.
                string docString = SerializeObjectCRA(obj, Encoding.GetEncoding(CRAEncoding));

                XmlDocument xmlDoc = XmlDoc(docString);
                Validate(xmlDoc);

                FileStream fe = new FileStream(fileName,FileMode.Create,FileAccess.Write,FileShare.ReadWrite);
                StreamWriter sw = new StreamWriter(fe, Encoding.GetEncoding(CRAEncoding));
                sw.Write(docString);
                sw.Flush();
                sw.Close();
            }
            catch (Exception e)
            {
                throw new Exception("Failed to create NetFile:" + e.Message);
            }


        }

    }
}
