/*
 * Decides from return data whether a wage total exceeds a threshold chosen by filing status and a
 * count of young records. A counts rows of table DO.M(30514) whose 8-character K gives an age of
 * 19 or less. K uses that count and the WY flag to pick a column of Thresholds, adds adjustments
 * and a 1000 allowance, and compares the wages against the result.
 */
using System.Data;
using ZenleRex.TaxEngine.TaxDataRep;
using ZenleRex.TaxEngine;
namespace A
{
  internal class TX
  {
    public TX()
    {

    }

    #region Private Static Data
    /// <summary>
    /// Five rows by ten columns: the row is the status index 0 to 4 from K, and the column is the
    /// record count 0 to 4, plus 5 when WY is true, so the index never exceeds 9.
    /// </summary>
    static private int[][] Thresholds = {
                                        new int [] {44052, 50440, 52232, 55052, 57872,
                                        50440, 52165, 53890, 55615, 57872
                                        },
                                        new int [] {44336,56336, 60986, 60986, 60986,
                                        56336, 60986, 65636, 65636, 65636
                                        },
                                        new int [] {44052, 49412, 52232, 56104, 63129,
                                        46592, 49412, 56104, 63129, 70154
                                        },
                                        new int [] {59050, 61600, 61600, 61600, 61600,
                                        61600, 61600, 61600, 61600, 61600
                                        },
                                        new int [] {44052, 49412, 52232, 55052, 57872,
                                        46592, 49412, 52232, 55052, 57872
                                        }
                              };
    #endregion

    static private HRM CurrentReturn
    {
      get
      {
        return JRM.IY;
      }
    }

    /// <summary>
    /// Skips rows where JY() is true or K is not 8 characters long. Age is HRM.M minus the first
    /// four characters of K, so a year 19 below HRM.M counts and one 20 below does not. A missing
    /// table gives 0.
    /// </summary>
    static public int A(HRM taxReturn)
    {
      int count = 0;
      DataTable table = taxReturn.XP(DO.M(30514));
      if (table == null)
        return 0;

      foreach (DataRow row in table.Rows)
      {
        XME record = row as XME;
        if (record.JY() || record.K.Length != 8)
          continue;

        int birthYear = System.Convert.ToInt32(record.K.Substring(0, 4));
        if ((HRM.M - birthYear) <= 19)
          count++;
      }
      return count;
    }
    static public bool S(HRM taxReturn)
    {
      return false;
    }
    /// <summary>
    /// Returns false unless field DO.M(219388) on DO.M(26) equals DO.M(230794), and also when 5 or
    /// more records are counted. Example: status index 0, 2 records and WY false give column 2 and
    /// 52232; with adjustments of 0 the threshold is 53232, so wages of 53232 return false and
    /// 53233 return true.
    /// </summary>
    static public bool K(HRM taxReturn)
    {
      if (taxReturn.HA(DO.M(26), DO.M(219388)).Equals(DO.M(230794)) == false)
        return false;

      int dependents = A(taxReturn);
      if(dependents >= 5)
        return false;


      double wages = taxReturn.WA(DO.M(19154), DO.M(19181)) + taxReturn.WA(DO.M(26), DO.M(19196));
      // Four amounts minus four others; the result can be negative, which lowers the threshold.
      double adjustments = taxReturn.WA(DO.M(26274), DO.M(154359)) + taxReturn.WA(DO.M(26), DO.M(37373)) + 
                 taxReturn.WA(DO.M(26274), DO.M(155299)) + taxReturn.WA(DO.M(26), DO.M(230807)) - 
                 (taxReturn.WA(DO.M(26), DO.M(37394)) + taxReturn.WA(DO.M(19154), DO.M(230830)) + taxReturn.WA(DO.M(19154), DO.M(230845)) + taxReturn.WA(DO.M(26), DO.M(230864)));
      double allowance = 1000;

      // Any filing status other than the four listed uses row 4.
      int status = 4;
      string filingStatus = taxReturn.AM;
      if (filingStatus == DO.M(28627))
        status = 0;
      else if (filingStatus == DO.M(37470))
        status = 1;
      else if (filingStatus == DO.M(37455))
        status = 2;
      else if (filingStatus == DO.M(37465))
        status = 3;

      int column;
      double threshold;
      column = dependents;
      if(taxReturn.WY == true)
        column += 5;

      threshold = Thresholds[status][column];
      threshold += adjustments + allowance;
      if(wages > threshold)
        return true;
      else
        return false;
    }
  }
}
