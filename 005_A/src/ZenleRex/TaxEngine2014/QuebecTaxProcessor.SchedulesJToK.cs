/*
 * Computes Quebec schedule amounts in the shared data rows VP, XP, YP and ZP, and removes form
 * sheets from an XmlDocument. VMM sums and caps monthly amounts on the first TP_J row, counts
 * months that repeat January or a later amount, and builds the totals up to Line90. It also writes
 * YP.Line458, and along the way it reads NMM, which fills and totals per-row percentages on
 * TPZ1029MD5. OMM keeps or picks the YP.Line449 selection, uses the XMM dependant count, and
 * derives ZP.Line48 and then Line90, Line97 and Line98. RequireSK, YMM and FMM read fields that
 * OMM writes, so they reflect the current figures only after OMM has run.
 */
using System;
using System.Data;
using System.Xml;


namespace ZenleRex.TaxEngine2014 {
    /// <summary>
    /// Summary description for QuebecTaxProcessor.
    /// </summary>
    public partial class QuebecTaxProcessor: ProvincialTaxProcessor {

#region Methods
/// <summary>
/// Works on the first TP_J row only, and the Rows[0] indexer throws if the table has no rows. Every
/// computed line is written back into that row, and the final results also go to XP and YP.
/// </summary>
private void VMM() {
    TaxQCDataRep.TP_JRow tP_JRow = (TaxQCDataRep.TP_JRow)VP.TP_J.Rows[0];

    // Determine amount to be used in equivalent calculation
    double equiv = QD;
    if ((IsMaried == false) && IsChecked(tP_JRow, "Line_64"))
        equiv = HD;
    else if ((UserAge() >= 70) && (SpouseAge() >= 70)) {
        equiv = JD;
        if (IsChecked(tP_JRow, "Line_64") || IsChecked(tP_JRow, "Line_71")) 
            equiv = DD;
    }

    // Validate child care amounts provided

    int count = 0;
    bool line10Calc = false;
    double monthAmnt = 0;
    int line13b = 0;
    bool flag = true;

    // Line30_1 and Line30_2 are capped at YD before they are multiplied by SD further down, so an
    // entry of YD plus 10 is treated as YD.
    if (tP_JRow.Line30_1 > YD)
        tP_JRow.Line30_1 = YD;
    if (tP_JRow.Line30_2 > YD)
        tP_JRow.Line30_2 = YD;

    // Line22_2 to Line22_7 total each of columns 2 to 7 over the twelve months. They use the raw
    // monthly entries, not the capped month sums computed below.
    tP_JRow.Line22_2 = tP_JRow.Jan2 + tP_JRow.Feb2 + tP_JRow.Mar2 + tP_JRow.Apr2 + tP_JRow.May2 + tP_JRow.Jun2 + tP_JRow.Jul2 + tP_JRow.Aug2 + tP_JRow.Sep2 + tP_JRow.Oct2 + tP_JRow.Nov2 + tP_JRow.Dec2;
    tP_JRow.Line22_3 = tP_JRow.Jan3 + tP_JRow.Feb3 + tP_JRow.Mar3 + tP_JRow.Apr3 + tP_JRow.May3 + tP_JRow.Jun3 + tP_JRow.Jul3 + tP_JRow.Aug3 + tP_JRow.Sep3 + tP_JRow.Oct3 + tP_JRow.Nov3 + tP_JRow.Dec3;
    tP_JRow.Line22_4 = tP_JRow.Jan4 + tP_JRow.Feb4 + tP_JRow.Mar4 + tP_JRow.Apr4 + tP_JRow.May4 + tP_JRow.Jun4 + tP_JRow.Jul4 + tP_JRow.Aug4 + tP_JRow.Sep4 + tP_JRow.Oct4 + tP_JRow.Nov4 + tP_JRow.Dec4;
    tP_JRow.Line22_5 = tP_JRow.Jan5 + tP_JRow.Feb5 + tP_JRow.Mar5 + tP_JRow.Apr5 + tP_JRow.May5 + tP_JRow.Jun5 + tP_JRow.Jul5 + tP_JRow.Aug5 + tP_JRow.Sep5 + tP_JRow.Oct5 + tP_JRow.Nov5 + tP_JRow.Dec5;
    tP_JRow.Line22_6 = tP_JRow.Jan6 + tP_JRow.Feb6 + tP_JRow.Mar6 + tP_JRow.Apr6 + tP_JRow.May6 + tP_JRow.Jun6 + tP_JRow.Jul6 + tP_JRow.Aug6 + tP_JRow.Sep6 + tP_JRow.Oct6 + tP_JRow.Nov6 + tP_JRow.Dec6;
    tP_JRow.Line22_7 = tP_JRow.Jan7 + tP_JRow.Feb7 + tP_JRow.Mar7 + tP_JRow.Apr7 + tP_JRow.May7 + tP_JRow.Jun7 + tP_JRow.Jul7 + tP_JRow.Aug7 + tP_JRow.Sep7 + tP_JRow.Oct7 + tP_JRow.Nov7 + tP_JRow.Dec7;

    // Each month sum (Line10 for January through Line21 for December) adds columns 2 to 7 and is
    // capped at that month's column 1 times equiv. For example, if Jan1 is 2 and equiv is 175, a
    // January sum of 400 becomes 350.
    tP_JRow.Line10 = tP_JRow.Jan2 + tP_JRow.Jan3 + tP_JRow.Jan4 + tP_JRow.Jan5 + tP_JRow.Jan6 + tP_JRow.Jan7;
    if (this.DblGreater(tP_JRow.Line10, tP_JRow.Jan1 * equiv))
        tP_JRow.Line10 = tP_JRow.Jan1 * equiv;

    // line10Calc is false when January is nonzero according to NzeroDol. In that case count starts
    // at 1, because January matches itself.
    line10Calc = !NzeroDol(tP_JRow.Line10);
    if (line10Calc == false) {
        count = 1;
    }

    // Validate column 2
    tP_JRow.Line11 = tP_JRow.Feb2 + tP_JRow.Feb3 + tP_JRow.Feb4 + tP_JRow.Feb5 + tP_JRow.Feb6 + tP_JRow.Feb7;
    if (this.DblGreater(tP_JRow.Line11, tP_JRow.Feb1 * equiv))
        tP_JRow.Line11 = tP_JRow.Feb1 * equiv;

    // Each later month either adds to count, when January is nonzero and the month equals January,
    // or goes to the second tally. The first nonzero month that does not match January sets
    // monthAmnt and line13b = 1, and later months equal to monthAmnt add to line13b. Take January
    // 100, February 100, March 80, April 80 and May 100: count is 3, monthAmnt is 80 and line13b
    // is 2.
    if ((line10Calc == false) && this.DblEqual(tP_JRow.Line10, tP_JRow.Line11)) {
        count++;
    } else {
        // February needs no flag test, because no earlier month can have set monthAmnt yet.
        if (NzeroDol(tP_JRow.Line11)) {
            monthAmnt = tP_JRow.Line11;
            flag = false;
            line13b = 1;
        }
    }

    // Validate column 3
    tP_JRow.Line12 = tP_JRow.Mar2 + tP_JRow.Mar3 + tP_JRow.Mar4 + tP_JRow.Mar5 + tP_JRow.Mar6 + tP_JRow.Mar7;
    if (this.DblGreater(tP_JRow.Line12, tP_JRow.Mar1 * equiv))
        tP_JRow.Line12 = tP_JRow.Mar1 * equiv;

    if ((line10Calc == false) && this.DblEqual(tP_JRow.Line10, tP_JRow.Line12)) {
        count++;
    } else if (flag == true) {
        if (NzeroDol(tP_JRow.Line12)) {
            monthAmnt = tP_JRow.Line12;
            flag = false;
            line13b = 1;
        }
    } else {
        // Once flag is false, a month that matches neither January nor monthAmnt is simply
        // skipped, so the two tallies count matching months, not consecutive runs.
        if ((this.DblEqual(monthAmnt, tP_JRow.Line12) == true) && (this.Nzero(monthAmnt) == true)) {
            line13b++;
        }
    }

    // Validate column 4
    tP_JRow.Line13 = tP_JRow.Apr2 + tP_JRow.Apr3 + tP_JRow.Apr4 + tP_JRow.Apr5 + tP_JRow.Apr6 + tP_JRow.Apr7;
    if (this.DblGreater(tP_JRow.Line13, tP_JRow.Apr1 * equiv))
        tP_JRow.Line13 = tP_JRow.Apr1 * equiv;

    if ((line10Calc == false) && this.DblEqual(tP_JRow.Line10, tP_JRow.Line13)) {
        count++;
    } else if (flag == true) {
        if (NzeroDol(tP_JRow.Line13)) {
            monthAmnt = tP_JRow.Line13;
            flag = false;
            line13b = 1;
        }
    } else {
        if ((this.DblEqual(monthAmnt, tP_JRow.Line13) == true) && (this.Nzero(monthAmnt) == true)) {
            line13b++;
        }
    }

    // Validate column 5
    tP_JRow.Line14 = tP_JRow.May2 + tP_JRow.May3 + tP_JRow.May4 + tP_JRow.May5 + tP_JRow.May6 + tP_JRow.May7;
    if (this.DblGreater(tP_JRow.Line14, tP_JRow.May1 * equiv))
        tP_JRow.Line14 = tP_JRow.May1 * equiv;

    if ((line10Calc == false) && this.DblEqual(tP_JRow.Line10, tP_JRow.Line14)) {
        count++;
    } else if (flag == true) {
        if (NzeroDol(tP_JRow.Line14)) {
            monthAmnt = tP_JRow.Line14;
            flag = false;
            line13b = 1;
        }
    } else {
        if (this.DblEqual(monthAmnt, tP_JRow.Line14) == true) {
            if (this.Nzero(monthAmnt) == true) {
                line13b++;
            }
        }
    }

    // Validate column 6
    tP_JRow.Line15 = tP_JRow.Jun2 + tP_JRow.Jun3 + tP_JRow.Jun4 + tP_JRow.Jun5 + tP_JRow.Jun6 + tP_JRow.Jun7;
    if (this.DblGreater(tP_JRow.Line15, tP_JRow.Jun1 * equiv))
        tP_JRow.Line15 = tP_JRow.Jun1 * equiv;

    if ((line10Calc == false) && this.DblEqual(tP_JRow.Line10, tP_JRow.Line15)) {
        count++;
    } else if (flag == true) {
        if (NzeroDol(tP_JRow.Line15)) {
            monthAmnt = tP_JRow.Line15;
            flag = false;
            line13b = 1;
        }
    } else {
        if (this.DblEqual(monthAmnt, tP_JRow.Line15) == true) {
            if (this.Nzero(monthAmnt) == true) {
                line13b++;
            }
        }
    }

    // Validate column 7
    tP_JRow.Line16 = tP_JRow.Jul2 + tP_JRow.Jul3 + tP_JRow.Jul4 + tP_JRow.Jul5 + tP_JRow.Jul6 + tP_JRow.Jul7;
    if (this.DblGreater(tP_JRow.Line16, tP_JRow.Jul1 * equiv))
        tP_JRow.Line16 = tP_JRow.Jul1 * equiv;

    if ((line10Calc == false) && this.DblEqual(tP_JRow.Line10, tP_JRow.Line16)) {
        count++;
    } else if (flag == true) {
        if (NzeroDol(tP_JRow.Line16)) {
            monthAmnt = tP_JRow.Line16;
            flag = false;
            line13b = 1;
        }
    } else {
        if (this.DblEqual(monthAmnt, tP_JRow.Line16) == true) {
            if (this.Nzero(monthAmnt) == true) {
                line13b++;
            }
        }
    }

    // Validate column 8
    tP_JRow.Line17 = tP_JRow.Aug2 + tP_JRow.Aug3 + tP_JRow.Aug4 + tP_JRow.Aug5 + tP_JRow.Aug6 + tP_JRow.Aug7;
    if (this.DblGreater(tP_JRow.Line17, tP_JRow.Aug1 * equiv))
        tP_JRow.Line17 = tP_JRow.Aug1 * equiv;

    if ((line10Calc == false) && this.DblEqual(tP_JRow.Line10, tP_JRow.Line17)) {
        count++;
    } else if (flag == true) {
        if (NzeroDol(tP_JRow.Line17)) {
            monthAmnt = tP_JRow.Line17;
            flag = false;
            line13b = 1;
        }
    } else {
        if ((this.DblEqual(monthAmnt, tP_JRow.Line17) == true) && (this.Nzero(monthAmnt) == true)) {
            line13b++;
        }
    }

    // Validate column 9
    tP_JRow.Line18 = tP_JRow.Sep2 + tP_JRow.Sep3 + tP_JRow.Sep4 + tP_JRow.Sep5 + tP_JRow.Sep6 + tP_JRow.Sep7;
    if (this.DblGreater(tP_JRow.Line18, tP_JRow.Sep1 * equiv))
        tP_JRow.Line18 = tP_JRow.Sep1 * equiv;

    if ((line10Calc == false) && this.DblEqual(tP_JRow.Line10, tP_JRow.Line18)) {
        count++;
    } else if (flag == true) {
        if (NzeroDol(tP_JRow.Line18)) {
            monthAmnt = tP_JRow.Line18;
            flag = false;
            line13b = 1;
        }
    } else {
        if ((this.DblEqual(monthAmnt, tP_JRow.Line18) == true) && (this.Nzero(monthAmnt) == true)) {
            line13b++;
        }
    }

    // Validate column 10
    tP_JRow.Line19 = tP_JRow.Oct2 + tP_JRow.Oct3 + tP_JRow.Oct4 + tP_JRow.Oct5 + tP_JRow.Oct6 + tP_JRow.Oct7;
    if (this.DblGreater(tP_JRow.Line19, tP_JRow.Oct1 * equiv))
        tP_JRow.Line19 = tP_JRow.Oct1 * equiv;

    if ((line10Calc == false) && this.DblEqual(tP_JRow.Line10, tP_JRow.Line19)) {
        count++;
    } else if (flag == true) {
        if (NzeroDol(tP_JRow.Line19)) {
            monthAmnt = tP_JRow.Line19;
            flag = false;
            line13b = 1;
        }
    } else if ((this.DblEqual(monthAmnt, tP_JRow.Line19) == true) && (this.Nzero(monthAmnt) == true)) {
        line13b++;
    }

    // Validate column 11
    tP_JRow.Line20 = tP_JRow.Nov2 + tP_JRow.Nov3 + tP_JRow.Nov4 + tP_JRow.Nov5 + tP_JRow.Nov6 + tP_JRow.Nov7;
    if (this.DblGreater(tP_JRow.Line20, tP_JRow.Nov1 * equiv))
        tP_JRow.Line20 = tP_JRow.Nov1 * equiv;

    if ((line10Calc == false) && this.DblEqual(tP_JRow.Line10, tP_JRow.Line20)) {
        count++;
    } else if (flag == true) {
        if (NzeroDol(tP_JRow.Line20)) {
            monthAmnt = tP_JRow.Line20;
            flag = false;
            line13b = 1;
        }
    } else {
        if (this.DblEqual(monthAmnt, tP_JRow.Line20) == true) {
            if (this.Nzero(monthAmnt) == true) {
                line13b++;
            }
        }
    }

    // Validate column 12
    tP_JRow.Line21 = tP_JRow.Dec2 + tP_JRow.Dec3 + tP_JRow.Dec4 + tP_JRow.Dec5 + tP_JRow.Dec6 + tP_JRow.Dec7;
    if (this.DblGreater(tP_JRow.Line21, tP_JRow.Dec1 * equiv))
        tP_JRow.Line21 = tP_JRow.Dec1 * equiv;

    if ((line10Calc == false) && this.DblEqual(tP_JRow.Line10, tP_JRow.Line21)) {
        count++;
    } else if (flag == true) {
        if (NzeroDol(tP_JRow.Line21)) {
            monthAmnt = tP_JRow.Line21;
            flag = false;
            line13b = 1;
        }
    } else {
        if (this.DblEqual(monthAmnt, tP_JRow.Line21) == true) {
            if (this.Nzero(monthAmnt) == true) {
                line13b++;
            }
        }
    }
    // All three tallies are stored only after December. If January is zero, count stays 0 and
    // every nonzero month goes through the monthAmnt path.
    XP.L466_21 = monthAmnt;
    XP.L466_10 = count;
    XP.L466_26 = line13b;

    tP_JRow.Line22 = tP_JRow.Line10 + tP_JRow.Line11 + tP_JRow.Line12 + tP_JRow.Line13 + tP_JRow.Line14 + tP_JRow.Line15 + tP_JRow.Line16 + tP_JRow.Line17 + tP_JRow.Line18 + tP_JRow.Line19 + tP_JRow.Line20 + tP_JRow.Line21;
    // Line23 is kept as entered only when IsQcMaried is true; otherwise it is zeroed before it is
    // added into Line24.
    if (IsQcMaried == false) {
        tP_JRow.Line23 = 0;
    }

    tP_JRow.Line24 = tP_JRow.Line22 + tP_JRow.Line23;

    // Each Line33 amount is the capped Line30 value times SD, times the matching Line32 entry.
    tP_JRow.Line31_1 = tP_JRow.Line30_1 * SD;
    tP_JRow.Line33_1 = tP_JRow.Line31_1 * tP_JRow.Line32_1;
    tP_JRow.Line31_2 = tP_JRow.Line30_2 * SD;
    tP_JRow.Line33_2 = tP_JRow.Line31_2 * tP_JRow.Line32_2;

    tP_JRow.Line34 = tP_JRow.Line33_1 + tP_JRow.Line33_2;

    // Reading NMM is not side-effect free: each read recalculates and overwrites Line18, Line19,
    // L8 and L9 on every TPZ1029MD5 row.
    tP_JRow.Line36 = NMM;

    tP_JRow.Line74 = tP_JRow.Line50 + tP_JRow.Line52 + tP_JRow.Line54 + tP_JRow.Line56;
    tP_JRow.Line75 = tP_JRow.Line24 + tP_JRow.Line34 + tP_JRow.Line36 + tP_JRow.Line74;

    // Line81 brings in YP.Line51 only when IsQcMaried is true, so Line82 is YP.Line275 alone for
    // everyone else.
    tP_JRow.Line80 = YP.Line275;

    if (IsQcMaried)
        tP_JRow.Line81 = YP.Line51;
    else
        tP_JRow.Line81 = 0;

    tP_JRow.Line82 = tP_JRow.Line80 + tP_JRow.Line81;

    tP_JRow.Line83 = VD;
    tP_JRow.Line84 = Sub(tP_JRow.Line82, tP_JRow.Line83);

    // The Line84 amount counts toward Line89 only when neither Line_64 nor Line_71 is checked;
    // otherwise Line89 is built from zero.
    if ((IsChecked(tP_JRow, "Line_64") == false) && (IsChecked(tP_JRow, "Line_71") == false))
        tP_JRow.Line89_1 = tP_JRow.Line84;
    else
        tP_JRow.Line89_1 = 0d;

    tP_JRow.Line87 = tP_JRow.Line75;
    // Line90 is the difference, as computed by Sub, between Line87 scaled by ND and Line89_1
    // scaled by OD. It is first copied to YP.Line458.
    tP_JRow.Line88 = DolMultiply(tP_JRow.Line87, ND);
    tP_JRow.Line89 = DolMultiply(tP_JRow.Line89_1, OD);

    tP_JRow.Line90 = Sub(tP_JRow.Line88, tP_JRow.Line89);
    YP.Line458 = tP_JRow.Line90;

    // Implement table selections for Line 458
    double pAmount = this.GetMultiValue(VP.RL19, "line_2");
    if (Nzero(pAmount)) {
        // Each Is...Null check comes before the property read, because a typed DataRow column
        // getter throws when the stored value is DBNull.
        if ((!tP_JRow.Isck1Null()) && (tP_JRow.ck1.Equals("X"))) {
            if ((!tP_JRow.Isck2Null()) && (tP_JRow.ck2.Equals("X"))) {
                if ((!tP_JRow.Isck3Null()) && (tP_JRow.ck3.Equals("X"))) {
                    YP.Line458 = pAmount;
                }
            }
        }
    }
}

/// <summary>
/// Returns the total of Line19 over all TPZ1029MD5 rows, and writes Line18, Line19, L8 and L9 into
/// each row as it goes. With no rows it returns 0.
/// </summary>
private double NMM
{
    get
    {
        double num = 0.0;
        for (int i = 0; i < this.VP.TPZ1029MD5.Rows.Count; i++)
        {
            TaxQCDataRep.TPZ1029MD5Row tPZ1029MD5Row = (TaxQCDataRep.TPZ1029MD5Row)this.VP.TPZ1029MD5.Rows[i];
            // Division happens only when Line17 is above 0.001, so a zero or negative Line17 gives
            // Line18 = 0. For example, Line16 = 30 and Line17 = 120 give 25, and Line19 becomes
            // Line15 scaled by 0.25.
            if (tPZ1029MD5Row.Line17 > 0.001)
            {
                tPZ1029MD5Row.Line18 = tPZ1029MD5Row.Line16 / tPZ1029MD5Row.Line17 * 100.0;
            }
            else
            {
                tPZ1029MD5Row.Line18 = 0.0;
            }
            tPZ1029MD5Row.Line19 = this.DolMultiply(tPZ1029MD5Row.Line15, tPZ1029MD5Row.Line18 / 100.0);
            num += tPZ1029MD5Row.Line19;
            // L8 and L9 are rebuilt only on rows whose Line19 is nonzero; the other rows keep
            // their existing text.
            if (this.Nzero(tPZ1029MD5Row.Line19))
            {
                tPZ1029MD5Row.L8 = string.Empty;
                string str = string.Empty;
                // Parts are joined with single spaces and empty or null parts are skipped. For
                // example, "A", empty and "C" give "A C". "A" alone gives "A " with a trailing
                // space, because the space is added after each of the first two parts.
                if (!tPZ1029MD5Row.IsL8_1Null() && tPZ1029MD5Row.L8_1.Length > 0)
                {
                    str = tPZ1029MD5Row.L8_1 + " ";
                }
                if (!tPZ1029MD5Row.IsL8_2Null() && tPZ1029MD5Row.L8_2.Length > 0)
                {
                    str = str + tPZ1029MD5Row.L8_2 + " ";
                }
                if (!tPZ1029MD5Row.IsL8_3Null() && tPZ1029MD5Row.L8_3.Length > 0)
                {
                    str += tPZ1029MD5Row.L8_3;
                }
                tPZ1029MD5Row.L8 = str;
                str = string.Empty;
                if (!tPZ1029MD5Row.IsL9_1Null() && tPZ1029MD5Row.L9_1.Length > 0)
                {
                    str = tPZ1029MD5Row.L9_1 + " ";
                }
                if (!tPZ1029MD5Row.IsL9_2Null() && tPZ1029MD5Row.L9_2.Length > 0)
                {
                    str += tPZ1029MD5Row.L9_2;
                }
                tPZ1029MD5Row.L9 = str;
            }
        }
        return num;
    }
}

/// <summary>
/// Reads ZP.Line98 and YP.Line449, which OMM writes, so the result reflects the current figures
/// only after OMM has run.
/// </summary>
public bool RequireSK {
    get {
        // Only one adult for the household
        if (Nzero(ZP.Line98))
            return true;
        // The marital status is single
        if ((YP.Line449 == 0) && (Zero(YP.Line447)))
            return true;
        return false;
    }
}

/// <summary>
/// Reads the first TP_D148 row, and throws if there is none. It sets YP.Line449 and YP.Line449N and
/// fills the ZP lines from the income base Line48 down to Line98.
/// </summary>
private void OMM() {
    // Determine if the Quebec return contains the marriage form
    TaxQCDataRep.TP_D148Row d = (TaxQCDataRep.TP_D148Row)VP.TP_D148.Rows[0];
    // flag requires both IsQcMaried and a checked Column_4. It decides whether the Line91 to
    // Line97 block is computed and whether the Line449 >= 14 zeroing applies.
    bool flag = ((IsQcMaried == true) && (IsChecked(ZP, "Column_4")));

    int selection = YP.Line449;  // save the CO selection
    // A stored selection is kept only if it is 1 to 21, 23 to 26, 33 or 35. Values of 0 or less,
    // 22, and 27 and up except 33 and 35 are cleared and recomputed. For example, 30 is recomputed
    // and 33 is kept.
    if ((selection <= 0) || (((selection >= 27) || (selection == 22)) && (selection != 33) && (selection != 35))) {
        selection = 0;

        int age = UserAge();
        int age2 = SpouseAge();
        if (IsQcMaried) {
            // The age tests are strict, so an age of exactly 65 meets none of them. Selection then
            // stays 0 unless the income test that follows sets it.
            if ((age > 65) && (age2 > 65)) {
                // Both over the age of 65
                if (d.Line7 > XD) selection = 28; // B PHID
            } else if ((age > 65) && (d.Line7 > AD) && (age2 > 60) && (age2 < 65)) {
                // C PRID
                selection = 29;
            } else if (age > 65) {
                // F PRIE
                if ((d.Line7 > ED) && (age2 < 60))
                    selection = 31;
            }

            // For married filers this income test runs after the age tests and replaces whatever
            // they chose when the combined YP.Line275 plus YP.Line51 is at most BD.
            if ((YP.Line275 + YP.Line51) <= BD)
                selection = 34;
        } else {
            // For single filers the branches are exclusive and tried in order: under 18 gives 22,
            // then over 65 with d.Line7 above FD gives 27, then the income test against KD gives
            // 32.
            if (age < 18)
                selection = 22;
            else if ((age > 65) && (d.Line7 > FD))
                selection = 27;
            else if ((YP.Line275 + YP.Line51) <= KD)
                selection = 32;
        }
    }

    // Line449 is written before any of the tests that follow, so they all see the selection after
    // any recomputation.
    YP.Line449 = selection;

    // Calculate the family equivalent disbursement
    if (IsQcMaried) 
        ZP.Line41 = TD;
    else
        ZP.Line41 = UD;

    // XMM is read once. A count of 1 sets Line42 or Line44 to the first amount, above 1 to the
    // second, and 0 leaves both at zero.
    int data = XMM;

    ZP.Line42 = 0;
    ZP.Line44 = 0;
    if (IsQcMaried) {
        if (data == 1)
            ZP.Line42 = ZD;
        else if (data > 1)
            ZP.Line42 = GD;
    } else {
        if (data == 1)
            // First Rate
            ZP.Line44 = CS;
        else if (data > 1)
            // Secound Rate
            ZP.Line44 = MS;
    }

    // When the selection is 14 or higher and flag is false, the income lines, Line41 and Line44
    // are zeroed. Line42 is left as it is.
    if (YP.Line449 >= 14 && !flag ) {
        ZP.Line36 = 0;
        ZP.Line37 = 0;
        ZP.Line41 = 0;
        ZP.Line44 = 0;
    } else {
        ZP.Line36 = YP.Line275;
        ZP.Line37 = YP.Line51;
    }

    // Line48 is the combined income less the Line46 amounts, as computed by Sub. Each later branch
    // depends on it.
    ZP.Line40 = ZP.Line36 + ZP.Line37;
    ZP.Line46 = ZP.Line41 + ZP.Line42 + ZP.Line44;
    ZP.Line48 = Sub(ZP.Line40, ZP.Line46);

    // When Line48 is zero, the month counts that scale later reductions are reset, so the
    // fractions later taken from Line62 and Line76 come out as 0.
    if (Zero(ZP.Line48)) {
        ZP.Line74 = 0;
        ZP.Line61 = 0; 		// NJ PSCA social allow, job
        ZP.Line62 = 0;
        ZP.Line75 = 0; 		// SH PSCA higher education
        ZP.Line76 = 0;
    } else {
        // Social Aid payments
        if (IsChecked(ZP, "Column_3")  ||
                IsChecked(ZP, "Column_6")  ||
                IsChecked(ZP, "Column_7")  ||
                IsChecked(ZP, "Column_8")  ||
                IsChecked(ZP, "Column_9")  ||
                IsChecked(ZP, "Column_10") ||
                IsChecked(ZP, "Column_11") ||
                IsChecked(ZP, "Column_12") ||
                IsChecked(ZP, "Column_13") ||
                IsChecked(ZP, "Column_14")) {

            // Line60 and Line61 each count six checkboxes, so Line62 ranges from 0 to 12 and
            // Line62/12 stays between 0 and 1.
            ZP.Line60 = 0;
            if (IsChecked(ZP, "Column_15")) ZP.Line60 += 1;
            if (IsChecked(ZP, "Column_16")) ZP.Line60 += 1;
            if (IsChecked(ZP, "Column_17")) ZP.Line60 += 1;
            if (IsChecked(ZP, "Column_18")) ZP.Line60 += 1;
            if (IsChecked(ZP, "Column_19")) ZP.Line60 += 1;
            if (IsChecked(ZP, "Column_20")) ZP.Line60 += 1;

            ZP.Line61 = 0; 	// NJ 

            if (IsChecked(ZP, "Column_21")) ZP.Line61 += 1;
            if (IsChecked(ZP, "Column_22")) ZP.Line61 += 1;
            if (IsChecked(ZP, "Column_23")) ZP.Line61 += 1;
            if (IsChecked(ZP, "Column_24")) ZP.Line61 += 1;
            if (IsChecked(ZP, "Column_25")) ZP.Line61 += 1;
            if (IsChecked(ZP, "Column_26")) ZP.Line61 += 1;
      
            ZP.Line62 = ZP.Line60 + ZP.Line61;
        } else {
            ZP.Line60= 0;	
            ZP.Line61 = 0;
            ZP.Line62 = 0;		
        }

        // Maintain and Higher Education Payments

        // SH other payment
        if (flag && (IsChecked(ZP, "Column_27") ||
                IsChecked(ZP, "Column_28") ||
                IsChecked(ZP, "Column_29") ||
                IsChecked(ZP, "Column_30") ||
                IsChecked(ZP, "Column_32")||
                IsChecked(ZP, "Column_33")||
                IsChecked(ZP, "Column_34")||
                IsChecked(ZP, "Column_31")||
                IsChecked(ZP, "Column_35")||
                IsChecked(ZP, "Column_36"))) {

            // This block runs only when flag is true and at least one of Column_27 to Column_36 is
            // checked. Line74 and Line75 each count six boxes, so Line76 also stays between 0 and
            // 12.
            ZP.Line74 = 0;
            if (IsChecked(ZP, "Column_37")) ZP.Line74 += 1;
            if (IsChecked(ZP, "Column_38")) ZP.Line74 += 1;
            if (IsChecked(ZP, "Column_39")) ZP.Line74 += 1;
            if (IsChecked(ZP, "Column_40")) ZP.Line74 += 1;
            if (IsChecked(ZP, "Column_41")) ZP.Line74 += 1;
            if (IsChecked(ZP, "Column_42")) ZP.Line74 += 1;

            ZP.Line75 = 0; 	// SH PSCA higher education

            if (IsChecked(ZP, "Column_43")) ZP.Line75 += 1;
            if (IsChecked(ZP, "Column_44")) ZP.Line75 += 1;
            if (IsChecked(ZP, "Column_45")) ZP.Line75 += 1;
            if (IsChecked(ZP, "Column_46")) ZP.Line75 += 1;
            if (IsChecked(ZP, "Column_47")) ZP.Line75 += 1;
            if (IsChecked(ZP, "Column_48")) ZP.Line75 += 1;

            ZP.Line76 = ZP.Line74 + ZP.Line75;
        } else {
            ZP.Line74 = 0;
            ZP.Line75 = 0;
            ZP.Line76 = 0;
        }
    }

    // The A-column deductions Line78A1 and Line78A2 are zeroed and the B amounts are loaded before
    // EMM runs. The computations that follow read these fields after EMM.
    ZP.Line78B1 = WS;
    ZP.Line78B2 = IS;
    ZP.Line82B1 = JS;
    ZP.Line82B2 = SS;
    ZP.Line78A1 = 0;
    ZP.Line78A2 = 0;
    EMM();
    // Line48 at or below ES uses the A columns, and anything above ES uses the B columns. In every
    // branch Line84 is capped at BS.
    if (ZP.Line48 <= ES) {
        if (!IsQcMaried) {
            // For a single person
            ZP.Line77A1 = ZP.Line48;
            ZP.Line79A1 = Sub(ZP.Line77A1, ZP.Line78A1);
		    
            // Single filers use RS on the A side, and the result is capped at BS. For example, if
            // RS were 0.1 and Line79A1 were 5000, Line81A1 would be DolMultiply(5000, 0.1), about
            // 500.
            ZP.Line81A1 = DolMultiply(ZP.Line79A1, RS);
            ZP.Line83A1 = ZP.Line81A1;
            if (ZP.Line83A1 > BS)
                ZP.Line83A1 = BS;
            ZP.Line84 = ZP.Line83A1;

            ZP.Line78 = ZP.Line78A1;
            // The rate is stored times 100, so a factor of 0.05 is shown as 5.
            ZP.Line80 = RS * 100;

            ZP.Line82 = 0;
        } else {
            ZP.Line77A2 = ZP.Line48;
            ZP.Line79A2 = Sub(ZP.Line77A2, ZP.Line78A2);
		    
            ZP.Line81A2 = DolMultiply(ZP.Line79A2, QS);
            ZP.Line83A2 = ZP.Line81A2;
            if (ZP.Line83A2 > BS)
                ZP.Line83A2 = BS;
            ZP.Line84 = ZP.Line83A2;

            ZP.Line80 = 0;

            // Couples record their deduction, rate and added amount in L781, L801 and L821 instead
            // of Line78, Line80 and Line82. Line80 is set to 0 for them.
            ZP.L781 = ZP.Line78A2;
            ZP.L801 = QS * 100;
            ZP.L821 = 0;
        }
	
    } else {
        if (!IsQcMaried) {
            // single person
            ZP.Line77B1 = ZP.Line48;
            ZP.Line79B1 = Sub(ZP.Line77B1, ZP.Line78B1);
            ZP.Line81B1 = DolMultiply(ZP.Line79B1, PS);
            // On the single B side, JS is added as Line82 before the BS cap is applied.
            ZP.Line82 = JS;
            ZP.Line83B1 = ZP.Line81B1 + ZP.Line82;
            if (ZP.Line83B1 > BS)
                ZP.Line83B1 = BS;
            ZP.Line84 = ZP.Line83B1;

            ZP.Line78 = ZP.Line78B1;
            ZP.Line80 = PS * 100;
        } else {
            // couple
            ZP.Line77B2 = ZP.Line48;
            ZP.Line79B2 = Sub(ZP.Line77B2, ZP.Line78B2);
            ZP.Line81B2 = DolMultiply(ZP.Line79B2, HS);
            // On the couple B side, SS is added before the cap and is echoed in L821.
            ZP.Line83B2 = ZP.Line81B2 + SS;
            if (ZP.Line83B2 > BS)
                ZP.Line83B2 = BS;
            ZP.Line84 = ZP.Line83B2;

            ZP.Line80 = 0;
            ZP.L781 = ZP.Line78B2;
            ZP.L801 = HS * 100;
            ZP.L821 = SS;
        }
    }

	// Determine privilege
    if (YP.Line449 == 0) {
        // Line85 takes Line62 twelfths of Line84. For example, Line62 = 3 removes a quarter, and
        // Line90 is the smaller of what remains and Line89.
        ZP.Line85 = DolMultiply(ZP.Line84, ZP.Line62 / 12d);
        ZP.Line86 = Sub(ZP.Line84, ZP.Line85);

        ZP.Line87 = VS;
        ZP.Line88_1 = DolMultiply(ZP.Line60, OS);
        ZP.Line88_2 = DolMultiply(ZP.Line61, YS);
        ZP.Line88 = ZP.Line88_1 + ZP.Line88_2;
        ZP.Line89 = Sub(ZP.Line87, ZP.Line88);

        if (ZP.Line86 > ZP.Line89)
            ZP.Line90 = ZP.Line89;
        else
            ZP.Line90 = ZP.Line86;

        // FS is loaded only when the selection is 0; otherwise Line94 is 0, which also makes the
        // Line96 base zero in the flag block.
        ZP.Line94 = FS;
    } else {
        ZP.Line90 = 0;
        ZP.Line94 = 0;
    }

    // The Line91 to Line97 block is computed only when flag is true. It mirrors the Line85 to
    // Line90 block, using Line76 twelfths and the XS and AS rates.
    if (flag) {
        ZP.Line91 = ZP.Line84;
        ZP.Line92 = DolMultiply(ZP.Line91, ZP.Line76 / 12d);
        ZP.Line93 = Sub(ZP.Line91, ZP.Line92);

        ZP.Line95_1 = DolMultiply(ZP.Line74, XS);
        ZP.Line95_2 = DolMultiply(ZP.Line75, AS);
        ZP.Line95 = ZP.Line95_1 + ZP.Line95_2;
        ZP.Line96 = Sub(ZP.Line94, ZP.Line95);
        if (ZP.Line93 < ZP.Line96)
            ZP.Line97 = ZP.Line93;
        else
            ZP.Line97 = ZP.Line96;
        // When IsLinked is true, the value 20 is pushed to the spouse engine manager under TP-99,
        // Column_20.
        if (IsLinked) {
            this.spouseEngMgr.SetData("TP-99", "Column_20", 20);
        }
    } else {
        ZP.Line91 = 0;
        ZP.Line92 = 0;
        ZP.Line93 = 0;
        ZP.Line95 = 0;
        ZP.Line96 = 0;
        // Line95_1 and Line95_2 are cleared as well, so nothing left over from an earlier run is
        // carried forward.
        ZP.Line97 = 0;
        // Used by 1029
        ZP.Line95_1 = 0;
        ZP.Line95_2 = 0;
    }

    ZP.Line98 = ZP.Line90 + ZP.Line97;

    // This repeats the Line449 >= 14 and no-flag condition, this time to clear L801 after the A or
    // B branch has set it.
    if ((YP.Line449 >= 14) && !flag) {
        ZP.L801 = 0;
    }

    // Line449N copies the selection only when Line98 is not nonzero according to Nzero; otherwise
    // it is 0.
    YP.Line449N = !Nzero(ZP.Line98) ? YP.Line449 : 0;
}

/// <summary>
/// Removes fixed sheet names from the document root and leaves the document untouched when the
/// early-return test holds. ZP.Line48, ZP.Line76 and YP.Line449 should already be set by OMM.
/// </summary>
private void YMM(XmlDocument xmlDoc) {
    // Determine if the Quebec return contains the marriage form
    bool flag = ((IsQcMaried == true) && (IsChecked(ZP, "Column_4")));

    // The method returns early when Line48 is nonzero and either the selection is below 14 or flag
    // is true. Removal happens when Line48 is zero, or when the selection is 14 or higher and flag
    // is false.
    if ((YP.Line449 < 14 || flag) && !Zero(ZP.Line48)) 
	        return;
     
    // Remove the associated sheets
    string[] deleteHighering = {
        "TP-980-PART-F","TP-980-PART-G","TP-980-PSCA","TP-980-PSCA7","TP-980-PSCA8",
        "TP-980-PSCA9","TP-980-PSCA10","TP-980-PSCA11","TP-980-PSCA12","TP-980-PSCA13",
        "TP-980-PLACEHOLDER"
    };
    // The absolute path "/root/name" finds only a direct child of the root element, which is what
    // allows RemoveChild on the root to work. Only the first element with each name is removed.
    foreach (string i in deleteHighering) {
		XmlElement documentElement = xmlDoc.DocumentElement;
		XmlNode node = documentElement.SelectSingleNode("/" + documentElement.Name + "/" + i);
		if (node != null)
		    documentElement.RemoveChild(node);    
	}

    // Remove additional form elements if higher education is not required
    if (ZP.Line76 == 0) {
		
        // This second list is removed only when Line76 is 0, and it is the same list that FMM
        // handles.
        string[] deleteNotAct= {
            "TP-980-PSCA4", "TP-980-PSCA5", "TP-980-PSCA6", "TP-980-PSCA14", "TP-980-PSCA15",
            "TP-980-PSCA16", "TP-980-PSCA17", "TP-980-PSCA18", "TP-980-PSCA19", "TP-980-PSCA20"
        };

		foreach (string i in deleteNotAct) {
            XmlElement documentElement = xmlDoc.DocumentElement;
            XmlNode node = documentElement.SelectSingleNode("/" + documentElement.Name + "/" + i);
            if (node != null)
                documentElement.RemoveChild(node);
        }
    }
}

/// <summary>
/// Removes only the second sheet list, when ZP.Line76 is 0, without the Line449 and Line48 test
/// that YMM applies. It reads Line76 as OMM last left it.
/// </summary>
private void FMM(XmlDocument xmlDoc) {
	// Remove additional form elements if higher education is not required
    if (ZP.Line76 == 0) {
        string[] deleteNotAct= {
            "TP-980-PSCA4", "TP-980-PSCA5", "TP-980-PSCA6", "TP-980-PSCA14", "TP-980-PSCA15",
            "TP-980-PSCA16", "TP-980-PSCA17", "TP-980-PSCA18", "TP-980-PSCA19", "TP-980-PSCA20"
        };

        foreach (string i in deleteNotAct) {
            XmlElement documentElement = xmlDoc.DocumentElement;
            XmlNode node = documentElement.SelectSingleNode("/" + documentElement.Name + "/" + i);
            if (node != null)
                documentElement.RemoveChild(node);
        }
    }
}
#endregion Methods

#region Methods
/// <summary>
/// Counts dependants in the engine data cache whose dob is exactly 8 characters and starts with a
/// four-digit year. Entries that are null or not 8 characters long are skipped.
/// </summary>
private int XMM
{
    get
    {
        int count = 0;
        foreach (DataRow row in this.engMgr.DataCache.Dependant.Rows)
        {
            TaxDataRep.DependantRow dependantRow = (TaxDataRep.DependantRow)row;
            if (!dependantRow.IsdobNull() && dependantRow.dob.Length == 8)
            {
                // Convert.ToInt32 throws a FormatException if the first four characters are not
                // digits.
                int num = Convert.ToInt32(dependantRow.dob.Substring(0, 4));
                // Age is the tax year minus the birth year only, so a difference of 18 still
                // counts as 18 or under. Such a dependant counts when addr is null or empty, and
                // an older one counts only when TuiTr_p is nonzero.
                if (TaxEngineManager.TAX_YEAR - num <= 18 && (dependantRow.IsaddrNull() || dependantRow.addr.Length==0))
                {
                    count++;
                }
                else if (TaxEngineManager.TAX_YEAR - num > 18)
                {
                    if (!dependantRow.IsTuiTr_pNull() && this.Nzero(dependantRow.TuiTr_p))
                    {
                        count++;
                    }
                }
            }
        }
        return count;
    }
}
#endregion Methods
    }
}
