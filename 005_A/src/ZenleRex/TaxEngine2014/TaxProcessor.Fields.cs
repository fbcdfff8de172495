using System.Collections.Generic;
using System.Collections.Specialized;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// State that the recalculation steps of TaxProcessor read and write: the cached proration inputs, the lazily built
    /// lookup sets and the batch flags of the change dispatcher.
    /// </summary>
    public abstract partial class TaxProcessor
    {
        /// <summary>Last computed proration factor and the dates it was computed from.</summary>
        private float DI;
        private string VI = string.Empty;
        private string NI = string.Empty;
        private string OI = string.Empty;
        /// <summary>Set by the proration for newcomers earning under 90% in Canada.</summary>
        private bool YI;

        /// <summary>Relationship-code sets, built on first use.</summary>
        private static Dictionary<string, int> DR;
        private static Dictionary<string, int> VR;
        private static Dictionary<string, int> JR;

        /// <summary>Column-to-recalculation and table-to-rule-set maps, built on first use.</summary>
        private static Dictionary<string, int> YR;
        private static Dictionary<string, int> OR;

        /// <summary>Recalculations queued while a batch is open.</summary>
        private StringCollection HR;
        /// <summary>True while a batch suspend is active.</summary>
        private bool QR;
        /// <summary>Deferred reruns requested during one column change.</summary>
        private bool WR;
        private bool IR;
        /// <summary>True only during the ProcessQC1029With3BMain call of a change.</summary>
        private bool MR;

        /// <summary>Names the last slip row that has foreign tax paid but no income.</summary>
        private string ForeignTaxMessage = string.Empty;

        /// <summary>
        /// Codes the credit calculations compare province and dependant fields with; numbered hidden strings
        /// where the engine reads one, else the value is the name.
        /// </summary>
        protected static class FZ
        {
            public static class Code
            {
                public static readonly string ONTARIO = global::A.FI.M(794);
            }

            public static class Value
            {
                public static readonly string YES = global::A.FI.M(369);
                public static readonly string TRUE = "TRUE";
            }
        }
    }
}
