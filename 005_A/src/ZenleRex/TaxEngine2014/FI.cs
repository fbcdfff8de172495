using System.Globalization;

namespace A
{
    /// <summary>
    /// Hidden-string table of the engine. The table itself is not part of the source: each number
    /// gives a stable token made from it (team convention "S" + n).
    /// </summary>
    public static class FI
    {
        public static string M(int n)
        {
            return "S" + n.ToString(CultureInfo.InvariantCulture);
        }
    }
}
