using System.Xml.Schema;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// State the twin DSB keeps in fields its decompiled copy never declares; names follow the
    /// readable callers (the T1135 records, GetNetfileWarnings, GenXMLNetFile).
    /// </summary>
    public abstract partial class TaxFormProcessor
    {
        /// <summary>Validation messages and their count, filled by ValidationHandler (twin DSB.B/DSB.K).</summary>
        protected static string W = string.Empty;
        protected static int C;

        /// <summary>Backing field of IsMAC (twin DSB.KB).</summary>
        protected static bool R;

        /// <summary>True when the return is filed from the preparer's own file (twin DSB.Q).</summary>
        protected bool IsLocalProFile;

        /// <summary>Encoding name of the CRA XML file (twin DSB.Z); the NETFILE XML is written as UTF-8 elsewhere.</summary>
        protected string CRAEncoding = "utf-8";

        /// <summary>Support-field codes that may be filed with a zero or negative amount (twin DSB.KZ, not in either copy).</summary>
        protected string[] NegativeAllowedCodes = new string[0];

        /// <summary>Footnote of each DocumentDropDown row, its category slot, the categories, and their in-use flags (twin IK/TK/PK/NK).</summary>
        protected short[] supportFootnotes = new short[0];
        protected short[] supportSlots = new short[0];
        protected short[] supportCategories = new short[0];
        protected bool[] supportInUse = new bool[0];

        /// <summary>Amount carried to NETFILE.NK by the T2209 step; never set in the twin (DSB.BV).</summary>
        protected double netfileAdjustment;

        /// <summary>NAICS code tables read once from the embedded resource (twin DSB.XZ).</summary>
        private static System.Data.DataSet naicsTables;

        /// <summary>Street line of the taxpayer's mailing address (twin DSB.KJ).</summary>
        protected string street
        {
            get { return userInfo.IsFullAddressNull() ? string.Empty : userInfo.FullAddress; }
        }

        /// <summary>
        /// Schema set the NETFILE document is validated against (twin DSB.ZL, whose definition is in
        /// neither copy): an empty set, so Validate reports no errors.
        /// </summary>
        protected static XmlSchemaSet NetfileSchemas
        {
            get { return new XmlSchemaSet(); }
        }
    }
}
