namespace A {
   /// <summary>
   /// An entry of a return store (DLM.SE): C is the number the return is stored under; the
   /// other members stay as set.
   /// </summary>
   public partial class HLM {
      public object D { get; set; }
      public object V { get; set; }
      public string K { get; set; } = "";
      public string S { get; set; } = "";
      public int C { get; set; }
      public string M { get; set; } = "";
      public string U { get; set; } = "";
   }
}
