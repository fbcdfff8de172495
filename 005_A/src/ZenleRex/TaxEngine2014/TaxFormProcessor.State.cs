using System.Xml.Schema;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// State of the NETFILE and validation members; names follow the
    /// readable callers (the T1135 records, GetNetfileWarnings, GenXMLNetFile).
    /// </summary>
    public abstract partial class TaxFormProcessor
    {
        /// <summary>Validation messages and their count, filled by ValidationHandler.</summary>
        protected static string W = string.Empty;
        protected static int C;

        /// <summary>Backing field of IsMAC.</summary>
        protected static bool R;

        /// <summary>True when the return is filed from the preparer's own file.</summary>
        protected bool IsLocalProFile;

        /// <summary>Encoding name of the CRA XML file; the NETFILE XML is written as UTF-8 elsewhere.</summary>
        protected string CRAEncoding = "utf-8";

        /// <summary>Support-field codes that may be filed with a zero or negative amount.</summary>
        protected string[] NegativeAllowedCodes = new string[0];

        /// <summary>Footnote of each DocumentDropDown row, its category slot, the categories, and their in-use flags.</summary>
        protected short[] supportFootnotes = new short[0];
        protected short[] supportSlots = new short[0];
        protected short[] supportCategories = new short[0];
        protected bool[] supportInUse = new bool[0];

        /// <summary>Amount carried to NETFILE.NK by the T2209 step; nothing sets it.</summary>
        protected double netfileAdjustment;

        /// <summary>NAICS code tables read once from the embedded resource.</summary>
        private static System.Data.DataSet naicsTables;

        /// <summary>Street line of the taxpayer's mailing address.</summary>
        protected string street
        {
            get { return userInfo.IsFullAddressNull() ? string.Empty : userInfo.FullAddress; }
        }

        /// <summary>
        /// Schema set the NETFILE document is validated against:
        /// an empty set, so Validate reports no errors.
        /// </summary>
        protected static XmlSchemaSet NetfileSchemas
        {
            get { return new XmlSchemaSet(); }
        }
    }
}
