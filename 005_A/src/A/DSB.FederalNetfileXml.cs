/*
 * Builds a T1 return as a tree of CRAXML objects from the current return's data, serializes it and
 * writes the XML text to the path K. TL wraps one shared T1ReturnType in either a netfile or an
 * efile envelope, chosen by NGR.AK; only the efile path fills the filing-control block. It then
 * fills the taxpayer identity, contact, residence, spouse, related-program, and bankruptcy or
 * deceased sections. Return lines are collected in a fixed order into an ArrayList, with the
 * tables from WV and GV merged in through UL, and selected financial data is added when CV is
 * nonzero. Serialization goes through AXK, MXK and JL before the file is opened, and Z.K() is
 * called between the main stages.
 */
using System;
using System.Data;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using CRAXML = ZenleRex.TaxEngine2014.CRAXML;
using TaxDataRep = ZenleRex.TaxEngine2014.TaxDataRep;

namespace A
{
    public abstract partial class DSB : RSB
    {
        //TL is the entry point for CRA XML generation
        public void TL(String K, FMR Z)
        {
            // When NGR.HK is not the default value, EfileInfo must already hold at least one row,
            // because Rows[0] is read without a count check.
            TaxDataRep.BVB efileInfo = null;
            // efileInfo stays null when NGR.HK is the default value. The steps below check it
            // for null before use.
            if (NGR.HK != default(OGR)) efileInfo = L.RQ.EfileInfo.Rows[0] as TaxDataRep.BVB;
            QJ();
            XmlDocument craDocument;
            // The two tables built here are each passed through CJ now, and are read later by UL
            // at two separate points. Rows from returnLineTable land after the header lines, and
            // rows from additionalLineTable land after the preparer and T1170 lines.
            DataTable returnLineTable = WV();
            DataTable additionalLineTable = GV();
            CJ(returnLineTable);
            CJ(additionalLineTable);
            String socialInsuranceNumber = QK.Z.ToString().TrimEnd();
            // An 8-character value that starts with 1 or 3 gets a leading zero, so "12345678"
            // becomes "012345678". Any other 8-character value, and every other length, passes
            // through unchanged.
            if (socialInsuranceNumber.Length == 8)
            {
                if (socialInsuranceNumber.StartsWith("1") || socialInsuranceNumber.StartsWith("3")) socialInsuranceNumber = "0" + socialInsuranceNumber;
            }
            // This literal is only a default for the document control number. Whenever NGR.HK is
            // not the default value it is replaced by NGR.FK.
            String efilerNumber = "2013";
            if (NGR.HK != default(OGR)) efilerNumber = NGR.FK;
            // The software ID stays empty unless Q is true or NGR.HK is OGR.Z or OGR.B. Both of
            // those conditions set the same suffix.
            String softwareId = "";
            if (Q) softwareId = "/AuthorizedVersion";
            if (NGR.HK == OGR.Z || NGR.HK == OGR.B) softwareId = "/AuthorizedVersion";
            // Only one envelope is built; the other stays null. Both would point at the same
            // t1Return, so the code after the branch does not need to know which mode is active.
            CRAXML.EfileType efile = null;
            CRAXML.NetfileType netfile = null;
            CRAXML.T1ReturnType t1Return = new CRAXML.T1ReturnType();
            // The netfile envelope has no EfileData block. The document control number, preparer
            // authorization, review contact codes, discounter number and password are therefore
            // written only in efile mode.
            if (NGR.AK)
            {
                netfile = new CRAXML.NetfileType();
                CRAXML.T1NetfileType t1Netfile = new CRAXML.T1NetfileType();
                netfile.T1Netfile = t1Netfile;
                t1Netfile.T1Return = t1Return;
            }
            else
            {
                if (efile == null)
                {
                    efile = new CRAXML.EfileType();
                    efile.T1Return = t1Return;
                }
                CRAXML.EfileDataType efileData = new CRAXML.EfileDataType();
                efile.EfileData = efileData;
                efileData.DocumentControlNumber = new CRAXML.DocumentControlNumberType();
                efileData.DocumentControlNumber.TaxPreparerEfilerNumber = efilerNumber;
                // The preparer's own return control number is used only when efileInfo exists,
                // EK() is false and B is exactly 8 characters. Every other case falls back to
                // NGR.UK.
                if (efileInfo != null && !efileInfo.EK())
                {
                    if (efileInfo.B.Length == 8) efileData.DocumentControlNumber.TaxPreparerReturnControlNumber = efileInfo.B;
                    else efileData.DocumentControlNumber.TaxPreparerReturnControlNumber = NGR.UK;
                }
                else efileData.DocumentControlNumber.TaxPreparerReturnControlNumber = NGR.UK;
                // XmlSerializer omits an optional value element when its matching Specified flag
                // is false. Clearing both flags here therefore drops the indicator and the expiry
                // date from the XML whenever efileInfo is missing, YZ() is true or S is 0.
                if (efileInfo != null && !efileInfo.YZ())
                {
                    if (efileInfo.S != 0)
                    {
                        efileData.TaxPreparerAuthorizationIndicator = "1";
                        efileData.TaxPreparerAuthorizationIndicatorSpecified = true;
                        // Only S equal to 1 also adds an expiry date. Any other nonzero S writes
                        // the indicator without a date.
                        if (efileInfo.S == 1)
                        {
                            String expiryDate = SJ("ReturnYear", "ReturnPreparersAuthorizationExpiryDate");
                            // An expiry value that is not exactly 8 characters is ignored, and its
                            // Specified flag stays false.
                            if (expiryDate.Length == 8)
                            {
                                efileData.TaxPreparerAuthorizationExpiryDate = YXK(expiryDate);
                                efileData.TaxPreparerAuthorizationExpiryDateSpecified = true;
                            }
                        }
                    }
                    else
                    {
                        efileData.TaxPreparerAuthorizationIndicatorSpecified = false;
                        efileData.TaxPreparerAuthorizationExpiryDateSpecified = false;
                    }
                }
                else
                {
                    efileData.TaxPreparerAuthorizationIndicatorSpecified = false;
                    efileData.TaxPreparerAuthorizationExpiryDateSpecified = false;
                }
                // The code defaults to "3" and takes ZK only when ZK is a single character other
                // than "0". For example, ZK "2" writes Item2, while ZK "0" or "" writes Item3. A
                // single character outside 1 to 3 matches no case and leaves the property
                // unassigned.
                String preAssessmentCode = "3";
                if (efileInfo != null && !efileInfo.JZ())
                {
                    if (efileInfo.ZK.Length == 1)
                    {
                        if (!efileInfo.ZK.Equals("0")) preAssessmentCode = efileInfo.ZK;
                    }
                }
                switch (preAssessmentCode)
                {
                    case "1":
                        efileData.TaxPreparerPreAssessmentReviewContactCode = CRAXML.TaxPreparerPreAssessmentReviewContactCode.Item1;
                        break;
                    case "2":
                        efileData.TaxPreparerPreAssessmentReviewContactCode = CRAXML.TaxPreparerPreAssessmentReviewContactCode.Item2;
                        break;
                    case "3":
                        efileData.TaxPreparerPreAssessmentReviewContactCode = CRAXML.TaxPreparerPreAssessmentReviewContactCode.Item3;
                        break;
                }
                // The same rule as the pre-assessment code, applied to BK: a default of "3",
                // overridden only by a single non-"0" character.
                String postAssessmentCode = "3";
                if (efileInfo != null && !efileInfo.VZ())
                {
                    if (efileInfo.BK.Length == 1)
                    {
                        if (!efileInfo.BK.Equals("0")) postAssessmentCode = efileInfo.BK;
                    }
                }
                switch (postAssessmentCode)
                {
                    case "1":
                        efileData.TaxPreparerPostAssessmentReviewContactCode = CRAXML.TaxPreparerPostAssessmentReviewContactCode.Item1;
                        break;
                    case "2":
                        efileData.TaxPreparerPostAssessmentReviewContactCode = CRAXML.TaxPreparerPostAssessmentReviewContactCode.Item2;
                        break;
                    case "3":
                        efileData.TaxPreparerPostAssessmentReviewContactCode = CRAXML.TaxPreparerPostAssessmentReviewContactCode.Item3;
                        break;
                }
                // The discounter registration number is added only when TJ accepts the L69
                // preparer value and NGR.R.L is exactly 8 characters.
                if (TJ(HJ("ReturnPreparerSection", "L69")))
                {
                    if (NGR.R.L.Length == 8) efileData.DiscounterRegistrationNumber = NGR.R.L;
                }
                efileData.PasswordID = NGR.EK;
            }
            // From this point both modes share the same code, because everything is written
            // through t1Return.
            t1Return.SoftwareID = softwareId;
            t1Return.SoftwareRevisionDate = YXK(R);
            CRAXML.TaxpayerDataType taxpayerData = new CRAXML.TaxpayerDataType();
            t1Return.TaxpayerData = taxpayerData;
            taxpayerData.TaxpayerBasicData = new CRAXML.IndividualBasicDataType();
            // The birth date goes through the same YXK conversion that is used for the revision
            // date, the authorization expiry and the residence dates below.
            taxpayerData.TaxpayerBasicData.TaxpayerBirthDate = YXK(QK.FK);
            taxpayerData.TaxpayerBasicData.TaxpayerMaritalStatusCode = XJ;
            taxpayerData.TaxpayerBasicData.TaxpayerSocialInsuranceNumber = socialInsuranceNumber;
            // The indicator is 1 only when EV is true, QK.GD() is false and QK.YZ is exactly "1".
            // Every other path writes 0.
            if (EV)
            {
                if (!QK.GD() && QK.YZ.Equals("1")) taxpayerData.TaxpayerBasicData.SelfEmployedSpouseDeadlineIndicator = 1;
                else taxpayerData.TaxpayerBasicData.SelfEmployedSpouseDeadlineIndicator = 0;
            }
            else taxpayerData.TaxpayerBasicData.SelfEmployedSpouseDeadlineIndicator = 0;
            taxpayerData.TaxpayerBasicData.TaxYear = RMR.B;
            taxpayerData.TaxpayerContactData = new CRAXML.IndividualContactDataType();
            // Only an exact "00" maps to Item00. Any other value, including an empty one, maps to
            // Item01.
            taxpayerData.TaxpayerContactData.CorrespondenceLanguageCode = (QK.HK.Equals("00") ? CRAXML.CorrespondenceLanguageCode.Item00 : CRAXML.CorrespondenceLanguageCode.Item01);
            // With the default NGR.HK, the alternate address code is forced to Item00 and no name
            // change indicator is written. Otherwise the codes "11" to "15" map to Item00 to
            // Item04, and any other KK leaves the code unassigned.
            if (NGR.HK == default(OGR))
            {
                taxpayerData.TaxpayerContactData.AlternateAddressAuthorizationCode = CRAXML.AlternateAddressAuthorizationCode.Item00;
            }
            else
            {
                if (efileInfo != null && !efileInfo.NZ())
                {
                    switch (efileInfo.KK)
                    {
                        case "11":
                            taxpayerData.TaxpayerContactData.AlternateAddressAuthorizationCode = CRAXML.AlternateAddressAuthorizationCode.Item00;
                            break;
                        case "12":
                            taxpayerData.TaxpayerContactData.AlternateAddressAuthorizationCode = CRAXML.AlternateAddressAuthorizationCode.Item01;
                            break;
                        case "13":
                            taxpayerData.TaxpayerContactData.AlternateAddressAuthorizationCode = CRAXML.AlternateAddressAuthorizationCode.Item02;
                            break;
                        case "14":
                            taxpayerData.TaxpayerContactData.AlternateAddressAuthorizationCode = CRAXML.AlternateAddressAuthorizationCode.Item03;
                            break;
                        case "15":
                            taxpayerData.TaxpayerContactData.AlternateAddressAuthorizationCode = CRAXML.AlternateAddressAuthorizationCode.Item04;
                            break;
                    }
                }
                // An answer starting with "1", or exactly "3", marks a name change (Item2).
                // Anything else, including empty, writes Item1, and the Specified flag is always
                // set in this branch.
                String nameChange = SJ("Return2013", "L57");
                if (nameChange.StartsWith("1") || nameChange.Equals("3"))
                {
                    taxpayerData.TaxpayerContactData.NameChangeIndicator = CRAXML.NameChangeIndicator.Item2;
                }
                else
                {
                    taxpayerData.TaxpayerContactData.NameChangeIndicator = CRAXML.NameChangeIndicator.Item1;
                }
                taxpayerData.TaxpayerContactData.NameChangeIndicatorSpecified = true;
            }
            taxpayerData.TaxpayerContactData.TaxpayerMailingAddress = new CRAXML.MailingAddressType();
            String careOf = "";
            // The care-of text is cut by NV to 26 characters first, and the four space-prefixed
            // words are removed afterwards. The result can therefore be shorter than 26
            // characters. An empty result means no care-of element is written.
            if (!QK.WQ())
            {
                if (QK.U.Length != 0)
                {
                    careOf = NV(QK.U, 26);
                    careOf = careOf.Replace(" INSIDE", "");
                    careOf = careOf.Replace(" City Centre", "");
                    careOf = careOf.Replace(" GENERAL", "");
                    careOf = careOf.Replace(" Universite", "");
                }
            }
            taxpayerData.TaxpayerContactData.TaxpayerMailingAddress = new CRAXML.MailingAddressType();
            if (careOf.Length != 0)
            {
                taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.AddressCareOfLineText = new CRAXML.AddressCareOfLineText();
                taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.AddressCareOfLineText.Value = NV(careOf);
            }
            taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress = new CRAXML.CanadianMailingAddressType();
            taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressMunicipalityName = new CRAXML.AddressMunicipalityName();
            taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressMunicipalityName.Value = NV(QK.ZK, 50);
            taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressPostalCode = QK.QK;
            taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressStreetText = new CRAXML.AddressStreetText();
            // The mailing province comes from QK.BK through RXK. The residence provinces further
            // down come from other fields.
            taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressProvinceCode = RXK(QK.BK);
            taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressStreetText.Value = KJ;
            taxpayerData.TaxpayerContactData.TaxpayerName = new CRAXML.CompleteIndividualNameType();
            taxpayerData.TaxpayerContactData.TaxpayerName.FamilyName = new CRAXML.FamilyName1();
            taxpayerData.TaxpayerContactData.TaxpayerName.GivenName = new CRAXML.GivenName1();
            // The name objects are always created, but their Value is filled only when NGR.HK is
            // not the default value.
            if (NGR.HK != default(OGR))
            {
                taxpayerData.TaxpayerContactData.TaxpayerName.FamilyName.Value = QK.Q;
                taxpayerData.TaxpayerContactData.TaxpayerName.GivenName.Value = QK.B;
            }
            // A home-address answer starting with "1" writes "1" and an exact "0" writes "2". Any
            // other answer, or BY() being true, leaves the indicator unset.
            if (!QK.BY())
            {
                if (QK.ZB.StartsWith("1")) taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.HomeAddressSameAsMailingAddressIndicator = "1";
                else if (QK.ZB.Equals("0")) taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.HomeAddressSameAsMailingAddressIndicator = "2";
            }
            taxpayerData.TaxpayerResidenceData = new CRAXML.IndividualResidenceDataType();
            // The indicator uses "0" for not asked or unanswered, "1" for an answer starting with
            // "1" and "2" for an exact "0". The question is read only for WI codes C, N, H and I.
            String indicator = "0";
            if (WI.Equals("C") || WI.Equals("N") || WI.Equals("H") || WI.Equals("I"))
            {
                String aboriginalAnswer = SJ("Return2013", "L65");
                if (aboriginalAnswer.StartsWith("1")) indicator = "1";
                else if (aboriginalAnswer.Equals("0")) indicator = "2";
            }
            if (!indicator.Equals("0"))
            {
                taxpayerData.TaxpayerResidenceData.AboriginalLandResidenceIndicator = indicator.Equals("1") ? CRAXML.AboriginalLandResidenceIndicator.Item1 : CRAXML.AboriginalLandResidenceIndicator.Item2;
                taxpayerData.TaxpayerResidenceData.AboriginalLandResidenceIndicatorSpecified = true;
                if (WI.Equals("H") || WI.Equals("I"))
                {
                    String firstNationAnswer = SJ("Return2013", "L67");
                    indicator = "0";
                    if (firstNationAnswer.StartsWith("1")) indicator = "1";
                    else if (firstNationAnswer.Equals("0")) indicator = "2";
                    if (!indicator.Equals("0"))
                    {
                        taxpayerData.TaxpayerResidenceData.FirstNationIdentificationIndicator = indicator.Equals("1") ? CRAXML.FirstNationIdentificationIndicator.Item1 : CRAXML.FirstNationIdentificationIndicator.Item2;
                        taxpayerData.TaxpayerResidenceData.FirstNationIdentificationIndicatorSpecified = true;
                    }
                }
                else if (WI.Equals("C"))
                {
                    String nwtAnswer = SJ("Return2013", "L67");
                    switch (nwtAnswer)
                    {
                        case "1":
                            taxpayerData.TaxpayerResidenceData.NWTFirstNationResidencyCode = CRAXML.NWTFirstNationResidencyCode.Item1;
                            break;
                        case "2":
                            taxpayerData.TaxpayerResidenceData.NWTFirstNationResidencyCode = CRAXML.NWTFirstNationResidencyCode.Item2;
                            break;
                        case "3":
                            taxpayerData.TaxpayerResidenceData.NWTFirstNationResidencyCode = CRAXML.NWTFirstNationResidencyCode.Item3;
                            break;
                        case "4":
                            taxpayerData.TaxpayerResidenceData.NWTFirstNationResidencyCode = CRAXML.NWTFirstNationResidencyCode.Item4;
                            break;
                        case "5":
                            taxpayerData.TaxpayerResidenceData.NWTFirstNationResidencyCode = CRAXML.NWTFirstNationResidencyCode.Item5;
                            break;
                    }
                    // The Specified flag is set only when the answer parses to a number from 1 to
                    // 5, matching the switch above. An answer such as "6" or "" leaves the element
                    // omitted.
                    int nwtCode = 0;
                    if (int.TryParse(nwtAnswer, out nwtCode) && nwtCode >= 1 && nwtCode <= 5) taxpayerData.TaxpayerResidenceData.NWTFirstNationResidencyCodeSpecified = true;
                }
            }
            // The current residence province is written only when the trimmed GU result is exactly
            // 2 characters. The year-end province below is written through RXK with no length
            // check.
            String province = GU(SJ(QK, "Province")).Trim();
            if (province.Length == 2)
            {
                taxpayerData.TaxpayerResidenceData.TaxpayerCurrentResidenceProvinceCode = RXK(province);
                taxpayerData.TaxpayerResidenceData.TaxpayerCurrentResidenceProvinceCodeSpecified = true;
            }
            province = GU(SJ(QK, "EndProvince")).Trim();
            taxpayerData.TaxpayerResidenceData.TaxpayerYearEndResidenceProvinceCode = RXK(province);
            // TelephoneNo is used when it is exactly 10 characters; otherwise D45 is tried. If
            // neither is 10 characters no phone is written. For example, "1234567890" splits into
            // area code "123" and local number "4567890".
            String contactValue = SJ(QK, "TelephoneNo");
            if (contactValue.Length != 10) contactValue = SJ(QK, "D45");
            if (contactValue.Length == 10)
            {
                taxpayerData.TaxpayerContactData.TaxpayerHomeTelephoneNumber = new CRAXML.NorthAmericanTelephoneNumberType();
                taxpayerData.TaxpayerContactData.TaxpayerHomeTelephoneNumber.TelephoneAreaCode = contactValue.Substring(0, 3);
                taxpayerData.TaxpayerContactData.TaxpayerHomeTelephoneNumber.TelephoneLocalNumber = contactValue.Substring(3);
            }
            // An email value is written only when it is longer than 4 characters.
            contactValue = SJ(QK, "EmailAddress");
            if (contactValue.Length > 4) taxpayerData.TaxpayerContactData.TaxpayerEmailAddress = contactValue;
            // A Yukon settlement number is considered only for WI "H" and a 5-character value. The
            // Specified flag is set first and cleared by the default case, so an unlisted code
            // such as "11005" or "11008" is omitted.
            if (WI.Equals("H"))
            {
                String settlementNumber = SJ(QK, "Y111");
                if (settlementNumber.Length == 5)
                {
                    taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumberSpecified = true;
                    switch (settlementNumber)
                    {
                        case "11001":
                            taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = CRAXML.YukonFirstNationsSettlementNumber.Item11001;
                            break;
                        case "11002":
                            taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = CRAXML.YukonFirstNationsSettlementNumber.Item11002;
                            break;
                        case "11003":
                            taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = CRAXML.YukonFirstNationsSettlementNumber.Item11003;
                            break;
                        case "11004":
                            taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = CRAXML.YukonFirstNationsSettlementNumber.Item11004;
                            break;
                        case "11006":
                            taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = CRAXML.YukonFirstNationsSettlementNumber.Item11006;
                            break;
                        case "11007":
                            taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = CRAXML.YukonFirstNationsSettlementNumber.Item11007;
                            break;
                        case "11009":
                            taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = CRAXML.YukonFirstNationsSettlementNumber.Item11009;
                            break;
                        case "11010":
                            taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = CRAXML.YukonFirstNationsSettlementNumber.Item11010;
                            break;
                        case "11011":
                            taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = CRAXML.YukonFirstNationsSettlementNumber.Item11011;
                            break;
                        case "11012":
                            taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = CRAXML.YukonFirstNationsSettlementNumber.Item11012;
                            break;
                        case "11013":
                            taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = CRAXML.YukonFirstNationsSettlementNumber.Item11013;
                            break;
                        default:
                            taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumberSpecified = false;
                            break;
                    }
                }
            }
            // The province effective date is written only when CY() is false and BB is exactly 8
            // characters.
            if (!QK.CY())
            {
                if (QK.BB.Length == 8)
                {
                    taxpayerData.TaxpayerResidenceData.ProvinceOfResidenceEffectiveDate = YXK(QK.BB);
                    taxpayerData.TaxpayerResidenceData.ProvinceOfResidenceEffectiveDateSpecified = true;
                }
            }
            // EZ must be 4 characters. It is concatenated after RMR.B to form the string passed to
            // YXK, so the tax year supplies the leading part of the date.
            if (!QK.UD())
            {
                if (QK.EZ.Length == 4)
                {
                    taxpayerData.TaxpayerResidenceData.ImmigrantEntryDate = YXK(RMR.B + QK.EZ);
                    taxpayerData.TaxpayerResidenceData.ImmigrantEntryDateSpecified = true;
                }
            }
            // DJ is consulted only when the L76 answer starts with "1"; otherwise hasSpouseData
            // stays false.
            Boolean hasSpouseData = false;
            if (SJ(AK, "L76").StartsWith("1")) hasSpouseData = DJ(5522);
            // The spouse block is written for IK "1" or "2", for IK "3" when Line17 starts with
            // "1", or when DJ reported spouse data above.
            if (QK.IK.Equals("1") || (QK.IK.Equals("2") || (QK.IK.Equals("3") && SJ(AK, "Line17").StartsWith("1")) || hasSpouseData))
            {
                taxpayerData.TaxpayerSpouseData = new CRAXML.IndividualSpouseDataType();
                String spouseSin = Convert.ToString(QK.JK);
                if (spouseSin.Length == 8)
                {
                    if (spouseSin.StartsWith("1") || spouseSin.StartsWith("3")) spouseSin = "0" + spouseSin;
                }
                // The spouse SIN gets the same leading-zero rule as the taxpayer's. Any result
                // that is still not 9 characters, including an empty one, is replaced by all
                // nines.
                if (spouseSin.Length != 9) spouseSin = "999999999";
                taxpayerData.TaxpayerSpouseData.SpouseSocialInsuranceNumber = spouseSin;
                // A non-empty PV result is forced to exactly 4 characters: "Alexander" becomes
                // "Alex" and "Al" becomes "Al" followed by two spaces. An empty result leaves out
                // the given-name element.
                String spouseName = PV(SJ(QK, "I11"));
                if (spouseName.Length > 0)
                {
                    if (spouseName.Length > 4) spouseName = spouseName.Substring(0, 4);
                    else spouseName = spouseName.PadRight(4, ' ');
                    taxpayerData.TaxpayerSpouseData.SpouseGivenName = new CRAXML.SpouseGivenName();
                    taxpayerData.TaxpayerSpouseData.SpouseGivenName.Value = spouseName;
                }
                // Each amount is cast to int, which drops the fraction, so 1234.99 is written as
                // "1234". A value that becomes 0 after the cast is not written at all.
                if ((int)QK.BZ != 0) taxpayerData.TaxpayerSpouseData.SpouseNetIncomeAmount = Convert.ToString((int)QK.BZ);
                if ((int)QK.QZ != 0) taxpayerData.TaxpayerSpouseData.SpouseUniversalChildCareBenefitAmount = Convert.ToString((int)QK.QZ);
                if ((int)QK.CZ != 0) taxpayerData.TaxpayerSpouseData.SpouseUniversalChildCareRepaymentAmount = Convert.ToString((int)QK.CZ);
            }
            t1Return.RelatedProgramData = new CRAXML.RelatedProgramDataType();
            // Only the answers "1" and "2" set the citizenship indicator; any other answer leaves
            // it unassigned.
            if (SJ(QK, "O9").Equals("1")) t1Return.RelatedProgramData.CanadianCitizenshipIndicator = CRAXML.CanadianCitizenshipIndicator.Item1;
            else if (SJ(QK, "O9").Equals("2")) t1Return.RelatedProgramData.CanadianCitizenshipIndicator = CRAXML.CanadianCitizenshipIndicator.Item2;
            // The Specified flag is set first and cleared when PD is neither "1" nor "2". PD "1"
            // writes Item02 and PD "2" writes Item01.
            t1Return.RelatedProgramData.ElectionsCanadaAuthorizationIndicatorSpecified = true;
            if (SJ(QK, "PD").Equals("1")) t1Return.RelatedProgramData.ElectionsCanadaAuthorizationIndicator = CRAXML.ElectionsCanadaAuthorizationIndicator.Item02;
            else if (SJ(QK, "PD").Equals("2")) t1Return.RelatedProgramData.ElectionsCanadaAuthorizationIndicator = CRAXML.ElectionsCanadaAuthorizationIndicator.Item01;
            else t1Return.RelatedProgramData.ElectionsCanadaAuthorizationIndicatorSpecified = false;
            // Bankruptcy is checked before death: when L.TZ is true, L.SZ is never looked at. The
            // same QK.AK value, cast to int, fills the adjusted amount only for WI "7".
            if (NGR.HK != default(OGR))
            {
                if (L.TZ)
                {
                    t1Return.BankruptcyData = new CRAXML.BankruptcyDataType();
                    t1Return.BankruptcyData.BankruptcyIndicator = 1;
                    t1Return.BankruptcyData.PostBankruptcyNetIncomeAmount = Convert.ToString((int)QK.AK);
                    if (WI.Equals("7"))
                    {
                        t1Return.BankruptcyData.PostBankruptcyAdjustedNetIncomeAmount = Convert.ToString((int)QK.AK);
                    }
                }
                else if (L.SZ)
                {
                    t1Return.DeceasedData = new CRAXML.DeceasedDataType();
                    t1Return.DeceasedData.DeceasedIndicator = 1;
                    t1Return.DeceasedData.DeathDateSpecified = true;
                    // The fixed default death date is used unless TC() is false and MK is exactly
                    // 8 characters.
                    String deathDate = "20131231";
                    if (!QK.TC() && QK.MK.Length == 8) deathDate = QK.MK;
                    t1Return.DeceasedData.DeathDate = YXK(deathDate);
                }
            }
            ArrayList returnLines = new ArrayList();
            // For WI "7", every "D" is stripped from the ManualChange L205 value, so "D12D" is
            // written back as "12". L.MQ is held true during the write, and the finally block
            // restores its earlier value even if SJ or JQ throws.
            if (WI.Equals("7"))
            {
                Boolean savedFlag = L.MQ;
                try
                {
                    L.MQ = true;
                    String manualChange = SJ("ManualChange", "L205");
                    if (manualChange.Length != 0)
                    {
                        if (manualChange.Contains("D"))
                        {
                            L.JQ("ManualChange", "L205", manualChange.Replace("D", ""));
                        }
                    }
                }
                finally
                {
                    L.MQ = savedFlag;
                }
            }
            // The order of the Add calls is the order of the ReturnLine elements in the XML. Line
            // "4" always comes first, with value 1 when CK.B is "1" and value 2 otherwise.
            if (CK.B.Equals("1")) returnLines.Add(CXK("4", 1));
            else returnLines.Add(CXK("4", 2));
            // The first matching case sets line "0": netfile mode gives 2, a TJ-true L69 preparer
            // value gives 3, XV on L000 gives 2, and otherwise 1.
            if (NGR.AK) returnLines.Add(CXK("0", 2));
            else if (TJ(HJ("ReturnPreparerSection", "L69"))) returnLines.Add(CXK("0", 3));
            else if (XV(AK, "L000")) returnLines.Add(CXK("0", 2));
            else returnLines.Add(CXK("0", 1));
            if (SJ(AK, "L10").StartsWith("1")) returnLines.Add(CXK("24", 1));
            String lineValue = SJ(AK, "L13");
            if (lineValue.StartsWith("1")) returnLines.Add(CXK("25", 7));
            lineValue = SJ(AK, "L15");
            if (lineValue.StartsWith("1")) returnLines.Add(CXK("26", 7));
            if (FV) returnLines.Add(CXK("27", 7));
            Z.K();
            // Line "28" needs JU, a CRA_Benefit answer starting with "1" and NJ on the spouse net
            // income. hasSpouseData starts true, DJ may clear it when L76 starts with "1", and IK
            // "1" or "2" forces it true again.
            if (JU)
            {
                lineValue = SJ(QK, "CRA_Benefit");
                if (lineValue.StartsWith("1"))
                {
                    if (NJ((int)QK.BZ))
                    {
                        hasSpouseData = true;
                        if (SJ(AK, "L76").StartsWith("1")) hasSpouseData = DJ(5522);
                        if (QK.IK.Equals("1") || QK.IK.Equals("2")) hasSpouseData = true;
                        if (hasSpouseData) returnLines.Add(CXK("28", 7));
                    }
                }
            }
            // The lines from returnLineTable follow the header lines and come before line "29" and
            // the T1170 lines.
            UL(returnLines, returnLineTable);
            // Line "29" with a TJ-true L41 preparer amount needs only NJ on AK.RZ. Without that
            // amount it is considered only for WI "9", where the L30100 to L30300 value must pass
            // TJ and XK.DZ must fail JJ.
            Double preparerAmount = EU("ReturnPreparerSection", "L41");
            if (TJ(preparerAmount))
            {
                if (NJ(AK.RZ)) returnLines.Add(CXK("29", 1));
            }
            else if (WI.Equals("9"))
            {
                if (TJ(HJ("L30100", "L30300")))
                {
                    if (NJ(AK.RZ)) if (!JJ(XK.DZ)) returnLines.Add(CXK("29", 1));
                }
            }
            // The T1170 row at index U is read without a bounds check. Shares (C) add lines "47"
            // and "48" and debt (D) adds "49" and "50", and each pair also needs NJ on that
            // section's Employer_Code.
            TaxDataRep.OZQ t1170 = L.RQ.T1170.Rows[U] as TaxDataRep.OZQ;
            if (TJ(t1170.C)) if (NJ(HJ("T1170_Shares", "Employer_Code"))) { returnLines.Add(CXK("47", 1)); returnLines.Add(CXK("48", 1)); }
            if (TJ(t1170.D)) if (NJ(HJ("T1170_Debt", "Employer_Code"))) { returnLines.Add(CXK("49", 1)); returnLines.Add(CXK("50", 1)); }
            Z.K();
            // The lines from additionalLineTable are placed after the T1170 lines and before the
            // tuition totals.
            UL(returnLines, additionalLineTable);
            Z.K();
            // Each total adds the same column from three sources. PJ decides whether it is
            // written, and the int cast drops any fraction, so 812.75 becomes 812.
            Double tuitionL15 = EU("EducationTuition", "L15getTotal") + EU("LicenceFee", "L15getTotal") + HJ("F", "L15getTotal");
            Double tuitionL16 = EU("EducationTuition", "L16getTotal") + EU("LicenceFee", "L16getTotal") + HJ("F", "L16getTotal");
            if (PJ(tuitionL15)) returnLines.Add(CXK("52", (int)tuitionL15));
            if (PJ(tuitionL16)) returnLines.Add(CXK("53", (int)tuitionL16));
            if (NGR.HK != default(OGR))
            {
                // Preparer lines "54" and "55" carry their values times 100. Line "56" joins L66,
                // L67 and L68 when any one of them has its expected length of 4, 2 or 2; for
                // example "1234", "56" and "78" give "12345678".
                if (TJ(HJ("ReturnPreparerSection", "L69")))
                {
                    returnLines.Add(CXK("54", ZK.TK * 100));
                    returnLines.Add(CXK("55", HJ("ReturnPreparerSection", "L69") * 100));
                    if (SJ("ReturnPreparerSection", "L66").Length == 4 || (SJ("ReturnPreparerSection", "L67").Length == 2 || SJ("ReturnPreparerSection", "L68").Length == 2))
                    {
                        returnLines.Add(CXK("56", SJ("ReturnPreparerSection", "L66") + SJ("ReturnPreparerSection", "L67") + SJ("ReturnPreparerSection", "L68")));
                    }
                }
                // OV gates the three payment lines, and each of them is added only when its value
                // is non-empty.
                if (OV())
                {
                    String paymentInfo = SJ("PaymentInformation", "L73p1");
                    if (paymentInfo.Length != 0) returnLines.Add(CXK("57", paymentInfo));
                    paymentInfo = SJ("PaymentInformation", "L73p2");
                    if (paymentInfo.Length != 0) returnLines.Add(CXK("58", paymentInfo));
                    paymentInfo = SJ("PaymentInformation", "L73p3");
                    if (paymentInfo.Length != 0) returnLines.Add(CXK("59", paymentInfo));
                }
            }
            // Selected financial data is written only when CV is nonzero and the return is not
            // bankrupt. The count string gets a "0" prefix, so 3 becomes "03" and 12 becomes
            // "012".
            Int32 recordCount = CV;
            if (recordCount != 0)
            {
                if (!L.TZ)
                {
                    t1Return.SelectedFinancialDataRecordCount = "0" + Convert.ToString(recordCount);
                    t1Return.SelectedFinancialData = new CRAXML.SelectedFinancialDataType[recordCount];
                    Int32 dataIndex = 0;
                    // The slots are filled in order by the shared dataIndex: VL fills from the
                    // start and advances it through ref, then each of the first three T1213North
                    // forms with BI true takes the next slot, and the meal block takes the slot
                    // after that.
                    VL(t1Return.SelectedFinancialData, Z, false, ref dataIndex);
                    for (Int32 formIndex = 0; formIndex < 3; ++formIndex)
                    {
                        DSB northForm = L.HR("T1213North", formIndex);
                        if (northForm != null)
                        {
                            if (northForm.BI)
                            {
                                t1Return.SelectedFinancialData[dataIndex] = new CRAXML.SelectedFinancialDataType();
                                northForm.HI(t1Return.SelectedFinancialData[dataIndex], formIndex);
                                dataIndex = dataIndex + 1;
                                Z.K();
                            }
                        }
                    }
                    // The meal array is sized by counting the TL2 amounts at row U that pass TJ.
                    // The counter is then reset and reused as the write index, so the three checks
                    // below must match the three counting checks.
                    TaxDataRep.CQQ tl2 = L.RQ.TL2.Rows[U] as TaxDataRep.CQQ;
                    Int32 mealLineCount = 0;
                    if (TJ(tl2.GB)) ++mealLineCount;
                    if (TJ(tl2.EB)) ++mealLineCount;
                    if (TJ(tl2.JB)) ++mealLineCount;
                    if (mealLineCount != 0)
                    {
                        CRAXML.MealLodgingExpenseDataType mealData = new CRAXML.MealLodgingExpenseDataType();
                        mealData.ReturnLine = new CRAXML.GenericReturnLineType[mealLineCount];
                        t1Return.SelectedFinancialData[dataIndex] = new CRAXML.SelectedFinancialDataType();
                        t1Return.SelectedFinancialData[dataIndex].Item = mealData;
                        t1Return.SelectedFinancialData[dataIndex].ItemElementName = CRAXML.ItemChoiceType.MealLodgingExpenseData;
                        mealLineCount = 0;
                        if (TJ(tl2.GB))
                        {
                            // The amounts are written in the order GB, JB, EB as lines "21", "22"
                            // and "23". Math.Round to two places followed by the int cast keeps
                            // only the whole part, so 45.678 becomes 45.68 and then 45.
                            mealData.ReturnLine[mealLineCount] = CXK("21", (int)Math.Round(tl2.GB, 2));
                            mealLineCount++;
                        }
                        if (TJ(tl2.JB))
                        {
                            mealData.ReturnLine[mealLineCount] = CXK("22", (int)Math.Round(tl2.JB, 2));
                            mealLineCount++;
                        }
                        if (TJ(tl2.EB))
                        {
                            mealData.ReturnLine[mealLineCount] = CXK("23", (int)Math.Round(tl2.EB, 2));
                        }
                    }
                }
            }
            // The ArrayList is copied into the typed array in insertion order, which keeps the
            // line order built above.
            t1Return.ReturnLine = new CRAXML.GenericReturnLineType[returnLines.Count];
            Int32 lineIndex = 0;
            foreach (Object line in returnLines)
            {
                CRAXML.GenericReturnLineType returnLine = line as CRAXML.GenericReturnLineType;
                t1Return.ReturnLine[lineIndex++] = returnLine;
            }
            try
            {
                // Netfile mode serializes the netfile envelope. Every other case serializes
                // efile. Both envelopes hold the same t1Return instance, so
                // everything filled in below shows up in whichever one is written.
                Object document = NGR.AK ? (Object)netfile : efile;
                // AXK serializes with the encoding DSB.Z, MXK builds an XmlDocument from that text
                // and JL receives the document. All three run before the FileStream is opened, so
                // if any of them fails an existing file at K is left untouched.
                String xmlText = AXK(document, System.Text.Encoding.GetEncoding(DSB.Z));
                craDocument = MXK(xmlText);
                JL(craDocument);
                // FileMode.Create truncates or creates the file at K. The text written is the
                // string from AXK, not the XmlDocument passed to JL, and closing the writer also
                // closes the stream.
                FileStream stream = new FileStream(K, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                StreamWriter writer = new StreamWriter(stream, System.Text.Encoding.GetEncoding(DSB.Z));
                writer.Write(xmlText);
                writer.Flush();
                writer.Close();
            }
            catch (Exception ex)
            {
                // Callers receive a new Exception whose message adds a prefix to the original one.
                // The original exception is not attached as an InnerException.
                throw new Exception("The CRA XML file cannot be generated because: " + ex.Message);
            }
        }
    }
}
