namespace A {
   /// <summary>
   /// The form set of a kind of return (made by CX from the form tag in field 26/25516): the
   /// files of the return's six main pages (LP, RP, DP, GP show as the statement tabs, see VX;
   /// OP and HP print with them) and, in VP, the pages the user may add (FD). The form images and
   /// their names are not part of the first commit: a page file is named by the form tag and its
   /// page number, and draws nothing (see the README).
   /// </summary>
   public partial class B : Z {
      public B(HRM taxReturn, ZE layout, int width, int height) : base(taxReturn, layout, width, height) {
         string formTag = taxReturn.HA(DO.M(26), DO.M(25516));
         LP = formTag + ".1";
         RP = formTag + ".2";
         DP = formTag + ".3";
         GP = formTag + ".4";
         OP = formTag + ".5";
         HP = formTag + ".6";
         VP = new U[] { new U(5, OP, OP, OP, OP, true), new U(6, HP, HP, HP, HP, true) };
      }

      public string HP { get; set; } = "";
      public string OP { get; set; } = "";
      public void EA(string pageFile, A.ORS formPage, bool p2) {
      }
      public void ZP(A.Z gE) {
      }
      public string GP { get; set; } = "";
      public string DP { get; set; } = "";
      public string RP { get; set; } = "";
      public string LP { get; set; } = "";
   }
}
