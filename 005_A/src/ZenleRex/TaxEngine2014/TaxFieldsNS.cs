namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Column names of the Newfoundland and Labrador tax fields in the return data.
    /// </summary>
    public static class TaxFieldsNS
    {
        public const string GWM = "GWM";
        public const string L5166 = "L5166";
        public const string L5523 = "L5523";
        public const string L5528 = "L5528";
        public const string L5618 = "L5618";
        public const string L5632 = "L5632";
        public const string L5892 = "L5892";
        public const string L6669DivNL = "L6669DivNL";
        public const string L6672DivNL2 = "L6672DivNL2";
        public const string L6801 = "L6801";
        public const string Line37 = "Line37";
        public const string Line3_3 = "Line3_3";
        public const string Line40047 = "Line40047";
        public const string Line5607 = "Line5607";
        public const string Line5618 = "Line5618";
        public const string Line5620 = "Line5620";
        public const string Line5712 = "Line5712";
        public const string OAS = "OAS";
        public const string RC310 = "RC310";
        public const string _l = "_l";
        public const string l69_2 = "l69_2";
        public const string line236 = "Line236";
        public const string line260 = "Line260";
        public const string line4_4 = "line4_4";
        public const string line7 = "line7";
        public const string net5022 = "net5022";
        public const string provLowTax = "provLowTax";
        public const string provLow_tax_A = "provLow_tax_A";
        public const string provLow_tax_B = "provLow_tax_B";
        public const string provLow_tax_C = "provLow_tax_C";
        public const string provPerson_tax_4 = "provPerson_tax_4";
    }
}
