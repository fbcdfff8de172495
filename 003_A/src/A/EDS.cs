namespace A {
   /// <summary>Checks of identification numbers.</summary>
   public static partial class EDS {
      /// <summary>
      /// Luhn (mod 10) check of a nine-digit return number: from the right, every second digit
      /// is doubled (less 9 when over 9) and the digit sum must end in 0.
      /// </summary>
      public static bool IJ(int enteredId) {
         int sum = 0;
         bool twice = false;
         for (int n = enteredId; n > 0; n /= 10, twice = !twice) {
            int digit = n % 10;
            if (twice) {
               digit *= 2;
               if (digit > 9) {
                  digit -= 9;
               }
            }
            sum += digit;
         }
         return sum % 10 == 0;
      }
   }
}
