/*
 * Builds a foreign income verification statement object from one T1135 row and its seven detail
 * tables, then returns it as XML text. SS fills the identity, address and tax-year data. For each
 * of seven property sections it counts the records with GL, sizes an array to that count and fills
 * it, first with up to four fixed slots taken from the main row and then with qualifying detail
 * rows. A per-section helper such as QL builds each record. BL serializes the finished object, and
 * SS passes that text through MXK and ML before returning it.
 */
using System;
using System.Data;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using ZenleRex.TaxEngine2014.TaxDataRep;
using ZenleRex.TaxEngine2014.T1135XML;

namespace A
{
    public abstract partial class DSB : RSB
    {      
        #region Required functions

        #region network functions
        /// <summary>
        /// Assembles the whole statement from the row selected by U, then serializes it. Each
        /// optional element is left unset unless its source value passes the checks below, which
        /// keeps that element out of the XML.
        /// </summary>
        public string SS()
        {
            // The as-cast gives null when the selected row is not a VKQ, so every later use of row
            // depends on the table holding VKQ rows.
            VKQ row = L.RQ.T1135.Rows[U] as VKQ;            // target return
            // Later assignments win, so NGR.HK overrides Q, and Q overrides the default ID.
            string softwareId = DER.Z(1753);
            if (Q) softwareId = DER.Z(1762);
            if (NGR.HK) softwareId = DER.Z(1771);

            string sin = QK.Z.ToString();                   // Client SIN
            // Only an 8-character value that starts with DER.Z(366) or DER.Z(372) gets DER.Z(100)
            // prepended. Any other length or prefix passes through unchanged.
            if (sin.Length == 8)
            {
                if (sin.StartsWith(DER.Z(366)) || sin.StartsWith(DER.Z(372))) sin = DER.Z(100) + sin;
            }

            ForeignIncomeVerificationStatementType statement =
                new ForeignIncomeVerificationStatementType(); 
            statement.SoftwareID = softwareId;
            statement.SoftwareRevisionDate = DER.Z(1801); // Hard Code SoftwareRevisionDate

            // The currency is examined only when row.TY() is false and row.B is exactly three
            // characters. The Specified flag is raised first and cleared in the final else, so an
            // unmatched value leaves FunctionalCurrencyCode out of the output.
            if (!row.TY())
            {
                if (row.B.Length == 3)
                {
                    statement.FunctionalCurrencyCodeSpecified = true;
                    string currency = row.B;
                    // Each of the eight constants is matched by ordinary case-sensitive equality,
                    // and each selects its own enum member. The members come in lower-case and
                    // upper-case pairs.
                    if (currency == DER.Z(1822))
                        statement.FunctionalCurrencyCode = ZenleRex.TaxEngine2014.T1135XML.FunctionalCurrencyCode.aud;
                    else if (currency == DER.Z(1829))
                        statement.FunctionalCurrencyCode = ZenleRex.TaxEngine2014.T1135XML.FunctionalCurrencyCode.AUD;
                    else if (currency == DER.Z(1836))
                        statement.FunctionalCurrencyCode = ZenleRex.TaxEngine2014.T1135XML.FunctionalCurrencyCode.eur;
                    else if (currency == DER.Z(1843))
                        statement.FunctionalCurrencyCode = ZenleRex.TaxEngine2014.T1135XML.FunctionalCurrencyCode.EUR;
                    else if (currency == DER.Z(1850))
                        statement.FunctionalCurrencyCode = ZenleRex.TaxEngine2014.T1135XML.FunctionalCurrencyCode.gbp;
                    else if (currency == DER.Z(1857))
                        statement.FunctionalCurrencyCode = ZenleRex.TaxEngine2014.T1135XML.FunctionalCurrencyCode.GBP;
                    else if (currency == DER.Z(1864))
                        statement.FunctionalCurrencyCode = ZenleRex.TaxEngine2014.T1135XML.FunctionalCurrencyCode.usd;
                    else if (currency == DER.Z(1871))
                        statement.FunctionalCurrencyCode = ZenleRex.TaxEngine2014.T1135XML.FunctionalCurrencyCode.USD;
                    else
                        statement.FunctionalCurrencyCodeSpecified = false;
                }
            }

            // The amended indicator is set only when row.NY() is false and row.Q equals
            // DER.Z(390). Otherwise its Specified flag stays false and the element is not
            // serialized.
            if (!row.NY())
            {
                if (row.Q.Equals(DER.Z(390)))
                {
                    statement.AmendedReturnIndicator = DER.Z(366);
                    statement.AmendedReturnIndicatorSpecified = true; 
                }
            }

            // Item is the slot for the taxpayer kind. An IndividualTaxpayerType is placed there
            // and then filled through the local reference.
            statement.TaxpayerIdentification = new TaxpayerIdentificationType(); 
            IndividualTaxpayerType taxpayer = new IndividualTaxpayerType();
            statement.TaxpayerIdentification.Item = taxpayer;

            // The given name comes from QK.B and the family name from QK.Q. The certifier name
            // further down reuses these same two values.
            taxpayer.TaxpayerName = new CompleteIndividualNameType();
            taxpayer.TaxpayerName.GivenName = new GivenName1();
            taxpayer.TaxpayerName.GivenName.Value = QK.B;
            taxpayer.TaxpayerName.FamilyName = new FamilyName1();
            taxpayer.TaxpayerName.FamilyName.Value = QK.Q;

            taxpayer.SocialInsuranceNumber = sin;                   // SIN

            // Precedence makes this OU || (!QK.GD() && QK.YZ equals DER.Z(647)). OU alone selects
            // Item1; otherwise Item1 needs QK.GD() to be false and QK.YZ to match.
            if (OU
                || !QK.GD() && QK.YZ.Equals(DER.Z(647)))
                taxpayer.IndividualSelfEmploymentCode =
                ZenleRex.TaxEngine2014.T1135XML
                .IndividualSelfEmploymentCode.Item1;          // YES, self employed
            else
                taxpayer.IndividualSelfEmploymentCode =
                ZenleRex.TaxEngine2014.T1135XML
                .IndividualSelfEmploymentCode.Item2;          // NO, not self employed
            // The flag is set whichever branch ran, so the self-employment code is always emitted,
            // Item2 included.
            taxpayer.IndividualSelfEmploymentCodeSpecified = true;

            // The street comes from KJ and the postal code, province and city from QK. The country
            // code is a fixed constant.
            statement.TaxpayerAddress = new TaxpayerAddressType();
            statement.TaxpayerAddress.AddressStreetText = new AddressStreetText();
            statement.TaxpayerAddress.AddressStreetText.Value = KJ; // Address Line 1
            statement.TaxpayerAddress.GlobalPostalZipCode = QK.QK;
            statement.TaxpayerAddress.GlobalProvinceTerritoryStateCode =
                QK.BK; // client PROVINCE
            statement.TaxpayerAddress.AddressMunicipalityName = new AddressMunicipalityName();
            statement.TaxpayerAddress.AddressMunicipalityName.Value =
                QK.ZK; // client CITY
            statement.TaxpayerAddress.CountryCode = DER.Z(1878);

            statement.TaxationYearData = new TaxationYearDataType();
            // Each date is RMR.B followed by a constant suffix. Nothing here parses or checks the
            // combined text.
            statement.TaxationYearData.TaxationYearStartDate = RMR.B + DER.Z(1885);                // Start Date
            statement.TaxationYearData.TaxationYearStartDateSpecified = true;
            statement.TaxationYearData.TaxationYearEndDate = RMR.B + DER.Z(1898);                  // End Date
            statement.TaxationYearData.TaxationYearEndDateSpecified = true;

            // The record count is GL on the main row plus GL over T1135_AT1 gated by row.AK. The
            // same number sizes the record array below, so the records actually written must fit
            // within it.
            int temp2 =
                      GL(row, DER.Z(1911))
                    + GL(row.AK, L.RQ.T1135_AT1);

            #region Input value 1
            // A zero count leaves ForeignFunds null, and the whole section is then absent from the
            // XML.
            if (temp2 != 0)     // If any display
            {
                statement.ForeignFunds = new ForeignFundsType();

                // The year-end total is written only when it is above 1. The income total is
                // written when it is above 1 or below -1. Example: FK = 1 is skipped and FK = 250
                // becomes "250"; EK = -1 is skipped and EK = -40 becomes "-40".
                if (row.FK > 1) statement.ForeignFunds.ForeignFundsTotalHeldYearEndAmount =
                    System.Convert.ToString((int)row.FK);

                if (row.EK > 1 || row.EK < -1) statement.ForeignFunds.ForeignFundsTotalIncomeLossAmount =
                    System.Convert.ToString((int)row.EK);

                statement.ForeignFunds.ForeignFundsRecord =
                    new ForeignFundsRecordType[temp2];                      // Foreign funds Info
                // i is the next free slot. The four fixed slots come first, each included only
                // when its own row field is nonzero, and WL is given the suffix that picks out
                // that slot's fields.
                int i = 0;
                if (row.XK != 0)
                statement.ForeignFunds.ForeignFundsRecord[i++] =
                    WL(row, DER.Z(366));

                if (row.KK != 0)
                statement.ForeignFunds.ForeignFundsRecord[i++] =
                    WL(row, DER.Z(369));

                if (row.ZK != 0)
                statement.ForeignFunds.ForeignFundsRecord[i++] =
                    WL(row, DER.Z(372));
                
                if (row.BK != 0)
                statement.ForeignFunds.ForeignFundsRecord[i++] =
                    WL(row, DER.Z(1916));

                // Detail rows are added only when row.AK is exactly 1. Each one must have
                // detail.XK() false and pass PJ(detail.R), and they keep table order after the
                // fixed slots. Example: XK and ZK nonzero plus two qualifying detail rows fill
                // slots 0 and 1 from the row and slots 2 and 3 from the table.
                if (row.AK == 1)
                {
                    foreach (XZQ detail in L.RQ.T1135_AT1.Rows)
                    {
                        if (!detail.XK())
                        {
                            if (PJ(detail.R))
                            {
                                statement.ForeignFunds.ForeignFundsRecord[i++] =
                                    WL(detail);
                            }
                        }
                    }
                }
            }
            #endregion

            // The second section follows the same pattern, using the DER.Z(1919) count and the
            // T1135_AT2 rows gated by row.PZ.
            temp2 =
                      GL(row, DER.Z(1919))
                    + GL(row.PZ, L.RQ.T1135_AT2);
            if (temp2 != 0)
            {
                statement.NonResidentCorporationShare = new NonResidentCorporationShareType();

                // As in the first section, the year-end cost needs a value above 1. The income and
                // disposition totals need a value outside -1 to 1.
                if (row.YZ > 1) statement.NonResidentCorporationShare.NonResidentCorporationShareTotalYearEndCostAmount =
                       System.Convert.ToString(
                       (int)row.YZ);
                if (row.EZ > 1 || row.EZ < -1) statement.NonResidentCorporationShare.NonResidentCorporationShareTotalIncomeLossAmount =
                    System.Convert.ToString((int)
                                            row.EZ);
                if (row.TZ > 1 || row.TZ < -1) statement.NonResidentCorporationShare.NonResidentCorporationShareTotalDispositionGainLossAmount =
                System.Convert.ToString((int)
                                        row.TZ);

                // The array has exactly temp2 slots, filled by the four OL fixed slots and then by
                // the detail rows.
                statement.NonResidentCorporationShare.NonResidentCorporationShareRecord =
                    new ZenleRex.TaxEngine2014.T1135XML.NonResidentCorporationShareRecordType[temp2];
                int i = 0;
                if (row.XZ != 0)
                statement.NonResidentCorporationShare.NonResidentCorporationShareRecord[i++] =
                    OL(row, DER.Z(366));
                
                if (row.KZ != 0)
                statement.NonResidentCorporationShare.NonResidentCorporationShareRecord[i++] =
                    OL(row, DER.Z(369));
                if (row.BZ != 0)
                statement.NonResidentCorporationShare.NonResidentCorporationShareRecord[i++] =
                    OL(row, DER.Z(372));
                if (row.QZ != 0)
                statement.NonResidentCorporationShare.NonResidentCorporationShareRecord[i++] =
                    OL(row, DER.Z(1916));

                // This section skips detail rows for which detail.KK() is true; the first section
                // tests XK() at this point instead.
                if (row.PZ == 1)
                {
                    foreach (KZQ detail in L.RQ.T1135_AT2.Rows)
                    {
                        if (!detail.KK())
                        {
                            if (PJ(detail.R))
                            {
                                statement.NonResidentCorporationShare.NonResidentCorporationShareRecord[i++] =
                                    OL(detail);
                            }
                        }
                    }
                }
            }

            // The third section repeats the pattern with YL, the DER.Z(1924) count and the
            // T1135_AT3 rows gated by row.XQ.
            temp2 =
          GL(row, DER.Z(1924))
        + GL(row.XQ, L.RQ.T1135_AT3);
            if (temp2 != 0)
            {
                statement.NonResidentIndebtedness = new NonResidentIndebtednessType();
                // Only the year-end cost uses the one-sided test above 1. The income and
                // disposition totals accept any value outside -1 to 1.
                if (row.WB > 1) statement.NonResidentIndebtedness.NonResidentIndebtednessTotalYearEndCostAmount =
                    System.Convert.ToString((int)
                                            row.WB);
                if (row.IB > 1 || row.IB < -1) statement.NonResidentIndebtedness.NonResidentIndebtednessTotalIncomeLossAmount =
                    System.Convert.ToString((int)
                                            row.IB);
                if (row.VB > 1 || row.VB < -1) statement.NonResidentIndebtedness.NonResidentIndebtednessTotalDispositionGainLossAmount =
                System.Convert.ToString((int)
                                        row.VB);
                statement.NonResidentIndebtedness.NonResidentIndebtednessRecord =
                    new ZenleRex.TaxEngine2014.T1135XML.NonResidentIndebtednessRecordType[temp2];
                int i = 0;
                // Fixed slots from the main row, taken in suffix order DER.Z(366), DER.Z(369),
                // DER.Z(372), DER.Z(1916). Each is included only when its row field is nonzero.
                if (row.BB != 0)
                statement.NonResidentIndebtedness.NonResidentIndebtednessRecord[i++] =
                    YL(row, DER.Z(366));
                if (row.QB != 0)
                statement.NonResidentIndebtedness.NonResidentIndebtednessRecord[i++] =
                    YL(row, DER.Z(369));
                if (row.CB != 0)
                statement.NonResidentIndebtedness.NonResidentIndebtednessRecord[i++] =
                    YL(row, DER.Z(372));
                if (row.RB != 0)
                statement.NonResidentIndebtedness.NonResidentIndebtednessRecord[i++] =
                    YL(row, DER.Z(1916));

                if (row.XQ == 1)
                {
                    foreach (ZZQ detail in L.RQ.T1135_AT3.Rows)
                    {
                        if (!detail.KK())
                        {
                            if (PJ(detail.R))
                            {
                                statement.NonResidentIndebtedness.NonResidentIndebtednessRecord[i++] =
                                    YL(detail);
                            }
                        }
                    }
                }
            }

            // The fourth section uses FL, the DER.Z(1929) count and the T1135_AT4 rows gated by
            // row.WC. It has four totals, because income received and capital received are
            // separate.
            temp2 =
          GL(row, DER.Z(1929))
        + GL(row.WC, L.RQ.T1135_AT4);
            if (temp2 != 0)
            {
                statement.NonResidentTrustInterest = new NonResidentTrustInterestType();
                if (row.SQ > 1) statement.NonResidentTrustInterest.NonResidentTrustInterestTotalYearEndCostAmount =
                    System.Convert.ToString((int)
                                            row.SQ);
                // The income received and capital received totals share the outside -1 to 1 rule.
                // Example: JQ = 0.5 cast to int would be 0 anyway, but the test runs on the uncast
                // value.
                if (row.JQ > 1 || row.JQ < -1) statement.NonResidentTrustInterest.NonResidentTrustInterestTotalIncomeReceivedAmount =
                    System.Convert.ToString((int)
                                            row.JQ);
                if (row.ZC > 1 || row.ZC < -1) statement.NonResidentTrustInterest.NonResidentTrustInterestTotalCapitalReceivedAmount =
                System.Convert.ToString((int)
                                        row.ZC);
                if (row.OC > 1 || row.OC < -1) statement.NonResidentTrustInterest.NonResidentTrustInterestTotalDispositionGainLossAmount =
                System.Convert.ToString((int)
                                        row.OC);
                statement.NonResidentTrustInterest.NonResidentTrustInterestRecord =
                    new ZenleRex.TaxEngine2014.T1135XML.NonResidentTrustInterestRecordType[temp2];
                int i = 0;
                if (row.YQ != 0)
                statement.NonResidentTrustInterest.NonResidentTrustInterestRecord[i++] =
                    FL(row, DER.Z(366));
                if (row.OQ != 0)
                statement.NonResidentTrustInterest.NonResidentTrustInterestRecord[i++] =
                    FL(row, DER.Z(369));
                if (row.WQ != 0)
                statement.NonResidentTrustInterest.NonResidentTrustInterestRecord[i++] =
                    FL(row, DER.Z(372));
                if (row.GQ != 0)
                statement.NonResidentTrustInterest.NonResidentTrustInterestRecord[i++] =
                    FL(row, DER.Z(1916));

                if (row.WC == 1)
                {
                    // Detail rows here are excluded when detail.ZK() is true, a different test
                    // from the other sections.
                    foreach (BZQ detail in L.RQ.T1135_AT4.Rows)
                    {
                        if (!detail.ZK())
                        {
                            if (PJ(detail.R))
                            {
                                statement.NonResidentTrustInterest.NonResidentTrustInterestRecord[i++] =
                                    FL(detail);
                            }
                        }
                    }
                }
            }

            // The fifth section uses DL, the DER.Z(1934) count and the T1135_AT5 rows gated by
            // row.NR.
            temp2 =
                          GL(row, DER.Z(1934))
                    + GL(row.NR, L.RQ.T1135_AT5);

            if (temp2 != 0)
            {
                statement.ForeignRealProperty = new ForeignRealPropertyType();
                if (row.DR > 1) statement.ForeignRealProperty.ForeignRealPropertyTotalYearEndCostAmount =
                   System.Convert.ToString((int)
                                           row.DR);
                if (row.GR > 1 || row.GR < -1) statement.ForeignRealProperty.ForeignRealPropertyTotalIncomeLossAmount =
                    System.Convert.ToString((int)
                                            row.GR);
                if (row.IR > 1 || row.IR < -1) statement.ForeignRealProperty.ForeignRealPropertyTotalDispositionGainLossAmount =
                System.Convert.ToString((int)
                                        row.IR);
                statement.ForeignRealProperty.ForeignRealPropertyRecord =
                    new ForeignRealPropertyRecordType[temp2];
                int i = 0;
                // The braces make no difference here; the rule is the same as in the other
                // sections, with one record for each nonzero fixed-slot field.
                if (row.UC != 0)
                {
                    statement.ForeignRealProperty.ForeignRealPropertyRecord[i++] =
                        DL(row, DER.Z(366));
                }
                if (row.VC != 0)
                {
                    statement.ForeignRealProperty.ForeignRealPropertyRecord[i++] =
                        DL(row, DER.Z(369));
                }
                if (row.XR != 0)
                {
                    statement.ForeignRealProperty.ForeignRealPropertyRecord[i++] =
                        DL(row, DER.Z(372));
                }
                if (row.KR != 0)
                {
                    statement.ForeignRealProperty.ForeignRealPropertyRecord[i++] =
                        DL(row, DER.Z(1916));
                }

                if (row.NR == 1)
                {
                    foreach (QZQ detail in L.RQ.T1135_AT5.Rows)
                    {
                        if (!detail.KK())
                        {
                            if (PJ(detail.R))
                            {
                                statement.ForeignRealProperty.ForeignRealPropertyRecord[i++] =
                                    DL(detail);
                            }
                        }
                    }
                }
            }

            // The sixth section uses RL, the DER.Z(1939) count and the T1135_AT6 rows gated by
            // row.XF.
            temp2 =
                          GL(row, DER.Z(1939))
                    + GL(row.XF, L.RQ.T1135_AT6);
            if (temp2 != 0)
            {
                statement.OtherForeignProperty = new OtherForeignPropertyType();

                if (row.MD > 1) statement.OtherForeignProperty.OtherForeignPropertyTotalYearEndCostAmount =
                   System.Convert.ToString((int)
                                           row.MD);
                if (row.TD > 1 || row.TD < -1) statement.OtherForeignProperty.OtherForeignPropertyTotalIncomeLossAmount =
                    System.Convert.ToString((int)
                                            row.TD);
                if (row.VD > 1 || row.VD < -1) statement.OtherForeignProperty.OtherForeignPropertyTotalDispositionGainLossAmount =
                System.Convert.ToString((int)
                                        row.VD);
                statement.OtherForeignProperty.OtherForeignPropertyRecord =
                    new OtherForeignPropertyRecordType[temp2];

                // Slot filling follows the same order, so the fixed slots always come before
                // detail rows in the output array.
                int i = 0;
                if (row.CD != 0)
                statement.OtherForeignProperty.OtherForeignPropertyRecord[i++] =
                    RL(row, DER.Z(366));
                if (row.RD != 0)
                statement.OtherForeignProperty.OtherForeignPropertyRecord[i++] =
                    RL(row, DER.Z(369));
                if (row.DD != 0)
                statement.OtherForeignProperty.OtherForeignPropertyRecord[i++] =
                    RL(row, DER.Z(372));
                if (row.FD != 0)
                statement.OtherForeignProperty.OtherForeignPropertyRecord[i++] =
                    RL(row, DER.Z(1916));

                if (row.XF == 1)
                {
                    foreach (CZQ detail in L.RQ.T1135_AT6.Rows)
                    {
                        if (!detail.KK())
                        {
                            if (PJ(detail.R))
                            {
                                statement.OtherForeignProperty.OtherForeignPropertyRecord[i++] =
                                    RL(detail);
                            }
                        }
                    }
                }
            }

            // The seventh section uses QL, the DER.Z(1944) count and the T1135_AT7 rows gated by
            // row.CY. Its first total is a year-end fair market value rather than a cost.
            temp2 =
          GL(row, DER.Z(1944))
        + GL(row.CY, L.RQ.T1135_AT7);
            if (temp2 != 0)
            {
                statement.CanadianHeldForeignProperty = new CanadianHeldForeignPropertyType();

                // The same thresholds apply: the year-end value needs a figure above 1, and the
                // income and disposition totals need one outside -1 to 1.
                if (row.IF > 1) statement.CanadianHeldForeignProperty.CanadianHeldForeignPropertyTotalYearEndFairMarketValueAmount =
                   System.Convert.ToString((int)
                                           row.IF);
                if (row.VF > 1 || row.VF < -1) statement.CanadianHeldForeignProperty.CanadianHeldForeignPropertyTotalIncomeLossAmount =
                    System.Convert.ToString((int)
                                            row.VF);
                if (row.QY > 1 || row.QY < -1) statement.CanadianHeldForeignProperty.CanadianHeldForeignPropertyTotalDispositionGainLossAmount =
                System.Convert.ToString((int)
                                        row.QY);
                statement.CanadianHeldForeignProperty.CanadianHeldForeignPropertyRecord =
                    new CanadianHeldForeignPropertyRecordType[temp2];
                int i = 0;
                if (row.YF != 0)
                statement.CanadianHeldForeignProperty.CanadianHeldForeignPropertyRecord[i++] =
                    QL(row, DER.Z(366));
                if (row.OF != 0)
                statement.CanadianHeldForeignProperty.CanadianHeldForeignPropertyRecord[i++] =
                    QL(row, DER.Z(369));
                if (row.WF != 0)
                statement.CanadianHeldForeignProperty.CanadianHeldForeignPropertyRecord[i++] =
                    QL(row, DER.Z(372));
                if (row.GF != 0)
                statement.CanadianHeldForeignProperty.CanadianHeldForeignPropertyRecord[i++] =
                    QL(row, DER.Z(1916));

                // The RZQ overload of QL builds these detail records; the VKQ overload serves the
                // fixed slots above.
                if (row.CY == 1)
                {
                    foreach (RZQ detail in L.RQ.T1135_AT7.Rows)
                    {
                        if (!detail.KK())
                        {
                            if (PJ(detail.R))
                            {
                                statement.CanadianHeldForeignProperty.CanadianHeldForeignPropertyRecord[i++] =
                                    QL(detail);
                            }
                        }
                    }
                }
            }

            // CertificationDetail is always created. The date is set only when row.GKK() is false
            // and row.EY is exactly 8 characters, and YXK converts it.
            statement.CertificationDetail = new CertificationDetailType();
            if (!row.GKK() && row.EY.Length == 8)
            {
                statement.CertificationDetail.CertificationDate = YXK(row.EY);
                statement.CertificationDetail.CertificationDateSpecified = true;
            }
            // The certifier name is copied from QK.Q and QK.B, so it always equals the taxpayer
            // name written earlier.
            statement.CertificationDetail.CertifierName = new CertifierNameType();
            statement.CertificationDetail.CertifierName.TaxpayerName =
                new CompleteIndividualNameType();
            statement.CertificationDetail.CertifierName.TaxpayerName.FamilyName =     // Last name
                new FamilyName1();
            statement.CertificationDetail.CertifierName.TaxpayerName.FamilyName.Value =
                QK.Q;
            statement.CertificationDetail.CertifierName.TaxpayerName.GivenName =       // First name
                new GivenName1();
            statement.CertificationDetail.CertifierName.TaxpayerName.GivenName.Value =
                QK.B;

            // The preparer name and the certifier phone are each written only when their guard
            // returns false and the text is not empty.
            if (!row.LXK())
            {
                if (row.RY.Length > 0)
                {
                    statement.CertificationDetail.PreparerName = new NameDescription();
                    statement.CertificationDetail.PreparerName.Value = row.RY;
                }
            }
            if (!row.OKK())
            {
                if (row.MY.Length > 0)
                {
                    statement.CertificationDetail.CertifierPhoneNumber = row.MY;
                }
            }

            // The address is DY, then DER.Z(116) and FY when FY is present. The separator is added
            // even when DY is empty, so FY alone yields DER.Z(116) followed by FY. Example: DY "A"
            // and FY "B" give "A" + DER.Z(116) + "B".
            string preparerAddress = "";
            if (!row.UXK())
            {
                if (row.DY.Length > 0)
                    preparerAddress = preparerAddress + row.DY;
            }
            if (!row.XKK())
            {
                if (row.FY.Length > 0)
                    preparerAddress = preparerAddress + DER.Z(116) + row.FY;
            }
            // The preparer's postal code is only attached inside a non-empty address. If both DY
            // and FY are absent, YY is dropped even when it is present.
            if (preparerAddress.Length > 0)                     // Preparer's Address
            {
                statement.CertificationDetail.PreparerAddress =
                    new PreparerAddressType();
                statement.CertificationDetail.PreparerAddress.GlobalAddress =
                    new NameDescription();
                statement.CertificationDetail.PreparerAddress.GlobalAddress.Value = preparerAddress;
                if (!row.ZKK())
                {
                    if (row.YY.Length > 0)           // Prarer's Postal
                    {
                        statement.CertificationDetail.PreparerAddress.GlobalPostalZipCode = row.YY;
                    }
                }
            }
            // The preparer phone does not depend on the address block and has its own guard and
            // emptiness test.
            if (!row.QKK())
            {
                if (row.OY.Length > 0)               // Prarer's Ph #
                {
                    statement.CertificationDetail.PreparerPhoneNumber = row.OY;
                }
            }

            #region OUTPUT
            // The text is serialized in the encoding named by DER.Z(1949), parsed by MXK and
            // passed to ML. A failure in any of these steps prevents a return value.
            try
            {
                string temp6 = DER.Z(1949);
                string temp5 = BL(statement, System.Text.Encoding.GetEncoding(temp6));
                // convert object XML to string

                XmlDocument document = MXK(temp5);
                ML(document);

                // The caller receives the string produced by BL, not the parsed document.
                return temp5;
            }
            catch (Exception ex)
            {
                // Every failure becomes a plain Exception whose message is DER.Z(1960) followed by
                // the original message; the original exception is not attached as an inner
                // exception.
                throw new Exception(DER.Z(1960) + ex.Message);
            }
            #endregion
        }
        #endregion network functions

