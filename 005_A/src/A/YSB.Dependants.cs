/*
 * Fills dependant-claim rows and a credit row for one return, with helpers that add up positive
 * amounts. DQK runs in fixed order: it fills the FS5 row at index U as the primary claim, then
 * makes two passes over FS5List, then walks the Dependant rows. Its first FS5List pass records
 * each dependant number in a local array and clears any repeated one; its second pass accepts only
 * numbers recorded there. DQK's totals are then written back to the FS5 row. GQK fills the FS6 row
 * at index U from income lines, eligibility flags and a rate set chosen by WI, calling FQK and
 * reading WQK, whose getter also rewrites AK.IB.
 */
namespace A
{
    using System;
    using System.Collections.Specialized;
    using System.Data;

    public abstract partial class YSB : FSB
    {
        /// <summary>
        /// Returns early, with YC already false, when the FS5 row or the UserFedWorkSheet row at
        /// index U is missing or of another row type. The worksheet row is fetched only for this
        /// check.
        /// </summary>
        private void DQK()
        {
            // Holds up to 20 dependant numbers, filled through claimedCount by the first FS5List
            // pass. A twenty-first accepted reference throws on the store, and the per-row catch
            // swallows it, so that reference is neither recorded nor passed to CQK.
            int[] claimedDependants = new int[20];
            YC = false;
            ZenleRex.TaxEngine2014.TaxDataRep.OVB row = L.RQ.FS5.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.OVB;
            ZenleRex.TaxEngine2014.TaxDataRep.WQQ workSheetRow = L.RQ.UserFedWorkSheet.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.WQQ;

            if (row == null || workSheetRow == null)
            {
                return;
            }

            int infirmCount = 0;
            // An empty value skips the check; otherwise the text must be exactly four characters,
            // read as two-digit month then two-digit day.
            string dateText = SJ(row, "doantsocsofc");

            if (!dateText.Equals(""))
            {
                bool invalidDate = false;
                if (dateText.Length != 4)
                {
                    invalidDate = true;
                }
                else
                {
                    int month = 0;
                    if (!int.TryParse(dateText.Substring(0, 2), out month))
                    {
                        month = 0;
                    }
                    int day = 0;
                    if (!int.TryParse(dateText.Substring(2, 2), out day))
                    {
                        day = 0;
                    }
                    // Only ranges are checked, not real calendar days. "0231" passes as month 2,
                    // day 31, while "1301" fails on the month. "12a5" fails too, because the
                    // failed day parse leaves day at 0.
                    if (month > 12 || day > 31 || month == 0 || day == 0)
                    {
                        invalidDate = true;
                    }
                }
                if (invalidDate)
                {
                    // An invalid value reports error EZ under DPC.B and blanks row.B; processing
                    // goes on.
                    L.ER(DPC.B, YPC.EZ);
                    row.B = "";
                }
            }

            bool eligibleClaimed = false;
            int claimedCount = 0;
            bool calculated = false;
            // Both factors start at 1.0 and L.TZ replaces exactly one of them: claimFactor from
            // SZK, or amountFactor from IZK. The first is used on claim results and the second on
            // amounts and caps.
            double amountFactor = 1.0;
            double claimFactor = 1.0;
            if (L.TZ)
            {
                claimFactor = SZK;
            }
            else
            {
                amountFactor = IZK;
            }

            row.ZK = YB;
            // amountFactor reaches row.YK only when TZK is set; otherwise 1.0 is passed.
            row.YK = LU(OB, TZK ? amountFactor : 1.0);
            row.MK = GB;

            try
            {
                // A primary claim needs both OZ and FZ false and both M and W non-empty. The code
                // treats a YJ result of 0 as no dependant.
                if (!row.OZ() && !row.FZ() && row.M.Length != 0 && row.W.Length != 0)
                {
                    int dependantNumber = YJ(row.M, row.W);
                    if (dependantNumber != 0 && FRK(row.M) && YRK(row.M))
                    {
                        QQK("10200", 0, dependantNumber);
                        // YC stays true only if the whole block finishes; any exception lands in
                        // the catch, and the clearing block below sets YC back to false.
                        YC = true;
                        if (ET)
                        {
                            // Dependant numbers are 1-based, so the Dependant row index is one
                            // less.
                            int dependantIndex = dependantNumber - 1;
                            double infirmAmount = 0.0;
                            ZenleRex.TaxEngine2014.TaxDataRep.KVB dependant = L.RQ.Dependant.Rows[dependantIndex] as ZenleRex.TaxEngine2014.TaxDataRep.KVB;
                            string birthDate = dependant.WZ() ? "" : dependant.C;
                            string infirmFlag = dependant.VZ() ? "1" : dependant.S;
                            // age stays -1 when the birth date is not eight characters, which
                            // sends the dependant to the "N" branch. An eight-character date whose
                            // year fails to parse gives age 0 instead, because TryParse writes 0
                            // on failure, so it takes the age branch.
                            int age = -1;
                            if (birthDate.Length == 8 && int.TryParse(birthDate.Substring(0, 4), out age))
                            {
                                // The first four characters are the birth year, and age is RMR.Z
                                // minus that year. For example, "19900512" with RMR.Z of 2010
                                // gives 20.
                                age = RMR.Z - age;
                            }
                            if (age != -1)
                            {
                                // When the infirm flag is not "1", KK becomes "E". The amount is
                                // EZ for an age of 18 or more, or when XV holds for field "6527"
                                // of UserFederalTax; otherwise it is 0.
                                if (!infirmFlag.Equals("1"))
                                {
                                    row.KK = "E";
                                    if (age >= 18 || XV(L.RQ.UserFederalTax, "6527"))
                                    {
                                        infirmAmount = EZ;
                                    }
                                    else
                                    {
                                        infirmAmount = 0.0;
                                    }
                                }
                                else
                                {
                                    row.KK = "N";
                                    infirmAmount = 0.0;
                                }
                            }
                            else
                            {
                                row.KK = "N";
                                infirmAmount = 0.0;
                            }
                            // When XV does not hold for "dclnamt", QK takes the computed amount.
                            // Otherwise the existing QK is kept only if UJ matches it to EZ or to
                            // 0.0, and any other value is reset to 0.0.
                            if (!XV(row, "dclnamt"))
                            {
                                row.QK = infirmAmount;
                            }
                            else if (!UJ(row.QK, EZ))
                            {
                                if (!UJ(row.QK, 0.0))
                                {
                                    row.QK = 0.0;
                                }
                            }
                            // BK and DK both copy the dependant's DK before DK may be replaced by
                            // 1.0 below, so BK keeps the original value used in FK.
                            row.BK = row.DK = dependant.DK;
                            row.RK = LU(row.ZK + row.QK, TZK ? amountFactor : 1.0);
                            row.FK = LU(PU(row.RK, row.BK), claimFactor);
                            calculated = true;
                            eligibleClaimed = true;
                            if (JJ(row.DK))
                            {
                                row.DK = 1.0;
                            }
                            // The key "M-W" written to row.A is the same form later used to match
                            // FS5List references to this primary claim.
                            row.A = row.M + "-" + row.W;
                            row.V = (birthDate.Length > 4) ? birthDate.Substring(0, 4) : "";
                            row.XK = (dependant.BB() ? "1" : dependant.L);
                            string fullName = dependant.NZ() ? "1" : dependant.M;
                            // A name over 25 characters is split at the first hyphen found from
                            // index 20 onward, and the hyphen starts the second part. A
                            // 30-character name with a hyphen at index 22 gives S = characters 0
                            // to 21 and L = the rest. Unsplit names assign only S, so L keeps its
                            // earlier value.
                            if (fullName.Length > 25 && fullName.IndexOf("-", 20, fullName.Length - 20) >= 0)
                            {
                                int splitIndex = fullName.IndexOf("-", 20, fullName.Length - 20);
                                row.S = fullName.Substring(0, splitIndex);
                                row.L = fullName.Substring(splitIndex);
                            }
                            else
                            {
                                row.S = fullName;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // calculated is false when any condition failed or any step threw, for example a
            // dependant number beyond the Dependant rows. All derived primary fields are then
            // blanked or zeroed and YC reset, even if QQK already ran.
            if (!calculated)
            {
                row.A = (row.S = (row.L = ""));
                row.V = (row.XK = (row.KK = ""));
                row.FK = (row.QK = (row.DK = (row.RK = 0.0)));
                YC = false;
            }

            calculated = false;

            // First pass: each FS5List row may name two dependants, one through C/Q and one
            // through V/U. Each valid reference is either recorded and passed to CQK, or rejected
            // as already claimed.
            for (int i = 0; i < L.RQ.FS5List.Rows.Count; i++)
            {
                ZenleRex.TaxEngine2014.TaxDataRep.WVB listRow = L.RQ.FS5List.Rows[i] as ZenleRex.TaxEngine2014.TaxDataRep.WVB;

                if (listRow != null)
                {
                    calculated = false;

                    try
                    {
                        if (!listRow.XZ() && !listRow.UK() && listRow.C.Length != 0 && listRow.Q.Length != 0)
                        {
                            int firstDependant = YJ(listRow.C, listRow.Q);
                            if (firstDependant != 0)
                            {
                                // A dependant number already in claimedDependants reports error XB
                                // and clears that reference's two fields through L.JQ. L.HQ is
                                // forced true during the clear and then restored to its saved
                                // value.
                                if (RQK(claimedDependants, firstDependant))
                                {
                                    L.ER(DPC.B, YPC.XB);
                                    bool previousState = L.HQ;
                                    L.HQ = true;
                                    L.JQ("FS5List", "fs5lst:doantsocfsoc_Indirect", i, "");
                                    L.JQ("FS5List", "fs5lst:dclndpnd", i, "");
                                    L.HQ = previousState;
                                }
                                else
                                {
                                    // The post-increment stores at the current count and then
                                    // advances it, keeping the array filled in claim order.
                                    claimedDependants[claimedCount++] = firstDependant;
                                    CQK(i, firstDependant);
                                    calculated = true;
                                }
                            }
                        }

                        if (!listRow.JZ() && !listRow.NZ() && listRow.V.Length != 0 && listRow.U.Length != 0)
                        {
                            int secondDependant = YJ(listRow.V, listRow.U);
                            if (secondDependant != 0)
                            {
                                if (RQK(claimedDependants, secondDependant))
                                {
                                    L.ER(DPC.B, YPC.XB);
                                    bool previousState = L.HQ;
                                    L.HQ = true;
                                    // The second reference clears its own field pair, which
                                    // differs from the pair cleared for the first reference.
                                    L.JQ("FS5List", "fs5lst:doantsocsp_Indirect", i, "");
                                    L.JQ("FS5List", "fs5lst:dclndpnd_Indirect", i, "");
                                    L.HQ = previousState;
                                }
                                else
                                {
                                    claimedDependants[claimedCount++] = secondDependant;
                                    CQK(i, secondDependant);
                                    calculated = true;
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // claimedKeys gathers the "C-Q" keys of first references accepted in this pass. A
            // second reference whose "V-U" key is already among them, from this row or an earlier
            // one, gets no second claim.
            StringCollection claimedKeys = new StringCollection();
            double totalFirstClaims = 0.0;
            double totalSecondClaims = 0.0;
            double totalIncomeExcess = 0.0;
            double totalMinorAmounts = 0.0;
            double supplement = 0.0;
            // YK.HZ is zeroed here and then added to by the Dependant loop below.
            YK.HZ = 0.0;
            // The first-reference cap is WB run through LU with amountFactor; each claim is capped
            // before claimFactor is applied.
            double maximumClaim = LU(WB, amountFactor);

            for (int i = 0; i < L.RQ.FS5List.Rows.Count; i++)
            {
                ZenleRex.TaxEngine2014.TaxDataRep.WVB listRow = L.RQ.FS5List.Rows[i] as ZenleRex.TaxEngine2014.TaxDataRep.WVB;

                if (listRow == null)
                {
                    continue;
                }

                try
                {
                    calculated = false;
                    if (!listRow.XZ() && !listRow.UK() && listRow.C.Length != 0 && listRow.Q.Length != 0)
                    {
                        int dependantNumber = YJ(listRow.C, listRow.Q);
                        // No zero check comes before this index. A dependant number of 0 gives
                        // index -1, the row lookup throws, and the catch ends this FS5List row,
                        // leaving both references' fields as they were.
                        int dependantIndex = dependantNumber - 1;
                        ZenleRex.TaxEngine2014.TaxDataRep.KVB dependant = L.RQ.Dependant.Rows[dependantIndex] as ZenleRex.TaxEngine2014.TaxDataRep.KVB;
                        string birthDate = dependant.WZ() ? "" : dependant.C;
                        // age defaults to 0 here, so a missing or malformed birth date fails the
                        // adult test below.
                        int age = 0;
                        if (birthDate.Length == 8 && int.TryParse(birthDate.Substring(0, 4), out age))
                        {
                            age = RMR.Z - age;
                        }
                        // The first reference qualifies only for an adult recorded in the first
                        // pass. If a primary claim was made, it must also name a different
                        // dependant than the FS5 row's M/W pair.
                        if (age >= 18 && RQK(claimedDependants, dependantNumber) && (!eligibleClaimed || !row.M.Equals(listRow.C) || !row.W.Equals(listRow.Q)))
                        {
                            listRow.A = L.SC(L.RQ.Dependant, "RelationDBCharAmt", dependantIndex);
                            // S is worked out from row.YK and the dependant's RelationDBCharAmt,
                            // capped at maximumClaim, and only then scaled by claimFactor. With a
                            // cap of 1000 and a factor of 0.5, the largest S is 500.
                            listRow.S = PU(row.YK, listRow.A);
                            if (listRow.S > maximumClaim)
                            {
                                listRow.S = maximumClaim;
                            }
                            listRow.S = LU(listRow.S, claimFactor);
                            totalFirstClaims += listRow.S;
                            calculated = true;
                            listRow.R = listRow.C + "-" + listRow.Q;
                            claimedKeys.Add(listRow.R);
                            listRow.M = (dependant.BB() ? "1" : dependant.L);
                            listRow.W = ((birthDate.Length > 4) ? birthDate.Substring(0, 4) : "");
                            string fullName = dependant.NZ() ? "1" : dependant.M;
                            if (fullName.Length > 25 && fullName.IndexOf("-", 20, fullName.Length - 20) >= 0)
                            {
                                int splitIndex = fullName.IndexOf("-", 20, fullName.Length - 20);
                                listRow.D = fullName.Substring(0, splitIndex);
                                listRow.O = fullName.Substring(splitIndex);
                            }
                            else
                            {
                                listRow.D = fullName;
                            }
                        }
                    }
                    // A reference that did not qualify has its key, name parts, year, relation
                    // amount and claim cleared, so no value from an earlier run is left.
                    if (!calculated)
                    {
                        listRow.R = (listRow.D = (listRow.O = ""));
                        listRow.W = (listRow.M = "");
                        listRow.A = (listRow.S = 0.0);
                    }
                    calculated = false;
                    if (!listRow.JZ() && !listRow.NZ() && listRow.V.Length != 0 && listRow.U.Length != 0)
                    {
                        int dependantNumber = YJ(listRow.V, listRow.U);
                        int dependantIndex = dependantNumber - 1;
                        ZenleRex.TaxEngine2014.TaxDataRep.KVB dependant = L.RQ.Dependant.Rows[dependantIndex] as ZenleRex.TaxEngine2014.TaxDataRep.KVB;
                        string birthDate = dependant.WZ() ? "" : dependant.C;
                        int age = -1;
                        if (birthDate.Length == 8 && int.TryParse(birthDate.Substring(0, 4), out age))
                        {
                            age = RMR.Z - age;
                        }
                        string infirmFlag = dependant.VZ() ? "1" : dependant.S;
                        // The second reference needs an adult recorded in the first pass whose key
                        // was not taken by a first reference, and either the infirm flag not "1"
                        // or an age of 65 or more.
                        if (age >= 18 && RQK(claimedDependants, dependantNumber) && !claimedKeys.Contains(listRow.V + "-" + listRow.U) && (!infirmFlag.Equals("1") || age >= 65))
                        {
                            double maximumAmount = EB;
                            double infirmAmount = 0.0;
                            if (!infirmFlag.Equals("1"))
                            {
                                listRow.CK = "E";
                                infirmAmount = EZ;
                                maximumAmount = HB;
                            }
                            else
                            {
                                listRow.CK = "N";
                                infirmAmount = 0.0;
                            }
                            // The "kddedchramt" rule matches the primary row's: the computed RK is
                            // used unless XV holds, and an entered value that UJ matches to
                            // neither EZ nor 0.0 is reset to 0.0.
                            if (!XV(listRow, "kddedchramt"))
                            {
                                listRow.RK = infirmAmount;
                            }
                            else if (!UJ(listRow.RK, EZ))
                            {
                                if (!UJ(listRow.RK, 0.0))
                                {
                                    maximumAmount = EB;
                                    listRow.RK = 0.0;
                                }
                            }
                            // The final cap is set only here: HB when RK matches EZ, else EB,
                            // which overrides the earlier assignments. Each such match also counts
                            // toward infirmCount, later stored in row.D.
                            if (UJ(listRow.RK, EZ))
                            {
                                infirmCount++;
                                maximumAmount = HB;
                            }
                            else
                            {
                                maximumAmount = EB;
                            }
                            // GK carries the primary row's FK into this row only when this
                            // reference names the same dependant as the primary claim; otherwise
                            // it is 0.
                            if (eligibleClaimed && row.M.Equals(listRow.V) && row.W.Equals(listRow.U))
                            {
                                listRow.GK = row.FK;
                            }
                            else
                            {
                                listRow.GK = 0.0;
                            }
                            listRow.YK = L.SC(L.RQ.Dependant, "RelationDBCharAmt", dependantIndex);
                            listRow.FK = row.MK + listRow.RK;
                            listRow.WK = PU(listRow.FK, listRow.YK);
                            if (listRow.WK > maximumAmount)
                            {
                                listRow.WK = maximumAmount;
                            }
                            // Order matters: WK is capped, then scaled by amountFactor, then
                            // combined with GK, and only the result MK is scaled by claimFactor.
                            listRow.WK = LU(listRow.WK, amountFactor);
                            listRow.MK = LU(PU(listRow.WK, listRow.GK), claimFactor);
                            totalSecondClaims += listRow.MK;
                            calculated = true;
                            listRow.XK = listRow.V + "-" + listRow.U;
                            listRow.BK = ((birthDate.Length > 4) ? birthDate.Substring(0, 4) : "");
                            // Unlike the first reference, the qualification value and name come
                            // from L.UC by column name rather than from typed dependant fields.
                            listRow.QK = L.UC(L.RQ.Dependant, "qlfyctodpnddclnamt", dependantIndex);
                            string fullName = L.UC(L.RQ.Dependant, "fnstnamemidinit", dependantIndex);
                            if (fullName.Length > 25 && fullName.IndexOf("-", 20, fullName.Length - 20) >= 0)
                            {
                                int splitIndex = fullName.IndexOf("-", 20, fullName.Length - 20);
                                listRow.KK = fullName.Substring(0, splitIndex);
                                listRow.ZK = fullName.Substring(splitIndex);
                            }
                            else
                            {
                                listRow.KK = fullName;
                            }
                        }
                    }
                    // A second reference that did not qualify has all its text and amount fields
                    // cleared.
                    if (!calculated)
                    {
                        listRow.XK = (listRow.KK = (listRow.ZK = ""));
                        listRow.BK = (listRow.QK = (listRow.CK = ""));
                        listRow.RK = (listRow.FK = (listRow.YK = (listRow.WK = (listRow.GK = (listRow.MK = 0.0)))));
                    }
                }
                catch (Exception)
                {
                }
            }

            row.D = infirmCount;
            // XK.YQ is zeroed here and then added to per dependant in the loop below.
            XK.YQ = 0.0;

            // Only dependants with TQ false and IK equal to "E" are processed; HT receives the
            // 1-based dependant number first.
            for (int i = 0; i < L.RQ.Dependant.Rows.Count; i++)
            {
                ZenleRex.TaxEngine2014.TaxDataRep.KVB dependant = L.RQ.Dependant.Rows[i] as ZenleRex.TaxEngine2014.TaxDataRep.KVB;

                if (dependant == null)
                {
                    continue;
                }

                try
                {
                    string birthDate = dependant.WZ() ? "" : dependant.C;
                    int age = 0;
                    if (birthDate.Length == 8 && int.TryParse(birthDate.Substring(0, 4), out age))
                    {
                        age = RMR.Z - age;
                    }
                    if (!dependant.TQ() && dependant.IK.Equals("E"))
                    {
                        HT(i + 1);
                        double threshold = dependant.DK;
                        double expenses = dependant.WK;
                        YK.MZ = dependant.GK;
                        // The compound assignment sets both threshold and supplementThreshold to
                        // 3% of DK, so a DK of 20000 gives 600 for each. They are then capped
                        // separately: threshold by this class's MZ, supplementThreshold by YK.SZ.
                        double supplementThreshold = (threshold *= 0.03);
                        if (threshold > MZ)
                        {
                            threshold = MZ;
                        }
                        YK.EZ = threshold;
                        double incomeExcess = PU(expenses, threshold);
                        // A minor for whom GRK holds adds GK to both the minor total and XK.YQ,
                        // then skips the income excess and supplement steps.
                        if (age < 18 && GRK(dependant.L))
                        {
                            totalMinorAmounts += dependant.GK;
                            XK.YQ += dependant.GK;
                            continue;
                        }
                        // For other dependants, GK is added to XK.YQ only while RQ is set.
                        if (RQ)
                        {
                            XK.YQ += dependant.GK;
                        }
                        totalIncomeExcess += incomeExcess;
                        if (supplementThreshold > YK.SZ)
                        {
                            supplementThreshold = YK.SZ;
                        }
                        // The supplement is worked out from the GK just stored in YK.MZ, then
                        // capped at YK.IZ. YK.AZ keeps the last dependant's value, while YK.HZ
                        // accumulates all of them.
                        supplement = PU(YK.MZ, supplementThreshold);
                        if (supplement > YK.IZ)
                        {
                            supplement = YK.IZ;
                        }
                        YK.AZ = supplement;
                        YK.HZ += supplement;
                    }
                }
                catch (Exception)
                {
                }
            }

            // When XV holds for "bnfttdwhldchramt", an entered WK is only lowered to the
            // first-claim total, and only while L.CQ is false. Otherwise WK is forced to the
            // total, with L.HQ true during the write.
            if (XV(row, "bnfttdwhldchramt"))
            {
                if (row.WK > totalFirstClaims && !L.CQ)
                {
                    row.WK = totalFirstClaims;
                }
            }
            else
            {
                bool previousState = L.HQ;
                L.HQ = true;
                if (!UJ(row.WK, totalFirstClaims))
                {
                    row.WK = totalFirstClaims;
                }
                L.HQ = previousState;
            }

            // The second-claim total is reconciled into EK by the same rule, keyed on
            // "menfttKDEDChrAmt".
            if (XV(row, "menfttKDEDChrAmt"))
            {
                if (row.EK > totalSecondClaims && !L.CQ)
                {
                    row.EK = totalSecondClaims;
                }
            }
            else
            {
                bool previousState = L.HQ;
                L.HQ = true;
                if (!UJ(row.EK, totalSecondClaims))
                {
                    row.EK = totalSecondClaims;
                }
                L.HQ = previousState;
            }

            // HK receives the income-excess total, which excludes minors handled by the GRK
            // branch.
            row.HK = totalIncomeExcess;
            XK.FQ = totalMinorAmounts;
        }

        /// <summary>
        /// Copies eight FS6 values from KZK's data into the given row; GQK calls it only when a
        /// spouse is present and L.UZ is set.
        /// </summary>
        private void FQK(ZenleRex.TaxEngine2014.TaxDataRep.GVB row)
        {
            row.M = KZK.SC(KZK.RQ.FS6, "CDBTECRdctbleCnt1");
            row.A = KZK.SC(KZK.RQ.FS6, "CDBTECRdctbleCnt2");
            row.S = KZK.SC(KZK.RQ.FS6, "CDBTECRdctbleCnt3");
            row.N = KZK.SC(KZK.RQ.FS6, "CDBTECWrkFmlyCdAmt");
            row.CK = KZK.SC(KZK.RQ.FS6, "CDBTECFllTmArnedIncdAmt");
            row.RK = KZK.SC(KZK.RQ.FS6, "CDBTECPrtTmArnedIncdAmt");
            row.DK = KZK.SC(KZK.RQ.FS6, "CDBTECTtlArnedIncdAmt");
            row.YK = KZK.SC(KZK.RQ.FS6, "CDBTECPlyrIncmAmt");
        }

        /// <summary>
        /// Adds up eight amounts from each T5013 row, counting a value only when its column is not
        /// null and the value is positive. A slip with HK 100 and IK -50 contributes 100; no rows
        /// give 0.
        /// </summary>
        private double YQK()
        {
            double total = 0.0;

            foreach (ZenleRex.TaxEngine2014.TaxDataRep.TBQ slip in L.RQ.T5013.Rows)
            {
                if (!slip.IsNull("t5013Amt10_RBQ") && slip.HK > 0.0)
                {
                    total += slip.HK;
                }
                if (!slip.IsNull(DER.Z(3676)) && slip.IK > 0.0)
                {
                    total += slip.IK;
                }
                if (!slip.IsNull("t5013AmtJ_RBQ") && slip.TK > 0.0)
                {
                    total += slip.TK;
                }
                if (!slip.IsNull("t5013Amt11_RBQ") && slip.CK > 0.0)
                {
                    total += slip.CK;
                }
                if (!slip.IsNull("t5013AmtP_RBQ") && slip.RK > 0.0)
                {
                    total += slip.RK;
                }
                if (!slip.IsNull("t5013Amt11AC_RBQ") && slip.PK > 0.0)
                {
                    total += slip.PK;
                }
                if (!slip.IsNull("t5013Amt12_RBQ") && slip.DK > 0.0)
                {
                    total += slip.DK;
                }
                if (!slip.IsNull("t5013AmtW_RBQ") && slip.NK > 0.0)
                {
                    total += slip.NK;
                }
            }

            return total;
        }

        /// <summary>
        /// Adds the positive values of one column across a table looked up by name, and gives 0
        /// when the lookup returns null. Any row whose null check or conversion throws is skipped
        /// without stopping the sum.
        /// </summary>
        private double OQK(string tableName, string columnName)
        {
            double total = 0.0;
            DataTable table = L.YQ(tableName);

            if (table != null)
            {
                for (int i = 0; i < table.Rows.Count; i++)
                {
                    try
                    {
                        if (!table.Rows[i].IsNull(table.Columns[columnName]))
                        {
                            double value = Convert.ToDouble(table.Rows[i][columnName]);
                            if (value > 0.0)
                            {
                                total += value;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return total;
        }

        /// <summary>
        /// Each read recomputes the total. It adds three table columns and the YQK total as income,
        /// and the positive CK amounts among EK, TK, NK, KZ and UK as deductions. It stores PU of
        /// the two in AK.IB and returns the income alone.
        /// </summary>
        private double WQK
        {
            get
            {
                double income = 0.0;
                double deductions = 0.0;
                income += OQK("T3PensionInformation", "T3510000A_BBQ");
                income += OQK("PensionIncome", "T3510000A_BBQ");
                income += OQK("OverContributionWorkSheet3", "RWEAmt_LBQ");
                income += YQK();
                if (CK.EK > 0.0)
                {
                    deductions += CK.EK;
                }
                if (CK.TK > 0.0)
                {
                    deductions += CK.TK;
                }
                if (CK.NK > 0.0)
                {
                    deductions += CK.NK;
                }
                if (CK.KZ > 0.0)
                {
                    deductions += CK.KZ;
                }
                if (CK.UK > 0.0)
                {
                    deductions += CK.UK;
                }
                AK.IB = PU(income, deductions);
                return income;
            }
        }

        /// <summary>
        /// Returns at once when the FS6 row at index U is missing or of another row type.
        /// </summary>
        private void GQK()
        {
            ZenleRex.TaxEngine2014.TaxDataRep.GVB row = L.RQ.FS6.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.GVB;

            if (row == null)
            {
                return;
            }

            // When GK ends above this fixed limit, AK.IB is zeroed at the end, overwriting the
            // value WQK stores below.
            double incomeLimit = 34391.0;
            double eligibleIncome = WQK;
            // Eligibility starts as the negation of L.TZ; the entry-date, emigration-date and
            // death-date checks can only turn it off.
            bool eligible = !L.TZ;

            // The entry date is read as yyyymmdd, month at offset 4 and day at offset 6, with the
            // year forced to the tax year. Arrival on or before June 30 makes the person
            // ineligible; an entry date not eight characters long is not read.
            if (L.HZ && L.UC(L.RQ.UserInfo, "sdtebrdatt").Length == 8)
            {
                string entryDateText = L.UC(L.RQ.UserInfo, "sdtebrdatt");
                // Non-numeric digits or an impossible month or day throw here, and nothing in this
                // method catches them.
                int month = Convert.ToInt32(entryDateText.Substring(4, 2));
                int day = Convert.ToInt32(entryDateText.Substring(6, 2));
                DateTime entryDate = new DateTime(RMR.Z, month, day);
                if (entryDate <= new DateTime(RMR.Z, 6, 30))
                {
                    eligible = false;
                }
            }

            if (eligible)
            {
                string emigrationDate = "";
                string deathDate = "";
                if (!QK.UD())
                {
                    emigrationDate = SJ(QK, "SEMexmdatrpdt");
                }
                if (!QK.XF())
                {
                    deathDate = SJ(QK, "WDcsdeathdt");
                }
                // A non-empty emigration or death date, read only when its null check fails, makes
                // the person ineligible.
                eligible = emigrationDate.Length == 0 && deathDate.Length == 0;
            }

            // Ineligibility marks the four flags Q, B, MK and EK with "x".
            if (!eligible)
            {
                row.Q = "x";
                row.B = "x";
                row.MK = "x";
                row.EK = "x";
            }

            int entryCount = IJ(L.RQ.UserSchedule11, "UserFedWorkSheetQtyCreditCard");

            // With && binding tighter than ||, the flags are reset when any one holds: OJ() under
            // 19 with JU and MZK both false; more than three entries with XV not holding for
            // "KDEEligCamp"; or XV holding for AK "KDEEligBld". Flags that are null or already "2"
            // are left alone.
            if ((OJ() < 19 && !JU && !MZK) || (entryCount > 3 && !XV(row, "KDEEligCamp") || XV(AK, "KDEEligBld")))
            {
                if (!row.JZ() && !row.Q.Equals("2"))
                {
                    row.Q = "x";
                }
                if (!row.NZ() && !row.B.Equals("2"))
                {
                    row.B = "x";
                }
                if (!row.XC() && !row.MK.Equals("2"))
                {
                    row.MK = "x";
                }
                if (!row.ZC() && !row.EK.Equals("2"))
                {
                    row.EK = "x";
                }
            }

            // Under JU, Q becomes "2" when the community flag is "1", or when QK.IK is neither "6"
            // nor "9", XV holds for MaritalDesc and not for ESSpouseNetIncome; the latter also
            // sets AK to "2". Without JU, a Q of "1" reverts to "x" and AK is marked "x".
            if (JU && !row.JZ() && !row.Q.Equals("2"))
            {
                if (SJ(AK, "UsrFedKDEELgblCommunity").Equals("1"))
                {
                    row.Q = "2";
                }
                if (!QK.IK.Equals("6") && !QK.IK.Equals("9") && XV(AK, "MaritalDesc") && !XV(AK, "ESSpouseNetIncome"))
                {
                    row.Q = "2";
                    row.AK = "2";
                }
            }
            else
            {
                if (!row.JZ() && row.Q.Equals("1"))
                {
                    row.Q = "x";
                }
                row.AK = "x";
            }

            // hasSpouse is read after Q and AK were updated above.
            bool hasSpouse = XV(row, "KDEEligAdamt");

            if (!row.NZ() && !row.B.Equals("2"))
            {
                // dependantAge starts at 99 and the scan stops at the first dependant under 19. A
                // birth date whose year fails to parse still writes 0 into dependantAge, so if no
                // later date parses, B is still set to "1".
                int dependantAge = 99;

                try
                {
                    foreach (DataRow dataRow in L.RQ.Dependant.Rows)
                    {
                        ZenleRex.TaxEngine2014.TaxDataRep.KVB dependant = dataRow as ZenleRex.TaxEngine2014.TaxDataRep.KVB;

                        if (dataRow != null && !dependant.WZ() && dependant.C.Length == 8 && int.TryParse(dependant.C.Substring(0, 4), out dependantAge))
                        {
                            dependantAge = RMR.Z - dependantAge;
                            if (dependantAge < 19)
                            {
                                break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                if (dependantAge < 19)
                {
                    row.B = "1";
                }
                else if (row.B.Equals("1"))
                {
                    row.B = "x";
                }
            }

            // hasDependant is read after B was updated above, so the automatic setting of B feeds
            // into isSingle and the rate choice.
            bool hasDependant = XV(row, "KDEEligCamp");
            bool isSingle = !hasSpouse && !hasDependant;

            row.C = CK.Q + CK.D;
            ZenleRex.TaxEngine2014.TaxDataRep.KCQ line130Row = L.RQ.UserT1Line130.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.KCQ;
            row.R = line130Row.S;
            row.D = eligibleIncome;
            row.V = PU(V.YZ, SBK + WK.ER);
            row.KK = V.L + V.QZ;
            row.BK = CK.N + CK.BK;

            // Spouse amounts come from FS6 through FQK when L.UZ is set, or from QK and AK fields
            // otherwise. Without a spouse, all eight spouse fields are zeroed so that the sums
            // below ignore them.
            if (hasSpouse)
            {
                if (L.UZ)
                {
                    FQK(row);
                }
                else
                {
                    row.CK = PU(QK.BZ, AK.LZ + AK.ZQ);
                    row.DK = QK.CZ + QK.DZ;
                    row.YK = QK.QZ + QK.RZ;
                }
            }
            else
            {
                row.M = 0.0;
                row.A = 0.0;
                row.S = 0.0;
                row.N = 0.0;
                row.CK = 0.0;
                row.RK = 0.0;
                row.DK = 0.0;
                row.YK = 0.0;
            }

            // W sums the person's own income lines and L the spouse's four lines, giving U as the
            // total. GK combines the two adjusted amounts QK and WK and is the figure tested
            // against incomeLimit.
            row.W = row.C + row.R + row.D + row.O;
            row.L = row.M + row.A + row.S + row.N;
            row.U = row.W + row.L;
            row.ZK = row.V + row.XK + row.KK;
            row.QK = PU(row.ZK, row.BK);
            row.FK = row.CK + row.RK + row.DK;
            row.WK = PU(row.FK, row.YK);
            row.GK = row.QK + row.WK;
            // These are the default values; WI "1" to "4" replaces them, and any other WI keeps
            // them.
            row.IK = 3000.0;
            row.DZ = 1150.0;
            double primaryRate = 25.0;
            double alternateRate = 25.0;
            double primaryReductionRate = 15.0;
            double alternateReductionRate = 15.0;
            double supplementRate = 0.25;
            double singleMaximum = 998.0;
            double familyMaximum = 1813.0;
            double singleThreshold = 11332.0;
            double familyThreshold = 15649.0;
            double singleSupplementThreshold = 17988.0;
            double familySupplementThreshold = 27737.0;
            double primarySupplementReductionRate = 7.5;
            double alternateSupplementReductionRate = 15.0;
            double supplementMaximum = 499.0;

            switch (WI)
            {
                case "1":
                    row.IK = 4750.0;
                    row.DZ = 2295.0;
                    alternateRate = (primaryRate = 20.4);
                    singleMaximum = 1206.0;
                    familyMaximum = 1914.0;
                    singleThreshold = 12411.0;
                    familyThreshold = 16728.0;
                    alternateReductionRate = (primaryReductionRate = 16.5);
                    supplementRate = 0.21;
                    supplementMaximum = 556.0;
                    singleSupplementThreshold = 19712.0;
                    familySupplementThreshold = 28314.0;
                    primarySupplementReductionRate = 8.5;
                    alternateSupplementReductionRate = 17.0;
                    break;
                case "2":
                    row.IK = 2760.0;
                    row.DZ = 910.0;
                    alternateRate = (primaryRate = 20.0);
                    singleMaximum = 1090.0;
                    familyMaximum = 1635.0;
                    singleThreshold = 11872.0;
                    familyThreshold = 16189.0;
                    alternateReductionRate = (primaryReductionRate = 15.0);
                    supplementRate = 0.25;
                    supplementMaximum = 499.0;
                    singleSupplementThreshold = 19138.0;
                    familySupplementThreshold = 27089.0;
                    primarySupplementReductionRate = 7.5;
                    alternateSupplementReductionRate = 15.0;
                    break;
                case "3":
                    row.IK = 6000.0;
                    row.DZ = 4800.0;
                    // Case "3" uses half the base and reduction rates for a single person (5.1 and
                    // 4.1) compared with a spouse or dependant (10.2 and 8.2).
                    if (!hasSpouse && !hasDependant)
                    {
                        primaryRate = 5.1;
                        alternateRate = 5.1;
                        primaryReductionRate = 4.1;
                        alternateReductionRate = 4.1;
                    }
                    else
                    {
                        primaryRate = 10.2;
                        alternateRate = 10.2;
                        primaryReductionRate = 8.2;
                        alternateReductionRate = 8.2;
                    }
                    singleMaximum = 640.0;
                    familyMaximum = 1280.0;
                    singleThreshold = 21585.0;
                    familyThreshold = 27521.0;
                    supplementRate = 0.25;
                    supplementMaximum = 313.0;
                    singleSupplementThreshold = 37234.0;
                    familySupplementThreshold = 43170.0;
                    primarySupplementReductionRate = 7.5;
                    alternateSupplementReductionRate = 15.0;
                    break;
                case "4":
                    supplementRate = 0.2;
                    // Case "4" first sets both thresholds to 12024.6, and only the dependant-only
                    // branch keeps that value. This is also the only case that writes row.YZ.
                    singleThreshold = (familyThreshold = 12024.6);
                    if (hasSpouse && hasDependant)
                    {
                        row.IK = 3600.0;
                        primaryRate = (alternateRate = 8.0);
                        singleMaximum = (familyMaximum = 985.12);
                        singleThreshold = 18488.8;
                        familyThreshold = 18488.8;
                        singleSupplementThreshold = (familySupplementThreshold = 23414.4);
                    }
                    else if (hasSpouse)
                    {
                        row.IK = 3600.0;
                        primaryRate = (alternateRate = 20.5);
                        singleMaximum = (familyMaximum = 2524.37);
                        singleThreshold = 18408.8;
                        familyThreshold = 18408.8;
                        singleSupplementThreshold = (familySupplementThreshold = 31030.65);
                    }
                    else if (hasDependant)
                    {
                        row.IK = 2400.0;
                        primaryRate = (alternateRate = 12.0);
                        singleMaximum = (familyMaximum = 946.32);
                        singleSupplementThreshold = (familySupplementThreshold = 16756.2);
                    }
                    else
                    {
                        row.IK = 2400.0;
                        primaryRate = (alternateRate = 20.5);
                        singleMaximum = (familyMaximum = 1616.63);
                        singleThreshold = (familyThreshold = 11988.9);
                        supplementRate = 0.4;
                        singleSupplementThreshold = (familySupplementThreshold = 20072.05);
                    }
                    row.DZ = 1200.0;
                    row.YZ = supplementRate;
                    primaryReductionRate = 20.0;
                    alternateReductionRate = 20.0;
                    supplementMaximum = 518.84;
                    primarySupplementReductionRate = 10.0;
                    alternateSupplementReductionRate = 20.0;
                    break;
            }

            // In every branch the two base rates and the two reduction rates are equal, so this
            // choice changes only the supplement reduction rate AZ, for example 7.5 versus 15
            // under the defaults.
            if (XV(row, "authkdeepleg"))
            {
                row.PK = primaryRate;
                row.BZ = primaryReductionRate;
                row.AZ = primarySupplementReductionRate;
            }
            else
            {
                row.PK = alternateRate;
                row.BZ = alternateReductionRate;
                row.AZ = alternateSupplementReductionRate;
            }

            // When XV holds for "eligekdeeamt", the credit is built from U less IK at PK percent,
            // capped by the single or family maximum in JK. It is reduced by BZ percent of what PU
            // gives for GK and the threshold. A PK of 25 is applied as 0.25.
            if (XV(row, "eligekdeeamt"))
            {
                row.HK = row.U;
                row.TK = PU(row.HK, row.IK);
                row.NK = LU(row.TK, row.PK / 100.0);
                if (isSingle)
                {
                    row.JK = singleMaximum;
                    row.XZ = singleThreshold;
                }
                else
                {
                    row.JK = familyMaximum;
                    row.XZ = familyThreshold;
                }
                row.UK = row.NK;
                if (row.UK > row.JK)
                {
                    row.UK = row.JK;
                }
                row.VK = row.GK;
                row.KZ = PU(row.VK, row.XZ);
                row.QZ = LU(row.KZ, row.BZ / 100.0);
                row.CZ = PU(row.UK, row.QZ);
            }
            else
            {
                row.HK = 0.0; row.TK = 0.0; row.NK = 0.0; row.JK = 0.0;
                row.XZ = 0.0; row.UK = 0.0; row.VK = 0.0; row.KZ = 0.0;
                row.QZ = 0.0; row.CZ = 0.0;
            }
            // Without the supplement switch, the supplement fields are zeroed and ZK.DK gets the
            // base credit CZ alone.
            if (!XV(row, "icmebcadimcrtsw"))
            {
                row.RZ = 0.0;
                row.FZ = 0.0; row.OZ = 0.0; row.WZ = 0.0; row.GZ = 0.0; row.MZ = 0.0;
                row.EZ = 0.0; row.SZ = 0.0; row.IZ = 0.0; row.TZ = 0.0; row.PZ = 0.0;
                ZK.DK = row.CZ;
                if (row.GK > incomeLimit)
                {
                    AK.IB = 0.0;
                    return;
                }
            }
            else
            {
                // The supplement uses only the person's own income W, from which DZ is taken, at
                // supplementRate. It is capped at supplementMaximum, then reduced by AZ percent
                // against a single or family threshold. PZ adds the reduced supplement to CZ, and
                // that total goes into ZK.DK.
                row.RZ = row.W;
                row.FZ = PU(row.RZ, row.DZ);
                row.OZ = LU(row.FZ, supplementRate);
                row.WZ = supplementMaximum;
                if (row.WZ > row.OZ) row.WZ = row.OZ;
                row.GZ = row.GK;
                if (isSingle)
                    row.MZ = singleSupplementThreshold;
                else
                    row.MZ = familySupplementThreshold;
                row.EZ = PU(row.GZ, row.MZ);
                row.SZ = LU(row.EZ, row.AZ / 100.0);
                row.IZ = PU(row.WZ, row.SZ);
                row.TZ = row.CZ;
                row.PZ = row.IZ + row.TZ;
                ZK.DK = row.PZ;
                // In both branches an income above incomeLimit zeroes AK.IB, and this return ends
                // the method, which would end here in any case.
                if (row.GK > incomeLimit)
                {
                    AK.IB = 0.0;
                    return;
                }
            }
        }
    }
}
