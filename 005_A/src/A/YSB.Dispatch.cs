/*
 * Routes a command key for a field and row index to the actions of this partial class. CDK and RDK
 * share one shape: they record the current key, field and index, set L.MQ, turn the key into a
 * command name, look it up in a lazily built static map of decoded names to action numbers, and
 * run the calls for that action. In CDK many actions stop early when XR is set; RDK has no XR
 * checks. Both end in a finally block that runs OZK and JI when NC or TC was set during dispatch,
 * clears the shared fields and restores L.MQ. DDK and FDK are entry points that test QQ first.
 */
using System;
using System.Collections.Generic;

namespace A
{
    public abstract partial class YSB : FSB
    {
        #region Function

        /// <summary>
        /// Maps each decoded string to its position in ids, and that position is the action number
        /// the dispatch switch uses. For example, the first offset listed, 799, becomes action 0.
        /// Dictionary.Add throws ArgumentException if two offsets decode to the same string, so
        /// every offset in a list must yield a distinct name.
        /// </summary>
        private static Dictionary<string, int> CreateCommandMap(int[] ids)
        {
            Dictionary<string, int> map = new Dictionary<string, int>(ids.Length);
            for (int i = 0; i < ids.Length; i++)
            {
                map.Add(DER.Z(ids[i]), i);
            }
            return map;
        }

