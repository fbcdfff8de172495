using System;
using System.Drawing;

namespace A {
   /// <summary>
   /// Stand-in for the native renderer of electronically filed documents, which is not part of
   /// this program: no document opens (M gives IntPtr.Zero), so callers take their
   /// "cannot show" path.
   /// </summary>
   public static class XP {
      public static IntPtr M(byte[] data, uint length, bool french, bool watermark) {
         return IntPtr.Zero;
      }

      public static int S(IntPtr document) {
         return 0;
      }

      public static void K(short page, Graphics graphics, IntPtr document, short dpiX, short dpiY) {
      }

      public static void A(IntPtr document) {
      }
   }
}
