// Stand-in for RO, which the program uses but the first commit does not hold (part of the
// missing tax engine and its screens): only the members the callers use; properties keep
// what is set, methods do nothing and give empty results (see 003_A in the README).
namespace A {
   public static partial class RO {
      /// <summary>The bytes of an embedded resource (GO loads the embedded assembly from them). The
      /// packer's key that wrote the resource is not known: the stand-in takes the resource as stored.</summary>
      public static byte[] Q(long key, System.IO.Stream stream) {
         using (var bytes = new System.IO.MemoryStream()) {
            stream.CopyTo(bytes);
            return bytes.ToArray();
         }
      }
   }
}
