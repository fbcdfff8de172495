using System.Data;

namespace ZenleRex.TaxEngine.TaxDataRep {
   /// <summary>
   /// The fields of one return: one table per form, named by the form, one column per field.
   /// The forms read by name elsewhere are reached through the properties below; each is
   /// created empty on first use.
   /// </summary>
   public class DataRep : DataSet {
      private DataTable Get(string name) {
         DataTable table = Tables[name];
         return table ?? Tables.Add(name);
      }

      public DataTable T1013 { get { return Get("T1013"); } }
      public DataTable FS12 { get { return Get("FS12"); } }
      public DataTable FS12Att { get { return Get("FS12Att"); } }
      public DataTable FS1A { get { return Get("FS1A"); } }
      public DataTable UserSchedule7 { get { return Get("UserSchedule7"); } }
      public DataTable DependExp { get { return Get("DependExp"); } }
   }
}
