/*
 * Runs a long series of consistency checks over the return data reached through L, QK, CK, XK, AK
 * and other members of this partial class, and appends one message built by WPC for each rule that
 * fails. LS picks the target collection once, from CI or FI by its flag, and every check adds to
 * that same collection, so messages appear in the order the checks run. When L.TZ is set, the
 * method returns after the shared checks. Otherwise it goes on to copy the CI messages of forms
 * fetched through L.HR and runs the later checks that relate those forms, T2017 and the T5, T3 and
 * T5013 slips.
 */
using ZenleRex.TaxEngine2014.TaxDataRep;
using System;
using System.Collections.Specialized;
using System.Data;

namespace A
{
    abstract public partial class DSB : RSB
    {
        /// <summary>
        /// Returns whichever collection it chose at the start, with messages appended. A false
        /// isTixable picks CI and also enables the check further down that compares the QK value
        /// under DER.Z(4390) with QK.CK. A true isTixable picks FI.
        /// </summary>
        public StringCollection LS(bool isTixable)
        {
            StringCollection errors;

            if (!isTixable)
                errors = CI;
            else
                errors = FI;

            // L.TZ is copied here and the copy guards the CK.WK, CK.GK and DER.Z(3840) checks near
            // the end. Several other checks, and the early return, read L.TZ directly.
            bool isFL = L.TZ;

            string dateString = QK.FK;
            // The text is read as yyyyMMdd. For example, "20140231" gives y = 2014, m = 2 and d =
            // 31. February 2014 has 28 days, so YPC.ZK is added. Text of any other length skips
            // this check.
            if (dateString.Length == 8)
            {
                int m = Convert.ToInt32(dateString.Substring(4, 2));
                int d = Convert.ToInt32(dateString.Substring(6, 2));
                int y = Convert.ToInt32(dateString.Substring(0, 4));

                if (d > DateTime.DaysInMonth(y, m))
                {
                    errors.Add(WPC.W(YPC.ZK));
                }
            }

            if (JU)
            {
                string name = SJ((DataRow)QK, DER.Z(546));
                if (!name.StartsWith(DER.Z(3044)))
                {
                    if (NJ(QK.BZ))
                        errors.Add(WPC.W(YPC.HQ));
                }

                // The tolerance test below runs only when the text SJ returns for this pair has at
                // least four characters.
                if (SJ(DER.Z(799), DER.Z(3047)).Length >= 4)
                {
                    // QK.BZ passes when it lies within half a unit of CK.YB + CK.OB. With a sum of
                    // 100.00, values from 99.50 to 100.50 pass, while 100.51 or 99.49 add YPC.Q.
                    if (QK.BZ < CK.YB + CK.OB - 0.5 || QK.BZ > CK.YB + CK.OB + 0.5)
                        errors.Add(WPC.W(YPC.Q));
                }
            }

            if (L.UZ)
            {
                // The test is strictly greater than 5000. For example, XK.LZ of 3000 plus 2500
                // from L.XB.SC gives 5500 and adds YPC.SE, while 3000 plus 2000 gives 5000 and
                // passes.
                if (XK.LZ + L.XB.SC(DER.Z(3066), DER.Z(3095)) > 5000)
                    errors.Add(WPC.W(YPC.SE));

                if (XV((DataRow)XK, DER.Z(3110)))
                {
                    // line27 adds up the DER.Z(3129) amounts from this return's user worksheet and
                    // from the worksheet reached through L.XB, so both sides are compared against
                    // one combined figure.
                    double line27 = EU((DataTable)L.RQ.UserFedWorkSheet, DER.Z(3129))
                                  + L.XB.DR((DataTable)L.XB.RQ.UserFedWorkSheet, DER.Z(3129));

                    double line10 = XK.ZB;
                    double line11 = L.XB.SC(DER.Z(3066), DER.Z(3148));
                    double results = line10 + line11;
                    double variance = results - line27;

                    // The combined worksheet figure may differ from line10 + line11 by at most one
                    // unit either way. For example, 400 + 250 = 650 against line27 of 648.50 gives
                    // a variance of 1.50, which fails. The message carries line27 formatted by
                    // DER.Z(3163), and it is left out when NJ(results) holds.
                    if (variance < -1 || variance > 1)
                    {
                        if (!NJ(results))
                        {
                            errors.Add(WPC.M(YPC.IE, String.Format(DER.Z(3163), line27)));
                        }
                    }
                }
            }

            if (L.UZ)
            {
                int workSheetIndex = L.VZ;

                // A value of -1 from L.VZ means there is no worksheet index, so the filingDebt
                // lookup and its check are skipped.
                if (workSheetIndex != -1)
                {
                    double filingDebt = L.SC(workSheetIndex, DER.Z(3180), DER.Z(3207));
                    if (TJ(ZK.DK))
                    {
                        if (TJ(filingDebt))
                        {
                            errors.Add(WPC.W(YPC.HT));
                        }
                    }
                }
            }

            StringCollection invalidNumbers = new StringCollection();
            // These are the ten strings refused as numbers in the two ten-character checks that
            // follow.
            invalidNumbers.AddRange(new string[]
            {
                DER.Z(510), DER.Z(3222), DER.Z(3243), DER.Z(3264), DER.Z(3285),
                DER.Z(3306), DER.Z(3327), DER.Z(3348), DER.Z(3369), DER.Z(3390)
            });

            long parsedNumber = 0;
            string number = SJ((DataRow)QK, DER.Z(472));
            // Only values of exactly ten characters are tested. Such a value fails if
            // long.TryParse rejects it or if it matches one of the listed strings. Empty values
            // and values of any other length pass. parsedNumber receives the parse result and is
            // overwritten by the next check.
            if (number.Length == 10)
            {
                if (!long.TryParse(number, out parsedNumber) || invalidNumbers.Contains(number))
                    errors.Add(WPC.W(YPC.A));
            }

            number = SJ((DataRow)QK, DER.Z(491));
            // Applies the same rule as above to the DER.Z(491) value, adding YPC.S instead of
            // YPC.A.
            if (number.Length == 10)
            {
                if (!long.TryParse(number, out parsedNumber) || invalidNumbers.Contains(number))
                    errors.Add(WPC.W(YPC.S));
            }

            // fullName is only tested for emptiness, so it acts as a flag for whether any name
            // part is present.
            string fullName = "";
            if (SJ((DataRow)QK, DER.Z(3411)).Length != 0)
                fullName = SJ((DataRow)QK, DER.Z(3411));

            // QK.M counts only together with QK.S. For example, M "A" with S "B" appends "AB". S
            // alone appends "B". M without S appends nothing, because the else branch is reached
            // only when the outer test fails.
            if (!QK.KQ() && QK.M.Length > 0)
            {
                if (!QK.CQ() && QK.S.Length > 0)
                {
                    fullName += QK.M;
                    fullName += QK.S;
                }
            }
            else if (!QK.CQ() && QK.S.Length > 0)
            {
                fullName += QK.S;
            }

            if (!QK.WQ() && QK.U.Length != 0)
                fullName += NV(QK.U);

            if (!QK.SQ() && QK.KK.Length != 0)
                fullName += NV(QK.KK);

            if (string.IsNullOrEmpty(fullName))
                errors.Add(WPC.W(YPC.N));

            if (string.IsNullOrEmpty(QK.ZK))
                errors.Add(WPC.W(YPC.L));

            // QK.QK must be non-empty, exactly six characters and accepted by RU. Only then is it
            // matched against QK.BK with DU, so at most one of YPC.U and YPC.HN is added.
            if (string.IsNullOrEmpty(QK.QK) || QK.QK.Length != 6 || !RU(QK.QK))
                errors.Add(WPC.W(YPC.U));
            else if (!DU(QK.BK, QK.QK))
                errors.Add(WPC.W(YPC.HN));

            // Both tests compare against CK.Q. With R = 120, C = 10 and Q = 100, both XT and KT
            // are added. With R = 95 and C = 10, only KT is added.
            if (CK.R > CK.Q)
                errors.Add(WPC.W(YPC.XT));

            if (CK.R + CK.C > CK.Q)
                errors.Add(WPC.W(YPC.KT));

            if (TJ(CK.V))
            {
                // The casts to int cut off the fractional part toward zero, so 100.9 against 100.2
                // compares as 100 against 100 and passes.
                if ((int)CK.V > (int)HJ(DER.Z(3422), DER.Z(3429)))
                    errors.Add(WPC.W(YPC.NI));

                if ((int)CK.N != 0)
                    errors.Add(WPC.W(YPC.JI));

                if ((int)CK.V > (int)CK.S)
                    errors.Add(WPC.W(YPC.UI));

                if (QK.IK.Equals(DER.Z(366)) || QK.IK.Equals(DER.Z(369)))
                    errors.Add(WPC.W(YPC.VI));
            }

            if (PJ(XK.PK) || PJ(YK.N))
            {
                OVB assets = L.RQ.FS5.Rows[U] as OVB;

                if (!assets.OZ() && !assets.FZ() && assets.M.Length != 0 && assets.W.Length != 0)
                {
                    // The index YJ returns is reduced by one before it is passed as the index
                    // argument to HJ and SJ.
                    int assetIndex = YJ(assets.M, assets.W);
                    double amount = HJ(DER.Z(3442), DER.Z(3461), assetIndex - 1);
                    // This range treats amounts from -0.001 up to, but not including, 0.01 as
                    // empty. For example, 0.005 enters the description check, while 0.01 and
                    // -0.002 do not.
                    if (amount < 0.01 && amount > -0.001)
                    {
                        string description = SJ(DER.Z(3442), DER.Z(3468), assetIndex - 1);
                        if (!description.StartsWith(DER.Z(3044)))
                            errors.Add(WPC.W(YPC.LZ));
                    }
                }
            }

            // OV() is evaluated separately under L.TZ, L.HZ and NGR.AK, and each flag adds a
            // different message.
            if (L.TZ && OV())
                errors.Add(WPC.W(YPC.MW));

            if (L.HZ)
            {
                if (OV())
                    errors.Add(WPC.W(YPC.GW));

                if (!NJ(ZK.DK))
                {
                    // The date is assumed to be yyyyMMdd here; a value of any other length is read
                    // as month 0 and so is reported.
                    dateString = QK.MK;
                    int month = dateString.Length == 8 ? Convert.ToInt32(dateString.Substring(4, 2)) : 0;
                    int day = dateString.Length == 8 ? Convert.ToInt32(dateString.Substring(6, 2)) : 0;

                    // The date passes when it falls in June on the 30th or in any later month. For
                    // example, 20140630 and 20140701 pass, while 20140629 and 20140315 add YPC.WW.
                    if (month < 6 || (month == 6 && day != 30))
                        errors.Add(WPC.W(YPC.WW));
                }
            }

            YKQ venture = L.RQ.RC269.Rows[U] as YKQ;
            // venture.Q and venture.A must both satisfy JJ or both fail it, and A may not exceed
            // Q. Any one of these three conditions adds YPC.RE, and the message is added only
            // once.
            if ((JJ(venture.Q) && !JJ(venture.A))
                || (!JJ(venture.Q) && JJ(venture.A))
                || venture.A > venture.Q)
            {
                errors.Add(WPC.W(YPC.RE));
            }

            if (JJ(venture.V))
            {
                if (venture.A > venture.S || !JJ(venture.N))
                    errors.Add(WPC.W(YPC.DE));
            }

            // The same message code FE is added with two different argument strings, so the text
            // tells apart a V-based failure from an RK-based one.
            if (!JJ(venture.V) && JJ(venture.A) && JJ(venture.N))
                errors.Add(WPC.M(YPC.FE, DER.Z(3481)));

            if (!JJ(venture.RK) && JJ(venture.A) && JJ(venture.N))
                errors.Add(WPC.M(YPC.FE, DER.Z(3490)));

            FKQ partnership = L.RQ.RC268.Rows[U] as FKQ;
            if (!JJ(partnership.ZK) && JJ(partnership.C))
                errors.Add(WPC.W(YPC.GE));

            DKQ business = L.RQ.RC267.Rows[U] as DKQ;
            // business.C and business.R must agree on JJ. If exactly one of them satisfies it,
            // YPC.YE is added.
            if ((!JJ(business.C) && JJ(business.R)) || (JJ(business.C) && !JJ(business.R)))
                errors.Add(WPC.W(YPC.YE));

            if (!JJ(business.W) && JJ(business.C))
                errors.Add(WPC.W(YPC.WE));

            OKQ rc310 = L.RQ.RC310.Rows[U] as OKQ;
            if (rc310.Q > HJ((DataTable)L.RQ.T1212, DER.Z(3499)))
                errors.Add(WPC.W(YPC.YA));

            if (TJ(rc310.R) && NJ(rc310.Q))
                errors.Add(WPC.W(YPC.OA));

            PBQ t626 = L.RQ.T626.Rows[U] as PBQ;
            if (PJ(t626.WK))
            {
                if (t626.N > CK.Q + CK.D)
                    errors.Add(WPC.W(YPC.BP));

                // Once any of Q, N or WK is set, all three are required. The following block
                // demands the same whenever t626.CK is positive.
                if (t626.Q != 0 || TJ(t626.N) || TJ(t626.WK))
                {
                    if (t626.Q == 0 || NJ(t626.N) || NJ(t626.WK))
                        errors.Add(WPC.W(YPC.QP));
                }

                if (t626.CK > 0)
                {
                    if (t626.Q == 0 || NJ(t626.N) || NJ(t626.WK))
                        errors.Add(WPC.W(YPC.RP));
                }
            }

            FVB fs13 = L.RQ.FS13.Rows[U] as FVB;
            if (fs13.D > CK.Q)
                errors.Add(WPC.W(YPC.WA));

            if (fs13.O > AK.HZ)
                errors.Add(WPC.W(YPC.GA));

            // Six CK amounts are added together so that the fs13 check below can test whether they
            // are all absent at once, through NJ on the sum.
            double totalIncome = 0;
            totalIncome += CK.ZK;
            totalIncome += CK.AK;
            totalIncome += CK.PK;
            totalIncome += CK.JK;
            totalIncome += CK.VK;
            totalIncome += CK.BZ;

            if (TJ(fs13.C) && NJ(totalIncome))
            {
                if (!(fs13.S > 1))
                    errors.Add(WPC.W(YPC.EA));
            }

            WBQ t2209 = L.RQ.T2209.Rows[U] as WBQ;
            bool noMismatch = true;
            string caption = DER.Z(3510);
            // caption is the text passed into this group's messages, and the second group picks
            // its own caption in the same way.
            if (NGR.D == YGR.Z)
                caption = DER.Z(3535);

            // Each of the three field pairs is tested with the first set and the second empty. Any
            // such pair adds YPC.BO. The next test covers the reverse case and adds YPC.QO.
            if ((TJ(t2209.TK) && NJ(t2209.IK))
                || (TJ(t2209.JK) && NJ(t2209.NK))
                || (TJ(t2209.XZ) && NJ(t2209.VK)))
            {
                errors.Add(WPC.A(YPC.BO, DER.Z(3586), caption));
                noMismatch = false;
            }

            if ((NJ(t2209.TK) && TJ(t2209.IK))
                || (NJ(t2209.JK) && TJ(t2209.NK))
                || (NJ(t2209.XZ) && TJ(t2209.VK)))
            {
                errors.Add(WPC.A(YPC.QO, DER.Z(3586), caption));
                noMismatch = false;
            }

            // A non-empty VK adds its own YPC.BO message, using VK in place of the DER.Z(3586)
            // text.
            if (VK.Length != 0)
                errors.Add(WPC.A(YPC.BO, VK, caption));

            // HL is called for five slip tables and the non-empty results are joined, so at most
            // one YPC.RO message lists every slip it reports.
            string slipList = "";
            string slipText = HL(L.RQ.UserT3, DER.Z(3597), DER.Z(3610), DER.Z(3623));
            if (slipText.Length > 0)
                slipList += slipText;

            slipText = HL(L.RQ.UserT3, DER.Z(3628), DER.Z(3610), DER.Z(3623));
            if (slipText.Length > 0)
                slipList += slipText;

            slipText = HL(L.RQ.T5, DER.Z(3645), DER.Z(3658), DER.Z(3671));
            if (slipText.Length > 0)
                slipList += slipText;

            slipText = HL(L.RQ.UserT4PS, DER.Z(3676), DER.Z(3689), DER.Z(3702));
            if (slipText.Length > 0)
                slipList += slipText;

            slipText = HL(L.RQ.T5013, DER.Z(3711), DER.Z(1073), DER.Z(29));
            if (slipText.Length > 0)
                slipList += slipText;

            if (slipList.Length > 0)
                errors.Add(WPC.A(YPC.RO, caption, slipList));

            // noMismatch is reset here, so only the second pair group decides whether the total
            // check below runs.
            noMismatch = true;
            caption = DER.Z(3724);
            if (NGR.D == YGR.Z)
                caption = DER.Z(3741);

            if ((TJ(t2209.SZ) && NJ(t2209.HZ))
                || (TJ(t2209.TZ) && NJ(t2209.IZ))
                || (TJ(t2209.NZ) && NJ(t2209.PZ)))
            {
                errors.Add(WPC.A(YPC.BO, DER.Z(3586), caption));
                noMismatch = false;
            }

            if ((NJ(t2209.SZ) && TJ(t2209.HZ))
                || (NJ(t2209.TZ) && TJ(t2209.IZ))
                || (NJ(t2209.NZ) && TJ(t2209.PZ)))
            {
                errors.Add(WPC.A(YPC.QO, DER.Z(3586), caption));
                noMismatch = false;
            }

            if (VK.Length != 0)
                errors.Add(WPC.A(YPC.BO, VK, caption));

            // totalA and totalB add up three t2209 amounts each.
            double totalA = t2209.LZ + t2209.UZ + t2209.XB;
            double totalB = t2209.JZ + t2209.VZ + t2209.KB;
            if (noMismatch)
            {
                // The message needs either totalA and S both failing UJ against A, or totalB
                // failing UJ against M. A t2209.A that truncates to zero, such as 0.75, suppresses
                // it.
                if ((!UJ(totalA, t2209.A) && !UJ(t2209.S, t2209.A)) || !UJ(totalB, t2209.M))
                {
                    if ((int)t2209.A != 0)
                        errors.Add(WPC.M(YPC.CO, caption));
                }
            }

            if (AK.CK == 1 && AK.MK == 1)
                errors.Add(WPC.W(YPC.JO));

            if ((int)NGR.HK != 0)
            {
                bool hasAmount = TJ(HJ(DER.Z(310), DER.Z(319)));
                string code = SJ(DER.Z(3784), DER.Z(3803));
                // A two-character code other than DER.Z(569) counts as another code. Codes of
                // other lengths, including empty, do not.
                bool isOtherCode = code.Length == 2 && !code.Equals(DER.Z(569));

                if (isOtherCode)
                {
                    if (L.TZ)
                        errors.Add(WPC.W(YPC.HG));

                    if (L.HZ)
                        errors.Add(WPC.W(YPC.SG));
                }

                if (hasAmount)
                {
                    if (NGR.R == null || NGR.R.L.Length != 8)
                        errors.Add(WPC.W(YPC.IG));

                    // The three parts must be exactly 4, 2 and 2 characters long, and any wrong
                    // length adds YPC.TG once.
                    if (SJ(DER.Z(310), DER.Z(1429)).Length != 4
                        || SJ(DER.Z(310), DER.Z(1442)).Length != 2
                        || SJ(DER.Z(310), DER.Z(1455)).Length != 2)
                    {
                        errors.Add(WPC.W(YPC.TG));
                    }
                }
            }

            if (L.UZ)
            {
                double higherLimit = 0;
                double lowerLimit = 0;

                // The limits grow with each qualifying dependant. A dependant with WZ() true or a
                // birth date not eight characters long adds nothing.
                foreach (DataRow row in L.RQ.Dependant.Rows)
                {
                    KVB dependant = row as KVB;

                    if (!dependant.WZ() && dependant.C.Length == 8)
                    {
                        int birthYear = Convert.ToInt32(dependant.C.Substring(0, 4));

                        // Take RMR.Z as 2014. A dependant born in 1996 (difference 18) who meets
                        // the VZ/S test adds 1500 and 1000. One born in 1998 who fails that test
                        // falls to the second branch: the difference of 16 adds 1000 and 500. One
                        // born in 1997 who fails it adds nothing.
                        if (!dependant.VZ() && dependant.S.Equals(DER.Z(369)) && RMR.Z - birthYear <= 18)
                        {
                            higherLimit += 1500;
                            lowerLimit += 1000;
                        }
                        else if (RMR.Z - birthYear <= 16)
                        {
                            higherLimit += 1000;
                            lowerLimit += 500;
                        }
                    }
                }

                double higherClaim = L.SC(L.VZ, DER.Z(3066), DER.Z(3810));
                // The claim for this return plus XK.NZ must not exceed the summed limit. With two
                // dependants of 1000 each, 2000 is allowed and 2000.01 adds YPC.IO.
                if (higherClaim + XK.NZ > higherLimit)
                    errors.Add(WPC.W(YPC.IO));

                double lowerClaim = L.SC(L.VZ, DER.Z(3066), DER.Z(3825));
                if (lowerClaim + XK.SQ > lowerLimit)
                    errors.Add(WPC.W(YPC.TO));
            }

            if (NGR.AK)
            {
                if (OV())
                    errors.Add(WPC.W(YPC.YF));
            }

            if (QK.KR())
                errors.Add(WPC.W(YPC.WB));

            if (CK.KQ())
                errors.Add(WPC.W(YPC.GB));

            // OJ() is called twice here. A result of 0 or anything above 120 adds YPC.KO.
            if (OJ() == 0 || OJ() > 120)
                errors.Add(WPC.W(YPC.KO));

            if (XV((DataRow)AK, DER.Z(3840)))
            {
                if (NJ(ZK.TK))
                    errors.Add(WPC.W(YPC.IQ));
            }

            if (ZU(CK.C, CK.Q))
                errors.Add(WPC.W(YPC.TQ));

            // The message is added when the AK values under DER.Z(3870) and DER.Z(1040) both
            // differ from DER.Z(390). The same pairing of tests appears again further down for the
            // DER.Z(3946) value.
            if (SJ(DER.Z(799), DER.Z(3849)).Equals(DER.Z(390)))
            {
                if (!SJ((DataRow)AK, DER.Z(3870)).Equals(DER.Z(390))
                    && !SJ((DataRow)AK, DER.Z(1040)).Equals(DER.Z(390)))
                {
                    errors.Add(WPC.W(YPC.NQ));
                }
            }

            if (PJ(HJ(DER.Z(3422), DER.Z(3885))) && PJ(HJ(DER.Z(3422), DER.Z(3896))))
                errors.Add(WPC.W(YPC.JQ));

            // When the election amount is nonzero, either CK.W meeting JJ or AK.KQ being zero adds
            // YPC.PD.
            if (IJ(DER.Z(3907), DER.Z(3914)) != 0)
            {
                if (JJ(CK.W) || AK.KQ == 0)
                    errors.Add(WPC.W(YPC.PD));
            }

            int age = OJ();
            if (age >= 65 && age < 70)
            {
                bool isAllowed = OU;
                MVB pension = L.RQ.FS8.Rows[U] as MVB;

                // startYear defaults to RMR.Z and is set to 0 when the year text does not parse.
                // Either way, startedEarlier is false for those cases, because it needs startYear
                // below RMR.Z and at least 2012.
                int startYear = RMR.Z;
                if (!pension.UB() && pension.ZK.Length == 8)
                {
                    if (!int.TryParse(pension.ZK.Substring(0, 4), out startYear))
                        startYear = 0;
                }

                // startedThisYear and endedThisYear compare year text with RMR.B, while
                // startedEarlier compares the parsed year with RMR.Z. For example, with RMR.Z
                // 2014, a start of 20120501 gives startedEarlier true and a start of 20111231
                // gives false.
                bool startedThisYear = !pension.UB() && pension.ZK.Length == 8
                    && pension.ZK.Substring(0, 4).Equals(RMR.B);

                bool endedThisYear = !pension.XQ() && pension.BK.Length == 8
                    && pension.BK.Substring(0, 4).Equals(RMR.B);

                bool startedEarlier = !pension.UB() && pension.ZK.Length == 8
                    && startYear >= 2012 && startYear < RMR.Z;

                if (startedThisYear && endedThisYear)
                    errors.Add(WPC.W(YPC.KF));

                if (!WI.Equals(DER.Z(1097)))
                {
                    // The two IJ values are read once and reused by the four election checks that
                    // follow.
                    int firstElection = IJ(DER.Z(3907), DER.Z(3914));
                    if (!isAllowed && firstElection != 0)
                        errors.Add(WPC.W(YPC.ND));

                    int secondElection = IJ(DER.Z(3907), DER.Z(3923));
                    if (!isAllowed && secondElection != 0)
                        errors.Add(WPC.W(YPC.JD));

                    if (startedEarlier && !endedThisYear && secondElection != 0)
                        errors.Add(WPC.W(YPC.UD));

                    if (secondElection != 0 && firstElection != 0)
                        errors.Add(WPC.W(YPC.VD));

                    // Values above 12 add YPC.XF, and its argument tells which of the two fields
                    // failed.
                    if (pension.U > 12)
                        errors.Add(WPC.M(YPC.XF, DER.Z(3932)));

                    if (pension.XK > 12)
                        errors.Add(WPC.M(YPC.XF, DER.Z(3939)));

                    // When AK.YZ is 5, a start this year, or an end this year with NJ(AK.JB), adds
                    // YPC.ZF.
                    if (AK.YZ == 5)
                    {
                        if (startedThisYear || (endedThisYear && NJ(AK.JB)))
                            errors.Add(WPC.W(YPC.ZF));
                    }

                    // An end date of eight characters whose year text differs from RMR.B adds
                    // YPC.BF.
                    if (!pension.XQ() && pension.BK.Length == 8
                        && !pension.BK.Substring(0, 4).Equals(RMR.B))
                    {
                        errors.Add(WPC.W(YPC.BF));
                    }

                    if (!startedThisYear && firstElection != 0)
                    {
                        bool found = false;
                        DataTable slipTable = L.YQ(DER.Z(1068));

                        if (slipTable != null)
                        {
                            // A row that throws is skipped by the empty catch and the loop goes
                            // on, so found reflects only the rows read without error.
                            for (int i = 0; i < slipTable.Rows.Count; i++)
                            {
                                try
                                {
                                    EBQ slip = slipTable.Rows[i] as EBQ;
                                    if (slip != null)
                                    {
                                        // A slip counts when R or S is both present and TJ, and
                                        // either SZ() is true or GU of its C differs from
                                        // DER.Z(1097).
                                        if ((!slip.TZ() && TJ(slip.R)) || (!slip.CB() && TJ(slip.S)))
                                        {
                                            if (slip.SZ() || !GU(slip.C).Equals(DER.Z(1097)))
                                                found = true;
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }

                        if (found)
                            errors.Add(WPC.W(YPC.QF));
                    }
                }
            }

            if (!SJ(DER.Z(3422), DER.Z(3946)).Equals(""))
            {
                if (!SJ((DataRow)AK, DER.Z(3870)).Equals(DER.Z(390))
                    && !SJ((DataRow)AK, DER.Z(1040)).Equals(DER.Z(390)))
                {
                    errors.Add(WPC.W(YPC.LQ));
                }
            }

            // The 6 passed to HJ is an index argument, as with the assetIndex lookups above.
            if (TJ(HJ(DER.Z(3961), DER.Z(3976))) && NJ(HJ(DER.Z(40), DER.Z(3989), 6)))
                errors.Add(WPC.W(YPC.UQ));

            if (XK.JK + XK.XZ > 22)
                errors.Add(WPC.W(YPC.YO));

            if (TJ(EU(DER.Z(29), DER.Z(4000))) && NJ(CK.ZK) && NJ(CK.QK))
                errors.Add(WPC.W(YPC.JG));

            // Each negative amount adds YPC.XP with its own pair of strings, so one message can
            // appear several times with different text.
            if (EU(DER.Z(29), DER.Z(4000)) < 0)
                errors.Add(WPC.A(YPC.XP, DER.Z(4013), DER.Z(29)));

            if (EU(DER.Z(4018), DER.Z(4037)) < 0)
                errors.Add(WPC.A(YPC.XP, DER.Z(4050), DER.Z(4055)));

            if (EU(DER.Z(4066), DER.Z(4087)) < 0)
                errors.Add(WPC.A(YPC.XP, DER.Z(4100), DER.Z(4105)));

            if (EU(DER.Z(4122), DER.Z(4087)) < 0)
                errors.Add(WPC.A(YPC.XP, DER.Z(4100), DER.Z(3623)));

            if (CK.D < 0)
                errors.Add(WPC.A(YPC.DZ, DER.Z(4135), DER.Z(4142)));

            if (CK.HK < 0)
                errors.Add(WPC.A(YPC.DZ, DER.Z(4161), DER.Z(4142)));

            DataTable checks = WV();

            // Rows whose DER.Z(4168) column is empty are skipped. Of the rest, only the two check
            // types named below are evaluated, and any other type is ignored.
            foreach (DataRow check in checks.Rows)
            {
                if (check[DER.Z(4168)].ToString().Length == 0)
                    continue;

                string checkType = check[DER.Z(4175)].ToString();
                bool isNonZeroCheck = checkType == DER.Z(4184);
                bool isFilledCheck = checkType == DER.Z(4187);

                if (!isNonZeroCheck && !isFilledCheck)
                    continue;

                double amount;
                // The DER.Z(4194) column decides whether EU or HJ reads the amount. The value is
                // then rounded to two decimals before being tested.
                if (check[DER.Z(4194)].Equals(DER.Z(4215)))
                {
                    amount = EU(check[DER.Z(4224)].ToString(), check[DER.Z(4168)].ToString());
                }
                else
                {
                    amount = HJ(check[DER.Z(4224)].ToString(), check[DER.Z(4168)].ToString());
                }
                amount = Math.Round(amount, 2);

                string checkCaption = check[DER.Z(4235)].ToString();

                if (isNonZeroCheck)
                {
                    // The int cast cuts off the fraction first. So -0.75 becomes 0 and passes,
                    // while -1.25 becomes -1 and adds YPC.FZ unless QXK accepts the caption.
                    if ((int)amount != 0 && amount < 0 && !QXK(checkCaption))
                        errors.Add(WPC.M(YPC.FZ, checkCaption));
                }
                else
                {
                    // The filled check looks at the rounded amount itself, so -0.75 fails here
                    // when TJ holds for it, unless QXK accepts the caption.
                    if (TJ(amount) && amount < 0)
                    {
                        if (!QXK(checkCaption))
                            errors.Add(WPC.M(YPC.FZ, checkCaption));
                    }
                }
            }

            if (isFL)
            {
                if (TJ(CK.WK))
                    errors.Add(WPC.W(YPC.GG));

                if (TJ(CK.GK))
                    errors.Add(WPC.W(YPC.MG));

                if (XV((DataRow)AK, DER.Z(3840)))
                    errors.Add(WPC.W(YPC.EG));
            }

            if (TJ(AK.QK) && !OU)
                errors.Add(WPC.W(YPC.YM));

            if (ZU(BK.KK, CK.RK))
            {
                // After ZU holds, the message is always added when L.HZ is false. When L.HZ is
                // true, it is added only for a negative CK.RK paired with a positive BK.KK.
                if (!L.HZ || (CK.RK < 0 && BK.KK > 0))
                    errors.Add(WPC.S(YPC.FW, DER.Z(4246), DER.Z(4263), DER.Z(4270)));
            }

            if (TJ(CK.M) || TJ(V.W))
            {
                if (QK.GR() || QK.JK == 0)
                    errors.Add(WPC.W(YPC.HW));
            }

            if (XV(DER.Z(4277), DER.Z(4288)))
            {
                // A failing first test adds YPC.IW and skips the equality check. Otherwise, a
                // nonzero DER.Z(4310) amount that equals the truncated sum of the other two adds
                // YPC.SW.
                if (NJ(HJ(DER.Z(4277), DER.Z(4301))))
                {
                    errors.Add(WPC.W(YPC.IW));
                }
                else if ((int)HJ(DER.Z(4277), DER.Z(4310)) != 0)
                {
                    if ((int)HJ(DER.Z(4277), DER.Z(4310)) == (int)(HJ(DER.Z(4277), DER.Z(4321)) + HJ(DER.Z(4277), DER.Z(4332))))
                        errors.Add(WPC.W(YPC.SW));
                }

                if (!XV(DER.Z(4277), DER.Z(4343)))
                {
                    // The int casts make 0.6 count as zero and cut 250.9 to 250 before it is
                    // compared with CK.HK.
                    if ((int)HJ(DER.Z(4277), DER.Z(4321)) == 0 && (int)HJ(DER.Z(4277), DER.Z(4332)) > CK.HK)
                        errors.Add(WPC.W(YPC.TW));
                }
            }

            if (TJ(AK.AZ) && NJ(HJ(DER.Z(4350), DER.Z(4377))) && NJ(CK.HK))
            {
                if (CK.EK <= 0 && CK.TK <= 0 && CK.NK <= 0 && CK.UK <= 0 && NJ(ZK.M))
                    errors.Add(WPC.W(YPC.VQ));
            }

            if (!isTixable)
            {
                // This check runs only for the CI path. An empty DER.Z(4390) value passes, and any
                // other value must equal QK.CK.
                if (SJ((DataRow)QK, DER.Z(4390)).Length != 0
                    && !SJ((DataRow)QK, DER.Z(4390)).Equals(QK.CK))
                {
                    errors.Add(WPC.W(YPC.XC));
                }
            }

            if (NJ(EU(DER.Z(4405), DER.Z(4422))) && TJ(EU(DER.Z(4405), DER.Z(4435))))
                errors.Add(WPC.W(YPC.ZC));

            if (NJ(EU(DER.Z(4405), DER.Z(3658))) && TJ(EU(DER.Z(4405), DER.Z(4087))))
                errors.Add(WPC.W(YPC.KC));

            DataTable tuitionTable = L.YQ(DER.Z(4405));
            if (tuitionTable != null)
            {
                int months = 0;

                for (int i = 0; i < tuitionTable.Rows.Count; i++)
                {
                    try
                    {
                        // Null cells add nothing. If converting the first column throws, the catch
                        // skips the second column of that row as well.
                        if (!tuitionTable.Rows[i].IsNull(tuitionTable.Columns[DER.Z(4087)]))
                        {
                            months += Convert.ToInt32(tuitionTable.Rows[i][DER.Z(4087)]);
                        }

                        if (!tuitionTable.Rows[i].IsNull(tuitionTable.Columns[DER.Z(4435)]))
                        {
                            months += Convert.ToInt32(tuitionTable.Rows[i][DER.Z(4435)]);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

                // Months are summed across all rows and both columns. For example, rows of 8 and 5
                // months total 13 and add YPC.SD, while 7 and 5 pass.
                if (months > 12)
                    errors.Add(WPC.W(YPC.SD));

                if (XV((DataTable)L.RQ.T626, DER.Z(4448)))
                {
                    PBQ tuitionRow = L.RQ.T626.Rows[U] as PBQ;
                    if (NJ(tuitionRow.Q) || NJ(tuitionRow.N) || NJ(tuitionRow.WK))
                        errors.Add(WPC.W(YPC.IP));
                }
            }

            foreach (DataRow row in L.RQ.Dependant.Rows)
            {
                KVB dependant = row as KVB;
                if (!dependant.MZ() && dependant.R.Trim().Length != 0)
                {
                    // The loop stops at the first named dependant with a missing or wrong-length
                    // birth date, so YPC.LT is added at most once, carrying that dependant's name.
                    if (dependant.WZ() || dependant.C.Length != 8)
                    {
                        errors.Add(WPC.M(YPC.LT, dependant.R));
                        break;
                    }
                }
            }

            // tuitionTotal is read here and compared at the end of this group with the sum of six
            // other tuition columns.
            double tuitionTotal = EU(DER.Z(4405), DER.Z(3976));

            if (ZU(CK.YZ, CK.W))
                errors.Add(WPC.W(YPC.CC));

            if (ZU(EU(DER.Z(4405), DER.Z(4422)), CK.W))
                errors.Add(WPC.W(YPC.DC));

            if (NJ(EU(DER.Z(4405), DER.Z(4087))) && NJ(EU(DER.Z(4405), DER.Z(4435))))
            {
                if (TJ(CK.YZ) || TJ(EU(DER.Z(4405), DER.Z(4422))))
                    errors.Add(WPC.W(YPC.FC));
            }

            // slipTotal adds three DER.Z(4459) columns, which KU then relates to that table's
            // DER.Z(4422) amount.
            double slipTotal = EU(DER.Z(4459), DER.Z(3645)) + EU(DER.Z(4459), DER.Z(4474)) + EU(DER.Z(4459), DER.Z(4487));
            if (KU(EU(DER.Z(4459), DER.Z(4422)), slipTotal))
                errors.Add(WPC.W(YPC.CF));

            if (!UJ(tuitionTotal, EU(DER.Z(4405), DER.Z(4422)) + EU(DER.Z(4405), DER.Z(3645)) + EU(DER.Z(4405), DER.Z(3658))
                                + EU(DER.Z(4405), DER.Z(4474)) + EU(DER.Z(4405), DER.Z(4500)) + EU(DER.Z(4405), DER.Z(4513))))
            {
                errors.Add(WPC.W(YPC.YC));
            }

            // Both sides are truncated to int before being compared. For example, CK.KK of 99.9
            // against AK parts summing to 100.2 compares 99 with 100 and fails.
            if ((int)CK.KK < (int)(AK.W + AK.M + AK.S + AK.A))
                errors.Add(WPC.W(YPC.OC));

            if (PJ(HJ(DER.Z(4526), DER.Z(4535))) && JJ(V.MK) && JJ(CK.UK) && JJ(CK.KZ))
                errors.Add(WPC.W(YPC.WC));

            if (PJ(HJ(DER.Z(4526), DER.Z(4037))) && JJ(CK.W) && JJ(CK.A) && JJ(CK.HK)
                && JJ(CK.UK) && JJ(CK.KZ) && JJ(BK.M))
            {
                errors.Add(WPC.W(YPC.GC));
            }

            if (PJ(HJ(DER.Z(4526), DER.Z(4546))) && JJ(CK.HK))
                errors.Add(WPC.W(YPC.MC));

            if (PJ(HJ(DER.Z(4526), DER.Z(4559))) && JJ(HJ(DER.Z(1252), DER.Z(4568))))
                errors.Add(WPC.W(YPC.EC));

            if (ZU(V.U, HJ(DER.Z(4585), DER.Z(4602))) && ZU(V.U, HJ(DER.Z(4585), DER.Z(4615))))
                errors.Add(WPC.W(YPC.HC));

            if (PJ(HJ(DER.Z(4630), DER.Z(1929))) && JJ(V.QK) && JJ(V.MK))
                errors.Add(WPC.W(YPC.SC));

            // A nonzero BK.V fails when CK.UK is at most 0.0001 or when ZU holds for the pair.
            if ((BK.V != 0 && CK.UK <= 0.0001) || (BK.V != 0 && ZU(BK.V, CK.UK)))
                errors.Add(WPC.W(YPC.FK));

            if (ZU(BK.B, CK.Q))
                errors.Add(WPC.W(YPC.TC));

            if (PJ(HJ(DER.Z(4639), DER.Z(4650))) && JJ(HJ(DER.Z(4639), DER.Z(4661))))
                errors.Add(WPC.W(YPC.NC));

            if (PJ(HJ(DER.Z(4639), DER.Z(4672))) && JJ(HJ(DER.Z(4639), DER.Z(4546))))
                errors.Add(WPC.W(YPC.JC));

            // YPC.OM is added only when ZK.M is set and all nine listed amounts meet NJ.
            if (TJ(ZK.M) && NJ(CK.Q) && NJ(CK.O) && NJ(CK.W) && NJ(CK.A) && NJ(CK.M)
                && NJ(CK.L) && NJ(CK.FK) && NJ(AK.AZ) && NJ(AK.TZ))
            {
                errors.Add(WPC.W(YPC.OM));
            }

            if (TJ(EU(DER.Z(1068), DER.Z(3658))) || TJ(EU(DER.Z(1068), DER.Z(4474))))
            {
                // The age bounds are inclusive, so 18 and 70 are both tested, while 17 and 71 are
                // not.
                if (NJ(AK.KZ) && OJ() >= 18 && OJ() <= 70)
                    errors.Add(WPC.W(YPC.UC));
            }

            if (TJ(EU(DER.Z(1068), DER.Z(4500))) && NJ(AK.WZ) && NJ(ZK.QK) && OJ() >= 18 && OJ() <= 70)
                errors.Add(WPC.W(YPC.VC));

            if (TJ(EU(DER.Z(1068), DER.Z(1073))) && NJ(EU(DER.Z(1068), DER.Z(4685))) && NJ(CK.Q) && TJ(XK.RZ))
                errors.Add(WPC.W(YPC.KP));

            EZQ t1206 = L.RQ.T1206.Rows[U] as EZQ;
            if (ZU(t1206.B, CK.U))
                errors.Add(WPC.W(YPC.YK));

            if (ZU(t1206.D, CK.XK))
                errors.Add(WPC.W(YPC.WK));

            if (ZU(t1206.D, t1206.B))
                errors.Add(WPC.W(YPC.GK));

            OZQ t1170 = L.RQ.T1170.Rows[U] as OZQ;
            // Each pair must be set together or left empty together. One member set without the
            // other adds the message.
            if ((TJ(t1170.C) && NJ(t1170.R)) || (TJ(t1170.R) && NJ(t1170.C)))
                errors.Add(WPC.W(YPC.ZY));

            if ((TJ(t1170.D) && NJ(t1170.O)) || (TJ(t1170.O) && NJ(t1170.D)))
                errors.Add(WPC.W(YPC.BY));

            if (ZU(HJ(DER.Z(4698), DER.Z(4709)) + HJ(DER.Z(4698), DER.Z(4037)), EU(DER.Z(3961), DER.Z(4720))))
                errors.Add(WPC.W(YPC.MK));

            if (PJ(HJ(DER.Z(4733), DER.Z(3499))) && JJ(HJ(DER.Z(1185), DER.Z(1216))))
                errors.Add(WPC.W(YPC.XR));

            // The comparison runs only when ZU holds against zero. The target is CK.A + CK.FK plus
            // whatever PU returns for CK.HK and the DER.Z(4526) amount.
            if (ZU(HJ(DER.Z(4744), DER.Z(4037)), 0))
            {
                if (ZU(HJ(DER.Z(4744), DER.Z(4037)), CK.A + CK.FK + PU(CK.HK, HJ(DER.Z(4526), DER.Z(4037)))))
                    errors.Add(WPC.W(YPC.KR));
            }

            PQQ schedule3 = L.RQ.UserSchedule3.Rows[U] as PQQ;
            // Ten amounts make up schedule3Total, nine of them from the schedule row and one read
            // through HJ.
            double schedule3Total = schedule3.A + schedule3.HK + schedule3.GZ + HJ(DER.Z(1185), DER.Z(4771))
                                  + schedule3.YB + schedule3.EQ + schedule3.YC + schedule3.FR + schedule3.XR + schedule3.JQ;

            int reportedTotal = (int)HJ(DER.Z(4786), DER.Z(3499));
            // Both totals are truncated to int, so 1234.60 against 1234.10 compares as 1234
            // against 1234 and passes.
            if (TJ(reportedTotal) && ZU(reportedTotal, (int)schedule3Total))
                errors.Add(WPC.M(YPC.ZR, DER.Z(4813)));

            if (L.UZ)
            {
                int workSheetIndex = L.VZ;
                double currentAmount = HJ(DER.Z(4786), DER.Z(4820));
                double otherAmount = L.SC(workSheetIndex, DER.Z(4786), DER.Z(4820));

                // The strict test lets a combined 1000 pass, while 1000.01 adds YPC.TP.
                if (currentAmount + otherAmount > 1000)
                    errors.Add(WPC.W(YPC.TP));
            }

            double rc383Total = HJ((DataTable)L.RQ.RC383, DER.Z(4835)) + HJ((DataTable)L.RQ.RC383, DER.Z(4846));
            if (rc383Total > AK.HZ)
                errors.Add(WPC.W(YPC.PP));

            // WI decides which DER.Z(4862) column is read. The check below needs exactly one side
            // to satisfy PJ while the other satisfies JJ.
            double provincialAmount = 0;
            if (WI.Equals(DER.Z(4857)))
                provincialAmount = HJ(DER.Z(4862), DER.Z(3499));
            else
                provincialAmount = HJ(DER.Z(4862), DER.Z(4869));

            if (!WI.Equals(DER.Z(1097)))
            {
                if ((PJ(provincialAmount) && JJ(HJ(DER.Z(4880), DER.Z(4869))))
                    || (JJ(provincialAmount) && PJ(HJ(DER.Z(4880), DER.Z(4869)))))
                {
                    errors.Add(WPC.W(YPC.BR));
                }
            }

            if (!WI.Equals(DER.Z(1097)))
            {
                if (PJ(EU(DER.Z(4907), DER.Z(4914))) && JJ(EU(DER.Z(4907), DER.Z(4925))))
                    errors.Add(WPC.W(YPC.QR));

                if (TJ(EU(DER.Z(4907), DER.Z(4914))) && TJ(EU(DER.Z(4907), DER.Z(4925))))
                {
                    if (ZU(EU(DER.Z(4907), DER.Z(4914)), EU(DER.Z(4907), DER.Z(4925)) + EU(DER.Z(4907), DER.Z(4936))))
                        errors.Add(WPC.W(YPC.DR));
                }
            }

            // provincialAmount is read again from a different column, also chosen by WI, for the
            // second one-sided comparison.
            if (WI.Equals(DER.Z(4857)))
                provincialAmount = HJ(DER.Z(4862), DER.Z(4947));
            else
                provincialAmount = HJ(DER.Z(4862), DER.Z(4958));

            if (!WI.Equals(DER.Z(1097)))
            {
                if ((PJ(provincialAmount) && JJ(HJ(DER.Z(4880), DER.Z(4958))))
                    || (JJ(provincialAmount) && PJ(HJ(DER.Z(4880), DER.Z(4958)))))
                {
                    errors.Add(WPC.W(YPC.FR));
                }
            }

            if (WI.Equals(DER.Z(4857)))
            {
                if (PJ(GK.FB) && PJ(HJ(DER.Z(4862), DER.Z(4709))))
                    errors.Add(WPC.W(YPC.YR));

                // Either DER.Z(4969) amount being set, while CK.Q and CK.D both meet NJ, adds
                // YPC.HY.
                if (TJ(HJ(DER.Z(4969), DER.Z(4709))) || TJ(HJ(DER.Z(4969), DER.Z(4869))))
                {
                    if (NJ(CK.Q) && NJ(CK.D))
                        errors.Add(WPC.W(YPC.HY));
                }
            }

            if (WI.Equals(DER.Z(4984)) || WI.Equals(DER.Z(4989)))
            {
                if (TJ(GK.BR) && TJ(GK.UC))
                    errors.Add(WPC.W(YPC.OR));
            }

            if (WI.Equals(DER.Z(4994)) || WI.Equals(DER.Z(330)) || WI.Equals(DER.Z(794)))
            {
                if (AK.HK == 1)
                {
                    if (SJ((DataRow)WK, DER.Z(4999)).Length != 0
                        || SJ((DataRow)WK, DER.Z(5010)).Length != 0
                        || SJ((DataRow)WK, DER.Z(5021)).Length != 0)
                    {
                        errors.Add(WPC.W(YPC.UR));
                    }
                }
            }

            // hasIncome is true when any of six CK amounts meets TJ, and it is used only in the
            // DER.Z(330) block.
            bool hasIncome = TJ(CK.ZK) || TJ(CK.EK) || TJ(CK.TK) || TJ(CK.NK) || TJ(CK.UK) || TJ(CK.KZ);

            if (WI.Equals(DER.Z(330)))
            {
                if (Q && TJ(CK.CZ) && TJ(ZK.EK))
                {
                    if (SJ((DataRow)WK, DER.Z(5032)).Length == 0)
                        errors.Add(WPC.W(YPC.GQ));
                }

                if (!JU && NJ(CK.CZ))
                {
                    if (HJ(DER.Z(5051), DER.Z(5060)) != 1)
                        errors.Add(WPC.W(YPC.VR));
                }

                if (TJ(WK.KB) && NJ(WK.ZB))
                    errors.Add(WPC.W(YPC.JR));

                YXQ mbt4164 = L.RQ.MBT4164.Rows[U] as YXQ;
                if (NJ(CK.UK) && TJ(mbt4164.Q))
                    errors.Add(WPC.W(YPC.EY));

                if (!hasIncome && TJ(WK.JB))
                    errors.Add(WPC.W(YPC.JY));

                if (TJ(HJ(DER.Z(335), DER.Z(5079))) && SJ(DER.Z(335), DER.Z(350)).Length == 0)
                    errors.Add(WPC.W(YPC.RG));

                if (TJ(WK.CQ) && NJ(CK.ZK) && NJ(CK.AK) && NJ(CK.PK))
                    errors.Add(WPC.W(YPC.DG));
            }

            if (WI.Equals(DER.Z(794)))
            {
                if (ZU(WK.OZ, WK.YZ))
                    errors.Add(WPC.W(YPC.XD));
            }

            // This row is taken at index 0, while the other single-row tables here are read at
            // index U.
            GVB fs6 = L.RQ.FS6.Rows[0] as GVB;
            if (TJ(fs6.O) && NJ(fs6.XK))
                errors.Add(WPC.W(YPC.WO));

            if (ZU(fs6.O, fs6.XK))
                errors.Add(WPC.W(YPC.GO));

            if (XV((DataRow)fs6, DER.Z(5090)))
            {
                if (TJ(AK.HZ) && NJ(fs6.O))
                    errors.Add(WPC.W(YPC.MO));

                if (TJ(AK.GB) && !ZU(fs6.XK, fs6.O))
                    errors.Add(WPC.W(YPC.EO));

                string answer = SJ(DER.Z(5099), DER.Z(5106));
                // Any answer other than DER.Z(390) or DER.Z(467), including an empty one, adds
                // YPC.AO.
                if (!answer.Equals(DER.Z(390)) && !answer.Equals(DER.Z(467)))
                    errors.Add(WPC.W(YPC.AO));
            }

            DataTable otherSlips = L.YQ(DER.Z(1068));
            bool hasBlankSlip = false;
            bool hasCode11Slip = false;
            bool hasCode11Amount = false;
            bool slipsComplete = true;
            bool hasForeignSlip = false;

            // Each row is handled inside one try, so an exception stops that row where it occurs.
            // Flags it had already set stay set, and the rest of the row is skipped.
            if (otherSlips != null)
            {
                for (int i = 0; i < otherSlips.Rows.Count; i++)
                {
                    try
                    {
                        EBQ slip = otherSlips.Rows[i] as EBQ;
                        if (slip != null)
                        {
                            if (TJ(AK.TK) || TJ(AK.PK))
                            {
                                if ((!slip.TZ() && TJ(slip.R)) || (!slip.NZ() && TJ(slip.D)) || (!slip.JZ() && TJ(slip.O)))
                                {
                                    if (slip.SZ() || slip.C.Length == 0)
                                        slipsComplete = false;
                                }
                            }
                        }

                        int slipCode = Convert.ToInt32(otherSlips.Rows[i][DER.Z(4685)]);
                        // A code-11 row meeting NJ on DER.Z(1073) counts as blank. Otherwise it
                        // marks hasCode11Slip, which is needed after the early return, and also
                        // hasCode11Amount when DER.Z(4422) meets TJ.
                        if (slipCode == 11)
                        {
                            if (NJ((double)otherSlips.Rows[i][DER.Z(1073)]))
                            {
                                hasBlankSlip = true;
                            }
                            else
                            {
                                hasCode11Slip = true;
                                if (TJ((double)otherSlips.Rows[i][DER.Z(4422)]))
                                    hasCode11Amount = true;
                            }
                        }

                        if (!slip.JZ() && TJ(slip.O))
                        {
                            if (slip.SZ() || !GU(slip.C.ToString()).Equals(DER.Z(1097)))
                                hasForeignSlip = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            if (hasBlankSlip)
                errors.Add(WPC.W(YPC.UO));

            if (hasCode11Amount)
                errors.Add(WPC.W(YPC.XW));

            if (!slipsComplete)
                errors.Add(WPC.W(YPC.TE));

            if (hasForeignSlip)
                errors.Add(WPC.W(YPC.RJ));

            // t1032 is read here but used only inside the L.UZ block below.
            UKQ t1032 = L.RQ.T1032.Rows[U] as UKQ;
            if (TJ(CK.M) && TJ(V.W))
                errors.Add(WPC.S(YPC.NO, DER.Z(4277), DER.Z(5115), DER.Z(5122)));

            if (L.UZ)
            {
                int workSheetIndex = L.VZ;
                int otherCount = 0;
                // The worksheet value is turned into text and parsed. Anything that does not parse
                // as an int is taken as 0 before being compared with t1032.CK.
                if (!int.TryParse(L.XR(workSheetIndex, DER.Z(4277), DER.Z(5129)).ToString(), out otherCount))
                    otherCount = 0;

                if (t1032.CK != otherCount)
                    errors.Add(WPC.W(YPC.PO));
            }

            // When L.TZ is set, the attached-form messages and every check below are skipped.
            if (L.TZ)
                return errors;

            int formCount = CV;
            bool hasAttachedForms = false;
            bool hasDependentForms = false;

            // More than six forms adds YPC.KD, with the count turned into text as its argument.
            if (formCount > 6)
                errors.Add(WPC.M(YPC.KD, Convert.ToString(formCount)));

            DSB form;
            // Up to 24 DER.Z(40) forms are examined. Each non-null one with BI true adds all its
            // CI messages and sets both flags. The DER.Z(55) loop below sets only
            // hasAttachedForms.
            for (int i = 0; i < 24; i++)
            {
                form = L.HR(DER.Z(40), i);
                if (form != null && form.BI)
                {
                    hasAttachedForms = true;
                    hasDependentForms = true;
                    foreach (string error in form.CI)
                        errors.Add(error);
                }
            }

            for (int i = 0; i < 6; i++)
            {
                form = L.HR(DER.Z(55), i);
                if (form != null && form.BI)
                {
                    hasAttachedForms = true;
                    foreach (string error in form.CI)
                        errors.Add(error);
                }
            }

            form = L.HR(DER.Z(14), 0);
            if (form != null && form.BI)
            {
                hasAttachedForms = true;
                foreach (string error in form.CI)
                    errors.Add(error);
            }

            // DER.Z(70) forms copy their messages without setting either flag. The DER.Z(83) loop
            // below copies them without testing BI.
            for (int i = 0; i < YRR.JA; i++)
            {
                form = L.HR(DER.Z(70), i);
                if (form != null && form.BI)
                {
                    foreach (string error in form.CI)
                        errors.Add(error);
                }
            }

            for (int i = 0; i < 3; i++)
            {
                form = L.HR(DER.Z(83), i);
                if (form != null)
                {
                    foreach (string error in form.CI)
                        errors.Add(error);
                }
            }

            // Any attached form requires a DER.Z(4390) value. A code-11 slip found earlier
            // requires at least one DER.Z(40) form with BI set.
            if (hasAttachedForms && SJ((DataRow)QK, DER.Z(4390)).Length == 0)
                errors.Add(WPC.W(YPC.KW));

            if (!hasDependentForms && hasCode11Slip)
                errors.Add(WPC.W(YPC.VO));

            VZQ t2017 = L.RQ.T2017.Rows[U] as VZQ;
            // schedule3 is read again from UserSchedule3 at index U, and its KZ and BK fields feed
            // the t2017 checks.
            schedule3 = L.RQ.UserSchedule3.Rows[U] as PQQ;

            // D above R with no KZ adds XL. With KZ present, D above R still requires CK to be
            // set. The KK, XK, BK and RK checks follow the same pattern.
            if (t2017.D > 0 && t2017.D > t2017.R && NJ(schedule3.KZ))
                errors.Add(WPC.W(YPC.XL));

            if (t2017.KK > 0 && t2017.KK > t2017.XK && NJ(schedule3.BK))
                errors.Add(WPC.W(YPC.KL));

            if (t2017.CK > t2017.D)
                errors.Add(WPC.W(YPC.ZL));

            if (t2017.RK > t2017.KK)
                errors.Add(WPC.W(YPC.BL));

            if (t2017.D > 0 && t2017.D > t2017.R && TJ(schedule3.KZ) && NJ(t2017.CK))
                errors.Add(WPC.W(YPC.QL));

            if (t2017.KK > 0 && t2017.KK > t2017.XK && TJ(schedule3.BK) && NJ(t2017.RK))
                errors.Add(WPC.W(YPC.RL));

            if (t2017.D > 0 && t2017.D > t2017.R && NJ(t2017.CK))
                errors.Add(WPC.W(YPC.DL));

            if (t2017.KK > 0 && t2017.KK > t2017.XK && NJ(t2017.RK))
                errors.Add(WPC.W(YPC.FL));

            if (!JJ(V.BZ) && JJ(CK.W))
                errors.Add(WPC.W(YPC.ML));

            if (!JJ(KK.B) && JJ(HJ(DER.Z(5140), DER.Z(5149))))
                errors.Add(WPC.W(YPC.CJ));

            if (V.TK + V.HK > V.PK)
                errors.Add(WPC.W(YPC.WJ));

            // The three slip tables are searched in order T5, UserT3 and T5013, and the search
            // stops at the first row where EL reports a match. Only that match's message is added.
            // Any exception leaves the list without it.
            try
            {
                bool found = false;
                string message = "";

                foreach (DataRow row in L.RQ.T5.Rows)
                {
                    found = EL(row, DER.Z(5166), DER.Z(4037), DER.Z(3671), DER.Z(5179), DER.Z(4050), out message);
                    if (found)
                        break;

                    found = EL(row, DER.Z(4000), DER.Z(3597), DER.Z(3671), DER.Z(4013), DER.Z(5184), out message);
                    if (found)
                        break;
                }

                if (!found)
                {
                    foreach (DataRow row in L.RQ.UserT3.Rows)
                    {
                        // With ||, the second EL runs only when the first returns false, so
                        // message comes from the last call that ran.
                        found = EL(row, DER.Z(4435), DER.Z(5189), DER.Z(3623), DER.Z(5202), DER.Z(5207), out message)
                             || EL(row, DER.Z(5212), DER.Z(5225), DER.Z(3623), DER.Z(5238), DER.Z(5243), out message);
                        if (found)
                            break;
                    }
                }

                if (!found)
                {
                    foreach (DataRow row in L.RQ.T5013.Rows)
                    {
                        found = EL(row, DER.Z(1216), DER.Z(5248), DER.Z(29), DER.Z(5261), DER.Z(5268), out message);
                        if (found)
                            break;
                    }
                }

                if (found)
                    errors.Add(message);
            }
            catch (Exception)
            {
            }

            return errors;
        }
    }
}
