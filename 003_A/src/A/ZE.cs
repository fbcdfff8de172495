namespace A {
   /// <summary>A tab group the page layouts fill with pages (see VL).</summary>
   public interface ZE {
      HE M(string title, ORS[] controls);
      HE M(string title, ORS control);
      HE A(HE item);
      HE S(string name);
      HE S(int index);
      void K(bool value);
      void V(HE item);
      bool V(string name);
      int C { get; }
   }
}
