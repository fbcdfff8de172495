namespace A {
   /// <summary>The navigation pane as the main form hands it out (see ZenleRex.NavigationPane).</summary>
   public interface FX {
      bool DoesTaxReturnExists(int sin);
      void AddVerfiedForm(string formName, int sin, TO processor);
      void AddVerifiedForm(string formName, string formCode, int sin, TO taxProcessor);
   }
}
