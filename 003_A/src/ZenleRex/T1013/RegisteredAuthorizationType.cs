// Stand-in for RegisteredAuthorizationType, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace ZenleRex.T1013 {
   public partial class RegisteredAuthorizationType {
      public string AuthorizationLevelOfPermission { get; set; } = "";
      public ZenleRex.T1013.RegisteredRepresentativeType RegisteredRepresentative { get; set; }
   }
}
