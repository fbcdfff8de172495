// Stand-in for T1013FormType, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace ZenleRex.T1013 {
   public partial class T1013FormType {
      public ZenleRex.T1013.SignatureDetailsType SignatureSection { get; set; }
      public ZenleRex.T1013.CancelRequestType CancelSection { get; set; }
      public ZenleRex.T1013.AuthorizationRequestType AuthorizationSection { get; set; }
      public ZenleRex.T1013.PreparerType PreparerSection { get; set; }
      public ZenleRex.T1013.ClientType TaxpayerSection { get; set; }
   }
}
