namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Hidden message strings of the TP-1029 dwelling checks (ValidateTP1029_LR), English (E...)
    /// and French (F...). Like the engine's other hidden strings they are read from the string
    /// table through FI.M by number.
    /// </summary>
    internal static class Str
    {
        public static string E1029_1 { get { return global::A.FI.M(16189); } }
        public static string E1029_2 { get { return global::A.FI.M(16266); } }
        public static string E1029_3 { get { return global::A.FI.M(16086); } }
        public static string F1029_1 { get { return global::A.FI.M(16351); } }
        public static string F1029_2 { get { return global::A.FI.M(16450); } }
        public static string F1029_3 { get { return global::A.FI.M(16543); } }
        public static string E1029_1_1 { get { return global::A.FI.M(16660); } }
        public static string E1029_1_2 { get { return global::A.FI.M(16667); } }
        public static string E1029_1_3 { get { return global::A.FI.M(16674); } }
        public static string E1029_1_4 { get { return global::A.FI.M(16681); } }
        public static string E1029_2_1 { get { return global::A.FI.M(16688); } }
        public static string E1029_2_2 { get { return global::A.FI.M(16791); } }
        public static string E1029_2_3 { get { return global::A.FI.M(16868); } }
        public static string F1029_2_1 { get { return global::A.FI.M(16953); } }
        public static string F1029_3_24 { get { return global::A.FI.M(17296); } }
        public static string E1029_3_24 { get { return global::A.FI.M(17052); } }
    }
}