        /// <summary>
        /// Dispatches a command and honours XR. When XR is true, most actions return before their
        /// follow-up calls, and three of them add their name to KR instead. The caller's L.MQ is
        /// saved here and restored in finally, so a nested dispatch leaves it as it found it.
        /// </summary>
        private void CDK(string key, string fieldName, int index)
        {
            bool previous = L.MQ;
            try
            {
                // NC and TC are cleared first so that only calls made during this dispatch can
                // request the OZK and JI runs in finally.
                TC = false;
                NC = false;
                L.MQ = true;
                string command = key;
                // JC, UC and VC hold the current key, field and index for the methods called
                // below; finally resets them.
                JC = key;
                UC = fieldName;
                VC = index;
                // The key at offset 29 is resolved by WKK from the field and index, and GP is
                // called after. Any other key may be rewritten by a DSB handler that L.HR finds
                // for the command and index; when no handler is found, the key stays unchanged.
                if (command.Equals(DER.Z(29)))
                {
                    command = WKK(fieldName, index);
                    GP();
                }
                else
                {
                    DSB handler = L.HR(command, index);
                    if (handler != null)
                    {
                        command = handler.ZI(key, fieldName);
                    }
                }
                // An empty command leaves nothing to run; returning here still runs the finally
                // block.
                if (command.Length == 0)
                {
                    return;
                }
                // The map is built on the first dispatch and kept in static CER.S, so every
                // instance shares it. Its 87 offsets give actions 0 to 86, and their order must
                // match the case labels below.
                if (CER.S == null)
                {
                    CER.S = CreateCommandMap(new int[]
                    {
                        799, 5609, 4585, 16477, 16492, 5452, 3180, 16525, 16548, 5140,
                        16557, 14198, 3066, 4880, 11996, 16576, 3422, 14817, 16603, 3907,
                        16618, 16629, 16638, 16647, 5908, 4786, 16670, 5351, 15316, 4698,
                        16689, 16700, 16711, 4526, 16722, 3586, 16733, 16740, 16751, 4630,
                        16762, 7215, 4277, 4744, 16771, 16796, 13975, 4733, 16821, 16832,
                        5666, 4066, 4350, 13765, 16853, 6756, 1068, 4018, 14630, 4405,
                        14115, 7266, 4459, 5299, 5702, 3961, 16876, 4122, 3671, 6560,
                        5099, 310, 7627, 7649, 7675, 16889, 16900, 16911, 16926, 16937,
                        16956, 16975, 16994, 17013, 17032, 17051, 17070
                    });
                }
                int action;
                // Every case returns, so the code after the switch runs only for commands missing
                // from the map.
                if (CER.S.TryGetValue(command, out action))
                {
                    switch (action)
                    {
                        // Any exception from MP is swallowed, so a failure for this field just
                        // ends the dispatch, and the finally cleanup still runs.
                        case 0:
                            try
                            {
                                MP(fieldName);
                            }
                            catch (Exception)
                            {
                            }
                            return;
                        // XR is tested before MQK and BBK. This guard-then-call shape repeats
                        // through most of the cases that follow.
                        case 1:
                            if (XR)
                            {
                                return;
                            }
                            MQK();
                            BBK(false);
                            return;
                        // Several keys share one action by falling through; actions 2 and 3 both
                        // just call BBK(false).
                        case 2:
                        case 3:
                            if (XR)
                            {
                                return;
                            }
                            BBK(false);
                            return;
                        case 4:
                            if (XR)
                            {
                                return;
                            }
                            GN();
                            BBK(false);
                            return;
                        // Only VZK runs, and only when XR is false.
                        case 5:
                            if (XR)
                            {
                                return;
                            }
                            VZK();
                            return;
                        case 6:
                        case 7:
                            if (XR)
                            {
                                return;
                            }
                            JZK();
                            return;
                        // Four keys share this action, which calls NZK when XR is false.
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                            if (XR)
                            {
                                return;
                            }
                            NZK();
                            return;
                        // Behaves like actions 8 to 11, but GT also runs when the field name
                        // matches either decoded name at offsets 12919 and 12945. UC holds
                        // fieldName at this point.
                        case 12:
                            if (XR)
                            {
                                return;
                            }
                            NZK();
                            if (UC.Equals(DER.Z(12919)) || UC.Equals(DER.Z(12945)))
                            {
                                GT();
                            }
                            return;
                        case 13:
                            if (XR)
                            {
                                return;
                            }
                            VBK();
                            NZK();
                            return;
                        // XR stops the whole ZQK, KRK, GT sequence before any of it runs.
                        case 14:
                        case 15:
                            if (XR)
                            {
                                return;
                            }
                            ZQK();
                            KRK();
                            GT();
                            return;
                        // From here on, many actions make their first call regardless of XR and
                        // read XR only afterwards. The value XR has once DQK returns decides
                        // whether GT follows.
                        case 16:
                        case 17:
                            DQK();
                            if (XR)
                            {
                                return;
                            }
                            GT();
                            return;
                        case 18:
                            ACK();
                            if (XR)
                            {
                                return;
                            }
                            GT();
                            return;
                        // Three keys share TQK, which runs before XR is read.
                        case 19:
                        case 20:
                        case 21:
                            TQK();
                            if (XR)
                            {
                                return;
                            }
                            GT();
                            return;
                        case 22:
                        case 23:
                            if (XR)
                            {
                                return;
                            }
                            BBK(false);
                            return;
                        // ZP runs with no XR check, and nothing follows it.
                        case 24:
                            ZP();
                            return;
                        case 25:
                        case 26:
                            JQK();
                            if (XR)
                            {
                                return;
                            }
                            NZK();
                            return;
                        case 27:
                        case 28:
                            if (XR)
                            {
                                return;
                            }
                            GT();
                            return;
                        case 29:
                            RRK();
                            if (XR)
                            {
                                return;
                            }
                            NZK();
                            return;
                        case 30:
                            QRK();
                            if (XR)
                            {
                                return;
                            }
                            GT();
                            return;
                        case 31:
                            ECK();
                            if (XR)
                            {
                                return;
                            }
                            BBK(false);
                            return;
                        case 32:
                            BRK();
                            if (XR)
                            {
                                return;
                            }
                            GT();
                            return;
                        case 33:
                            KRK();
                            if (XR)
                            {
                                return;
                            }
                            GT();
                            return;
                        case 34:
                            RBK();
                            if (XR)
                            {
                                return;
                            }
                            GT();
                            return;
                        case 35:
                            FCK();
                            if (XR)
                            {
                                return;
                            }
                            NZK();
                            return;
                        // ZRK runs first; BBK(false) follows only when XR is false.
                        case 36:
                        case 37:
                            ZRK();
                            if (XR)
                            {
                                return;
                            }
                            BBK(false);
                            return;
                        // TRK runs whatever XR is.
                        case 38:
                            TRK();
                            return;
                        // Three keys call OZK directly. This is separate from the OZK call that
                        // finally makes when NC is set.
                        case 39:
                        case 40:
                        case 41:
                            if (XR)
                            {
                                return;
                            }
                            OZK();
                            return;
                        // When XR is set, the name at offset 4277 is added to KR and nothing else
                        // runs. Otherwise GCK and MCK run, bracketed by L.XB.EQ and L.XB.AQ with
                        // the same name whenever L.UZ is true.
                        case 42:
                            if (XR)
                            {
                                KR.Add(DER.Z(4277));
                                return;
                            }
                            if (L.UZ)
                            {
                                L.XB.EQ(DER.Z(4277));
                            }
                            GCK();
                            MCK();
                            if (L.UZ)
                            {
                                L.XB.AQ(DER.Z(4277));
                            }
                            // EC is true only for the duration of this GT call.
                            EC = true;
                            GT();
                            EC = false;
                            return;
                        // Thirteen keys share this action, which only calls GT when XR is false.
                        case 43:
                        case 44:
                        case 45:
                        case 46:
                        case 47:
                        case 48:
                        case 49:
                        case 50:
                        case 51:
                        case 52:
                        case 53:
                        case 54:
                        case 55:
                            if (XR)
                            {
                                return;
                            }
                            GT();
                            return;
                        // KDK always runs. NRK is added only for the field named at offset 15545,
                        // and it runs before XR is tested.
                        case 56:
                            KDK();
                            if (fieldName.Equals(DER.Z(15545)))
                            {
                                NRK();
                            }
                            if (XR)
                            {
                                return;
                            }
                            GT();
                            return;
                        // OP always runs. Then, for the field at offset 4037 and when WI equals
                        // the name at offset 330, the value EU reads from L.RQ.UserT5007 for that
                        // field goes to TJ. A true result calls L.GR with null and the name at
                        // offset 17081.
                        case 57:
                            OP();
                            if (fieldName.Equals(DER.Z(4037)))
                            {
                                if (WI.Equals(DER.Z(330)))
                                {
                                    if (TJ(EU(L.RQ.UserT5007, DER.Z(4037))))
                                    {
                                        L.GR(null, DER.Z(17081));
                                    }
                                }
                            }
                            if (XR)
                            {
                                return;
                            }
                            GT();
                            return;
                        // WP and CRK both run before XR is looked at.
                        case 58:
                            WP();
                            CRK();
                            if (XR)
                            {
                                return;
                            }
                            GT();
                            return;
                        case 59:
                        case 60:
                        case 61:
                            BP();
                            if (XR)
                            {
                                return;
                            }
                            GT();
                            return;
                        case 62:
                            RP();
                            if (XR)
                            {
                                return;
                            }
                            GT();
                            return;
                        case 63:
                            DP();
                            if (XR)
                            {
                                return;
                            }
                            GT();
                            return;
                        case 64:
                            NRK();
                            if (XR)
                            {
                                return;
                            }
                            GT();
                            return;
                        // LRK receives the field name. QP always follows it, and GT follows only
                        // when XR is false.
                        case 65:
                        case 66:
                            LRK(fieldName);
                            QP();
                            if (XR)
                            {
                                return;
                            }
                            GT();
                            return;
                        // As with action 42, XR adds a name to KR (here the one at offset 4122)
                        // instead of running anything. Otherwise YP and CRK run, then GT(false),
                        // KRK and GT(), so GT is reached twice, in a fixed order and with
                        // different arguments.
                        case 67:
                            if (XR)
                            {
                                KR.Add(DER.Z(4122));
                                return;
                            }
                            YP();
                            CRK();
                            GT(false);
                            KRK();
                            GT();
                            return;
                        // Follows the same pattern as action 67, with FP in place of YP and CRK,
                        // and the name at offset 3671 added to KR under XR.
                        case 68:
                            if (XR)
                            {
                                KR.Add(DER.Z(3671));
                                return;
                            }
                            FP();
                            GT(false);
                            KRK();
                            GT();
                            return;
                        case 69:
                            XCK();
                            if (XR)
                            {
                                return;
                            }
                            NZK();
                            return;
                        // Makes the same JZK call as actions 6 and 7, under a separate key.
                        case 70:
                            if (XR)
                            {
                                return;
                            }
                            JZK();
                            return;
                        // JRK runs whatever XR is, and GT is not called afterwards.
                        case 71:
                            JRK();
                            return;
                        // Three more keys share the BBK(false) action.
                        case 72:
                        case 73:
                        case 74:
                            if (XR)
                            {
                                return;
                            }
                            BBK(false);
                            return;
                        // Recomputes the row of L.RQ.RC383 at index U, read as an MKQ, with no XR
                        // check and no GT call. It sets O = B + Q, C = W + M and A = R + D. When A
                        // exceeds C, R is capped at C, PU recomputes D from C and R, and A is
                        // summed again. For example, with W = 100, M = 0, R = 120 and D = 10, C is
                        // 100 and A is 130, so R becomes 100 before PU sets D.
                        case 75:
                            {
                                ZenleRex.TaxEngine2014.TaxDataRep.MKQ entry = L.RQ.RC383.Rows[U] as ZenleRex.TaxEngine2014.TaxDataRep.MKQ;
                                entry.O = entry.B + entry.Q;
                                entry.C = entry.W + entry.M;
                                entry.A = entry.R + entry.D;
                                if (entry.A > entry.C)
                                {
                                    if (entry.R > entry.C)
                                    {
                                        entry.R = entry.C;
                                    }
                                    entry.D = PU(entry.C, entry.R);
                                    entry.A = entry.R + entry.D;
                                }
                                return;
                            }
                        // URK runs with no XR check.
                        case 76:
                        case 77:
                            URK();
                            return;
                        // Eight keys lead to XDK, which is called whatever XR is.
                        case 78:
                        case 79:
                        case 80:
                        case 81:
                        case 82:
                        case 83:
                        case 84:
                        case 85:
                            XDK();
                            return;
                        // WCK always runs; GT follows only when XR is false.
                        case 86:
                            WCK();
                            if (XR)
                            {
                                return;
                            }
                            GT();
                            return;
                    }
                }
                // Handles commands the map does not list. NI gets the command, field and index
                // even when XR is true, but NZK runs only if NI returns true and XR is false.
                if (NI(command, fieldName, index) && !XR)
                {
                    NZK();
                }
            }
            finally
            {
                // OZK and JI run here only if something during the dispatch set NC or TC. This
                // holds after an early return or an exception too.
                if (NC)
                {
                    OZK();
                }
                if (TC)
                {
                    JI();
                }
                // The flags and the current key, field and index are cleared, with VC back to -1,
                // so the next dispatch starts from nothing.
                NC = false;
                TC = false;
                JC = "";
                UC = "";
                VC = -1;
                // The saved value is restored rather than false, so an outer dispatch keeps its
                // L.MQ when dispatches nest.
                L.MQ = previous;
            }
        }

