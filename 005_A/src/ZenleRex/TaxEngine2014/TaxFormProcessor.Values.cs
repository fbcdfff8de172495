using System.Data;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Value helpers that the recalculation steps use.
    /// </summary>
    public abstract partial class TaxFormProcessor
    {
        /// <summary>Equal within 0.00001. Used to treat a zero share as "not given".</summary>
        protected bool DblPercEqual(double value, double target)
        {
            return (value > (target - 1E-05)) && (value < (target + 1E-05));
        }

        /// <summary>
        /// Sums the amount column of every row of a detail table; a table that does
        /// not exist gives 0.
        /// </summary>
        protected double SumDetailColumn(string tableName)
        {
            return SumDetailColumn(engMgr.FindTable(tableName));
        }

        /// <summary>Value of the column named by a line number, e.g. GetValue("L25_TUICT", 351).</summary>
        protected double GetValue(string tableName, int line)
        {
            return GetValue(tableName, line.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        protected double SumDetailColumn(DataTable table)
        {
            double total = 0d;
            if (table == null)
                return total;
            for (int row = 0; row < table.Rows.Count; ++row)
            {
                total += engMgr.GetValue(table, global::A.FI.M(29875), row);
            }
            return total;
        }
    }
}