        #region one T1135XML global functions
        /// <summary>
        /// Serializes any object with XmlSerializer using six fixed prefix-to-namespace pairs and
        /// eight-character indentation. It returns the bytes written to a MemoryStream, decoded
        /// with the same encoding Z that the writer was given.
        /// </summary>
        public static string BL(object K, Encoding Z)
        // convert object XML to string
        {
            try
            {
                // Each Add call maps a prefix, the first constant, to a namespace URI, the second
                // constant. The serializer uses these prefixes in place of generated ones.
                XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
                namespaces.Add(DER.Z(1979), DER.Z(1988));
                namespaces.Add(DER.Z(2071), DER.Z(2080));
                namespaces.Add(DER.Z(2173), DER.Z(2180));
                namespaces.Add(DER.Z(2261), DER.Z(2272));
                namespaces.Add(DER.Z(2367), DER.Z(2374));
                namespaces.Add(DER.Z(2447), DER.Z(2454));
                string xml = null;
                MemoryStream stream = new MemoryStream();
                // A new serializer is created for the runtime type of K on every call, so a null K
                // fails here.
                XmlSerializer serializer = new XmlSerializer(K.GetType());
                MMR writer = new MMR(stream, Z);
                writer.Formatting = Formatting.Indented;
                writer.Indentation = 8;
                serializer.Serialize(writer, K, namespaces);

                // The stream is read back through writer.BaseStream. ToArray copies the whole
                // buffer no matter where the position is, and Z decodes it, so the text matches
                // the bytes the writer produced.
                stream = (MemoryStream)writer.BaseStream;
                xml = Z.GetString(stream.ToArray());
                return xml;
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion one T1135XML global functions

        #region one T1135XML sub-structure

        #region CanadianHeldForeignProperty  33
        /// <summary>
        /// Builds one fixed-slot record from the main row, where Z is the slot suffix appended to
        /// every field key. Text comes from SJ on K; amounts come from HJ on the T1135 table, not
        /// from K. Example: Z = DER.Z(369) reads the keys DER.Z(2537) + Z, DER.Z(2548) + Z and so
        /// on.
        /// </summary>
        private CanadianHeldForeignPropertyRecordType QL(VKQ K, string Z)
        {
            CanadianHeldForeignPropertyRecordType record =
                new CanadianHeldForeignPropertyRecordType();

            // 31 Securities dealer or trust company name
            string text = SJ(K, DER.Z(2537) + Z);
            // The dealer name element is created only for non-empty text, so an empty lookup
            // leaves it null and absent.
            if (text.Length > 0)
            {
                record.CanadianHeldForeignPropertySecurityDealerTrustCompanyName =
                    new NameDescription();
                record.CanadianHeldForeignPropertySecurityDealerTrustCompanyName.Value =
                    text;
            }

            // 32Country code
            text = SJ(K, DER.Z(2548) + Z);
            // The country code follows the same rule and is assigned only when the text is
            // non-empty.
            if (text.Length > 0)
            {
                record.CanadianHeldForeignPropertyCountryCode = text;
            }

            //33	Maximum yearly fair-market value amount
            record.CanadianHeldForeignPropertyMaximumYearlyFairMarketValueAmount =
                System.Convert.ToString((int)HJ(L.RQ.T1135, DER.Z(2559) + Z));

            //34	Year-end fair-market value amount
            int amount = (int)HJ(L.RQ.T1135, DER.Z(2570) + Z);
            // A zero year-end value is left out, unlike the maximum value above, which is always
            // written and becomes "0" when zero.
            if (amount != 0)
            {
                record.CanadianHeldForeignPropertyYearEndFairMarketValueAmount =
                    System.Convert.ToString(amount);
            }

            //35	Income (loss) amount       
            amount = (int)HJ(L.RQ.T1135, DER.Z(2581) + Z);
            // The income amount is emitted only when nonzero. Negative values pass through as text
            // with a minus sign.
            if (amount != 0)
            {
                record.CanadianHeldForeignPropertyIncomeLossAmount =
                    System.Convert.ToString(amount);
            }

            //36	Disposition gain (loss) amount
            amount = (int)HJ(L.RQ.T1135, DER.Z(2592) + Z);
            // The disposition amount uses the same nonzero rule. The zero test runs after the int
            // cast, so it checks the truncated value.
            if (amount != 0)
            {
                record.CanadianHeldForeignPropertyDispositionGainLossAmount =
                    System.Convert.ToString(amount);
            }
            return record;
        }

        /// <summary>
        /// Builds a detail record for the same section from an RZQ row, reading every value from K
        /// itself. When a guard call such as K.L(), K.V(), K.BK(), K.CK() or K.DK() returns true,
        /// an empty string or zero is used in place of the stored value. The emit rules match the
        /// VKQ overload.
        /// </summary>
        private CanadianHeldForeignPropertyRecordType QL(RZQ K)
        {
            CanadianHeldForeignPropertyRecordType record =
                new CanadianHeldForeignPropertyRecordType();

            // 31 Securities dealer or trust company name
            string text;
            // A true K.L() yields empty text, which then suppresses the dealer name just as an
            // empty stored value would.
            if (!K.L()) text = K.Q; else text = "";
            if (text.Length > 0)
            {
                record.CanadianHeldForeignPropertySecurityDealerTrustCompanyName =
                    new NameDescription();
                record.CanadianHeldForeignPropertySecurityDealerTrustCompanyName.Value =
                    text;
            }

            // 32Country code
            if (!K.V()) text = K.C; else text = "";
            if (text.Length > 0)
            {
                record.CanadianHeldForeignPropertyCountryCode = text;
            }

            //33	Maximum yearly fair-market value amount
            record.CanadianHeldForeignPropertyMaximumYearlyFairMarketValueAmount =
                System.Convert.ToString((int)K.R);

            //34	Year-end fair-market value amount
            int amount;
            // A true K.BK() forces 0, which omits the year-end value exactly like a stored zero.
            // The maximum value K.R above is read with no guard and always written.
            if (!K.BK()) amount = (int)K.D; else amount = 0;
            if (amount != 0)
            {
                record.CanadianHeldForeignPropertyYearEndFairMarketValueAmount =
                    System.Convert.ToString(amount);
            }

            //35	Income (loss) amount
            if (!K.CK()) amount = (int)K.O; else amount = 0;
            if (amount != 0)
            {
                record.CanadianHeldForeignPropertyIncomeLossAmount =
                    System.Convert.ToString(amount);
            }

            //36	Disposition gain (loss) amount
            if (!K.DK()) amount = (int)K.W; else amount = 0;
            if (amount != 0)
            {
                record.CanadianHeldForeignPropertyDispositionGainLossAmount =
                    System.Convert.ToString(amount);
            }
            // Elements that were never assigned stay null and are left out when BL serializes the
            // statement.
            return record;
        }
        #endregion CanadianHeldForeignProperty  33
        #endregion one T1135XML sub-structure
        #endregion Required functions
    }
}