        /// <summary>
        /// Uses the same key resolution, flag handling and cleanup as CDK. No action here checks XR
        /// and nothing is added to KR, so every matched action runs its full sequence.
        /// </summary>
        private void RDK(string key, string fieldName, int index)
        {
            bool previous = L.MQ;
            try
            {
                TC = false;
                NC = false;
                L.MQ = true;
                string command = key;
                JC = key;
                UC = fieldName;
                VC = index;
                if (command.Equals(DER.Z(29)))
                {
                    command = WKK(fieldName, index);
                    GP();
                }
                else
                {
                    DSB handler = L.HR(command, index);
                    if (handler != null)
                    {
                        command = handler.ZI(key, fieldName);
                    }
                }
                if (command.Length == 0)
                {
                    return;
                }
                // This map is kept in static CER.N, apart from CER.S. Its 73 offsets leave out
                // some names and order others differently, so one name can get a different action
                // number here. Offset 3066, for example, is action 12 in CDK and action 8 here.
                if (CER.N == null)
                {
                    CER.N = CreateCommandMap(new int[]
                    {
                        799, 5609, 4585, 16477, 16492, 5452, 3180, 16525, 3066, 16548,
                        14198, 4880, 11996, 16576, 3422, 14817, 16603, 3907, 16638, 16647,
                        5908, 4786, 16670, 5351, 4698, 16689, 16700, 16711, 4526, 16722,
                        3586, 16733, 16740, 16751, 4630, 16762, 7215, 4277, 4744, 16771,
                        16796, 13975, 4733, 16821, 16832, 5666, 4066, 4350, 13765, 16853,
                        6756, 1068, 4018, 14630, 4405, 14115, 7266, 4459, 5299, 5702,
                        3961, 16876, 4122, 3671, 6560, 5099, 310, 7627, 7649, 7675,
                        16900, 16911, 17070
                    });
                }
                int action;
                if (CER.N.TryGetValue(command, out action))
                {
                    switch (action)
                    {
                        // As in CDK, a failure in MP is swallowed and ends the dispatch.
                        case 0:
                            try
                            {
                                MP(fieldName);
                            }
                            catch (Exception)
                            {
                            }
                            return;
                        case 1:
                            MQK();
                            BBK(false);
                            return;
                        case 2:
                        case 3:
                            BBK(false);
                            return;
                        case 4:
                            GN();
                            BBK(false);
                            return;
                        case 5:
                            VZK();
                            return;
                        case 6:
                        case 7:
                            JZK();
                            return;
                        case 8:
                        case 9:
                        case 10:
                            NZK();
                            return;
                        // VBK runs before NZK, unlike the plain NZK group above.
                        case 11:
                            VBK();
                            NZK();
                            return;
                        case 12:
                        case 13:
                            ZQK();
                            KRK();
                            GT();
                            return;
                        // DQK and GT always run as a pair, since there is no XR test to skip GT.
                        case 14:
                        case 15:
                            DQK();
                            GT();
                            return;
                        case 16:
                            ACK();
                            GT();
                            return;
                        case 17:
                            TQK();
                            GT();
                            return;
                        case 18:
                        case 19:
                            BBK(false);
                            return;
                        case 20:
                            ZP();
                            return;
                        case 21:
                        case 22:
                            JQK();
                            NZK();
                            return;
                        case 23:
                            GT();
                            return;
                        case 24:
                            RRK();
                            NZK();
                            return;
                        case 25:
                            QRK();
                            GT();
                            return;
                        case 26:
                            ECK();
                            BBK(false);
                            return;
                        case 27:
                            BRK();
                            GT();
                            return;
                        case 28:
                            KRK();
                            GT();
                            return;
                        case 29:
                            RBK();
                            GT();
                            return;
                        case 30:
                            FCK();
                            NZK();
                            return;
                        case 31:
                        case 32:
                            ZRK();
                            BBK(false);
                            return;
                        case 33:
                            TRK();
                            return;
                        case 34:
                        case 35:
                        case 36:
                            OZK();
                            return;
                        // Matches CDK's action 42 without the XR branch. L.XB.EQ and AQ bracket
                        // GCK and MCK only when L.UZ is set, and EC is true only around GT.
                        case 37:
                            if (L.UZ)
                            {
                                L.XB.EQ(DER.Z(4277));
                            }
                            GCK();
                            MCK();
                            if (L.UZ)
                            {
                                L.XB.AQ(DER.Z(4277));
                            }
                            EC = true;
                            GT();
                            EC = false;
                            return;
                        case 38:
                        case 39:
                        case 40:
                        case 41:
                        case 42:
                        case 43:
                        case 44:
                        case 45:
                        case 46:
                        case 47:
                        case 48:
                        case 49:
                        case 50:
                            GT();
                            return;
                        // NRK runs after KDK only for the field named at offset 15545.
                        case 51:
                            KDK();
                            if (fieldName.Equals(DER.Z(15545)))
                            {
                                NRK();
                            }
                            GT();
                            return;
                        // Makes the same TJ-guarded L.GR call as CDK's action 57.
                        case 52:
                            OP();
                            if (fieldName.Equals(DER.Z(4037)))
                            {
                                if (WI.Equals(DER.Z(330)))
                                {
                                    if (TJ(EU(L.RQ.UserT5007, DER.Z(4037))))
                                    {
                                        L.GR(null, DER.Z(17081));
                                    }
                                }
                            }
                            GT();
                            return;
                        case 53:
                            WP();
                            CRK();
                            GT();
                            return;
                        case 54:
                        case 55:
                        case 56:
                            BP();
                            GT();
                            return;
                        case 57:
                            RP();
                            GT();
                            return;
                        case 58:
                            DP();
                            GT();
                            return;
                        case 59:
                            NRK();
                            GT();
                            return;
                        case 60:
                        case 61:
                            LRK(fieldName);
                            QP();
                            GT();
                            return;
                        // GT(false) comes between CRK and KRK, and GT() comes again at the end.
                        case 62:
                            YP();
                            CRK();
                            GT(false);
                            KRK();
                            GT();
                            return;
                        case 63:
                            FP();
                            GT(false);
                            KRK();
                            GT();
                            return;
                        case 64:
                            XCK();
                            NZK();
                            return;
                        case 65:
                            JZK();
                            return;
                        case 66:
                            JRK();
                            return;
                        case 67:
                        case 68:
                        case 69:
                            BBK(false);
                            return;
                        // No key here reaches CDK's row recomputation or XDK actions. Offsets
                        // 16889 and 16926 to 17051 are not in this map, so those names fall
                        // through to NI.
                        case 70:
                        case 71:
                            URK();
                            return;
                        case 72:
                            WCK();
                            GT();
                            return;
                    }
                }
                // Unlisted commands go to NI, and NZK runs on a true result without the XR test
                // that CDK applies.
                if (NI(command, fieldName, index))
                {
                    NZK();
                }
            }
            finally
            {
                // Same conditional OZK and JI runs and field reset as in CDK.
                if (NC)
                {
                    OZK();
                }
                if (TC)
                {
                    JI();
                }
                NC = false;
                TC = false;
                JC = "";
                UC = "";
                VC = -1;
                // Restores the caller's L.MQ.
                L.MQ = previous;
            }
        }

        /// <summary>
        /// Hook with an empty body; a derived class can override it to run work in DDK just before
        /// GT.
        /// </summary>
        protected virtual void EP()
        {
        }

        /// <summary>
        /// Acts only when QQ is true, sender is an RMR and its TK matches L.TK; a null or other
        /// sender is ignored. L.MQ is true while EP and GT run and is set to false afterwards,
        /// whatever it was before.
        /// </summary>
        public void DDK(object sender)
        {
            RMR source = sender as RMR;
            if (!QQ || source == null || source.TK != L.TK)
            {
                return;
            }
            L.MQ = true;
            try
            {
                EP();
                GT();
            }
            finally
            {
                L.MQ = false;
            }
        }

        /// <summary>
        /// When QQ is true, forwards name as the command key to CDK, with the decoded name at
        /// offset 16318 as the field and index 0.
        /// </summary>
        private void FDK(object sender, string name)
        {
            if (!QQ)
            {
                return;
            }
            CDK(name, DER.Z(16318), 0);
        }
        #endregion Function
    }
}
