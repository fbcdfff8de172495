namespace A {
   /// <summary>Progress of a working page (see IV): val is the step reached.</summary>
   public delegate void CO(object sender, int val);
}
