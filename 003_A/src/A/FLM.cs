// Values the program names; the enum itself is missing from the first commit.
namespace A {
   public enum FLM {
      Current = 15,
      EndUser = 16,
      Legacy = 17,
      Locked = 18,
      None = 19,
      Previous = 20,
      ValueDriver = 21
   }
}
