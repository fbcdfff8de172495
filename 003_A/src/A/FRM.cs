namespace A {
   /// <summary>A missing-information entry was chosen; key names the field.</summary>
   public delegate void FRM(object sender, string key);
}
