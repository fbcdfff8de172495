namespace A {
   /// <summary>
   /// The statement form set: the return's four main pages, which VX puts into VP (slots 0 to
   /// 3) with their tabs.
   /// </summary>
   public partial class YE : Z {
      public YE(A.HRM gA, A.VL layout, int o, int z) : base(gA, layout, o, z) {
         VP = new U[4];
      }
   }
}
