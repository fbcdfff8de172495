using System.Collections.Generic;
using System.Data;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// The names under which the Quebec calculations read the Quebec rows and tables that
    /// QuebecTaxProcessor.cs declares as tp_*Row, indT, indTGI and the *DT tables.
    /// </summary>
    public partial class QuebecTaxProcessor
    {
        /// <summary>The Quebec data set of this return.</summary>
        private TaxQCDataRep VP { get { return indT; } }

        /// <summary>The spouse's Quebec data set, set when the returns are linked.</summary>
        private TaxQCDataRep NP { get { return indTGI; } set { indTGI = value; } }

        /// <summary>True while NP and FP hold the linked spouse's data.</summary>
        private bool OP { get { return indFR; } set { indFR = value; } }

        /// <summary>The spouse's TP-1 row, taken from NP when the returns are linked.</summary>
        private TaxQCDataRep.TP_DRow FP;

        private TaxQCDataRep.TP_DRow YP { get { return tp_dRow; } }
        private TaxQCDataRep.TP_GRRow XP { get { return tp_grRow; } }
        private TaxQCDataRep.TP_KRow ZP { get { return tp_kRow; } }
        private TaxQCDataRep.TP_HRow GP { get { return tp_hRow; } }
        private TaxQCDataRep.TP_TRow KP { get { return tp_tRow; } }
        private TaxQCDataRep.TP_BRow TP { get { return tp_bRow; } }
        private TaxQCDataRep.TP_ERow UP { get { return tp_eRow; } }
        private TaxQCDataRep.TP_RRow BP { get { return tp_rRow; } }
        private TaxQCDataRep.TP_PRow AP { get { return tp_pRow; } }
        private TaxQCDataRep.TP_P1Row EP { get { return tp_p1Row; } }
        private TaxQCDataRep.TP776_42Row CQ { get { return tp_776_42Row; } }
        private TaxQCDataRep.TP_ORow LP { get { return tp_oRow; } }

        /// <summary>The RL-5, RL-1 and RL-2 slips the T4A copy (.8) writes (FastInfo.M(4907), M(22145), M(20179)).</summary>
        private DataTable DQ { get { return rl5DT; } }
        private DataTable SQ { get { return rl1oDT; } }
        private DataTable JQ { get { return rl2DT; } }

        /// <summary>Status to province-code map, built once on first use.</summary>
        private static Dictionary<string, int> PN;
    }
}
