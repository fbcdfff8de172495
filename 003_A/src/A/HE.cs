namespace A {
   /// <summary>One tab page of a page layout (see KL).</summary>
   public interface HE {
      void K(O owner);
      void L();
      void R();
      object V { get; set; }
      string N { get; set; }
      string W { get; set; }
      object C { get; }
      bool Q { set; }
   }
}
