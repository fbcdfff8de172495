namespace A {
   /// <summary>Owner of tab pages (see KL.K): told when a page paints, gets focus or is entered.</summary>
   public interface O {
      void YP(HE page);
      void EP(HE page);
      void UP(HE page);
   }
}
