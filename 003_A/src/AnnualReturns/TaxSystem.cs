// Stand-ins for TaxSystem, the return model of the program MainForm (the return-setup wizard) comes
// from, for what this program's return (HRM) and open-return list (JRM) do not hold; the first
// commit does not have them. Only the members MainForm calls.
using System.Collections.Generic;

namespace TaxSystem
{
    /// <summary>Whose return is being worked on in a couple.</summary>
    public enum PersonType
    {
        Taxpayer,
        Spouse
    }

    public static class ReturnManager
    {
        /// <summary>The person whose return is active.</summary>
        public static PersonType ActivePerson { get; set; }
    }

    /// <summary>The social insurance number check: nine digits passing the mod-10 (Luhn) test.</summary>
    public static class SinValidator
    {
        public static bool IsValid(int sin)
        {
            if (sin <= 0 || sin > 999999999)
                return false;
            int sum = 0;
            for (int i = 0; i < 9; i++, sin /= 10)
            {
                // From the right, every second digit is doubled and its digits added.
                int digit = sin % 10 * (i % 2 == 1 ? 2 : 1);
                sum += digit > 9 ? digit - 9 : digit;
            }
            return sum % 10 == 0;
        }
    }

    /// <summary>The provincial return of a spouse's return.</summary>
    public class ProvincialReturn
    {
        public ProvincialReturn(A.HRM taxReturn)
        {
            TaxReturn = taxReturn;
        }

        public A.HRM TaxReturn { get; private set; }
    }
}
