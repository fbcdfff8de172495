using System;
using System.Data;
using System.Globalization;
using ZenleRex.TaxEngine.TaxDataRep;

namespace A {
   /// <summary>
   /// One open return: its fields live in MP, one table per form, one row per entry of the form,
   /// one column per field. Every reader takes a form (table) and field (column) name and an
   /// optional row; a field that was never written reads as empty. The (int, int) forms take
   /// string-table numbers and read the same fields under DO.M of those numbers.
   /// The tax engine that computes a return (and its check steps, the undocumented members
   /// after TY below) is not part of the first commit: those are a plain stand-in that does
   /// nothing, so returns keep what is entered and nothing is computed (see the README). A
   /// return is saved into a store (DLM) and read back from it (JRM.ZY), closed and coupled.
   /// </summary>
   public partial class HRM {
      /// <summary>Product year shown in titles.</summary>
      public static string A { get; set; } = "2014";
      /// <summary>Tax year of the returns this program prepares.</summary>
      public static int M { get; set; } = 2014;

      private readonly DataRep data = new DataRep();

      public DataRep MP { get { return data; } }
      public DataTableCollection PP { get { return data.Tables; } }

      /// <summary>Index of this return in JRM; -1 once it is closed.</summary>
      public int HE { get; set; } = -1;
      /// <summary>Return number (SIN): the id the store and the navigation pane know it by.</summary>
      public int GE { get; set; }
      /// <summary>Index in JRM of the coupled (spouse) return; -1 when there is none.</summary>
      public int BY { get; set; } = -1;
      /// <summary>The file the return was opened from or saved to (its store's name); empty while it has none.</summary>
      public string YY { get { return ZE == null ? "" : ZE.UE; } }
      /// <summary>Return status/type code.</summary>
      public string AM { get; set; } = "";
      /// <summary>Password of the file the return was read from.</summary>
      public string VM { get; set; } = "";
      /// <summary>The store (database) the return belongs to.</summary>
      public DLM ZE { get; set; }
      /// <summary>The coupled return itself.</summary>
      public HRM FY { get { return BY == -1 ? null : JRM.DY(BY); } }
      /// <summary>Set while a form of the return is shown for the first time: its pages fill their defaults then.</summary>
      public bool InitialForm { get; set; }
      /// <summary>False for a return that its pages show but may not change.</summary>
      public bool IsEditable { get; set; } = true;
      /// <summary>The preparer's e-file identification number (the e-file print dialog builds its reference numbers from it).</summary>
      public string Efin { get; set; } = "";
      /// <summary>The identification number the tax authority gave this software for e-filing.</summary>
      public static string SoftwareId { get; set; } = "";
      /// <summary>Name of the column of a form's table that holds an entry's row number (TableViewer).</summary>
      public const string sttable_row = "sttable_row";

      private DataTable Table(string form) {
         DataTable table = data.Tables[form];
         if (table == null) {
            table = data.Tables.Add(form);
         }
         return table;
      }

      private DataRow Row(string form, string field, int row, bool create) {
         DataTable table = create ? Table(form) : data.Tables[form];
         if (table == null || (!create && !table.Columns.Contains(field))) {
            return null;
         }
         if (create && !table.Columns.Contains(field)) {
            table.Columns.Add(field, typeof(object));
         }
         while (create && table.Rows.Count <= row) {
            table.Rows.Add(table.NewRow());
         }
         return row < table.Rows.Count ? table.Rows[row] : null;
      }

      private object Value(string form, string field, int row) {
         DataRow r = Row(form, field, row, false);
         return r == null || r.IsNull(field) ? null : r[field];
      }

      public string HA(string form, string field) {
         return HA(form, field, 0);
      }

      public string HA(string form, string field, int row) {
         object value = Value(form, field, row);
         return value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
      }

      public string HA(int form, int field) {
         return HA(DO.M(form), DO.M(field));
      }

      /// <summary>Reads a field of another open return (by its index in JRM).</summary>
      public string HA(int returnId, string form, string field) {
         HRM other = JRM.DY(returnId);
         return other == null ? "" : other.HA(form, field);
      }

      public string HA(int returnId, int form, int field) {
         return HA(returnId, DO.M(form), DO.M(field));
      }

      public string GA(string form, string field) {
         return HA(form, field, 0);
      }

      public string GA(string form, string field, int row) {
         return HA(form, field, row);
      }

      public double WA(string form, string field) {
         return WA(form, field, 0);
      }

      public double WA(string form, string field, int row) {
         double result;
         double.TryParse(HA(form, field, row), NumberStyles.Any, CultureInfo.InvariantCulture, out result);
         return result;
      }

      public double WA(int form, int field) {
         return WA(DO.M(form), DO.M(field));
      }

      public double YS(string form, string field) {
         return WA(form, field, 0);
      }

      public int OA(string form, string field) {
         return OA(form, field, 0);
      }

      public int OA(string form, string field, int row) {
         return (int)WA(form, field, row);
      }

      public int NA(string form, string field) {
         return OA(form, field, 0);
      }

      public int NA(int form, int field) {
         return NA(DO.M(form), DO.M(field));
      }

      /// <summary>A check box field: set when it holds true, "True", or a non-zero number.</summary>
      public bool ZY(string form, string field) {
         object value = Value(form, field, 0);
         if (value is bool) {
            return (bool)value;
         }
         string text = value == null ? "" : Convert.ToString(value, CultureInfo.InvariantCulture);
         bool flag;
         if (bool.TryParse(text, out flag)) {
            return flag;
         }
         double number;
         return double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out number) && number != 0;
      }

      public bool OP(string form, string field) {
         return HA(form, field).Length > 0;
      }

      public void HP(string form, string field, object value) {
         HP(form, field, 0, value);
      }

      public void HP(string form, string field, int row, object value) {
         DataRow r = Row(form, field, row, true);
         r[field] = value ?? DBNull.Value;
         BE = false;
      }

      public void HP(int form, int field, object value) {
         HP(DO.M(form), DO.M(field), 0, value);
      }

      /// <summary>Writes a field of another open return (by its index in JRM).</summary>
      public void HP(int returnId, string form, string field, object value) {
         HP(returnId, form, field, 0, value);
      }

      public void HP(int returnId, string form, string field, int row, object value) {
         HRM other = JRM.DY(returnId);
         if (other != null) {
            other.HP(form, field, row, value);
         }
      }

      public void HP(int returnId, int form, int field, object value) {
         HP(returnId, DO.M(form), DO.M(field), 0, value);
      }

      /// <summary>Number of entries (rows) of a form.</summary>
      public int TP(string form) {
         DataTable table = data.Tables[form];
         return table == null ? 0 : table.Rows.Count;
      }

      public DataTable XP(string form) {
         return Table(form);
      }

      /// <summary>Set when the return is coupled with a spouse return (BY).</summary>
      public bool TY { get; set; }
         public void XS(A.UV p0, string key) {
      }
      public void FA() {
      }
      public void YA(object p0) {
      }
      public void EA(object p0) {
      }
      /// <summary>The path of a return file as the window keeps and saves it (its file KE); empty for none.</summary>
      public string SY(string fileName) {
         return fileName.Length == 0 ? "" : System.IO.Path.GetFullPath(fileName);
      }
      public void NM() {
      }
      public void JS() {
      }
      public void KY() {
      }
      public bool EP(int enteredId) {
         return default(bool);
      }
      /// <summary>Writes a copy of the return into another store (an export); the return stays with its own.</summary>
      public void QM(A.GLM storage) {
         storage.Write(GE, data);
      }
      /// <summary>Marks the return saved (HX then asks nothing on close).</summary>
      public void RM() {
         BE = true;
      }
      /// <summary>Puts the file the return was saved to or opened from first in the recent files (JRM.KY).</summary>
      public void UY(string m) {
         JRM.KY.RemoveAll(entry => entry.EndsWith(DO.M(20287) + m));
         JRM.KY.Insert(0, HA(DO.M(26), DO.M(43)) + DO.M(62) + HA(DO.M(26), DO.M(65)) + DO.M(20287) + m);
         JRM.SaveRecentFiles();
      }
      public void IS(A.RBY a, A.DBY p1, string p2) {
      }
      /// <summary>Writes every field of the return into a store under its number; the return then belongs to it (ZE).</summary>
      public void DM(A.DLM currentDriver) {
         ZE = currentDriver;
         currentDriver.Write(GE, data);
      }
      /// <summary>Releases the store the return belongs to (the file is closed).</summary>
      public void LM() {
         if (ZE != null) {
            ZE.AE();
            ZE = null;
         }
      }
      /// <summary>Set while the return holds nothing unsaved.</summary>
      public bool BE { get; set; }
      public void DP(int p0) {
      }
      /// <summary>Uncouples the return and its coupled return.</summary>
      public void EM() {
         HRM other = FY;
         if (other != null && other.BY == HE) {
            other.TY = false;
            other.BY = -1;
         }
         TY = false;
         BY = -1;
      }
      public void GP() {
      }
      public bool YP { get; set; }
      public object ZA { get; set; }
      public bool IP { get; set; }
      /// <summary>Couples the return with the open return of this number.</summary>
      public void UM(int gE) {
         HRM other = JRM.GY(gE);
         BY = other == null ? -1 : other.HE;
         TY = true;
      }
      public A.OO TE { get; set; }
      public void EY() {
      }
      /// <summary>
      /// Makes the open return with this return number active (JRM.IY) and gives its index in
      /// JRM; -1 when no open return has the number.
      /// </summary>
      public int FM(int previousYear) {
         int index = JRM.OY(previousYear);
         JRM.QY(index);
         return index;
      }
      public int HY(string firstName, string lastName) {
         return default(int);
      }
      public string XM(string str5) {
         return "";
      }
      /// <summary>Closes the return: it leaves the open returns (JRM).</summary>
      public void ZM() {
         JRM.Close(this);
      }
      /// <summary>Number of open returns.</summary>
      public int BM() {
         return JRM.BM();
      }
      public bool DY { get; set; }
      /// <summary>Set when the return names a return it is packaged (coupled) with.</summary>
      public bool WY { get { return OA("NamesInformation", "PackageTaxReturn") != 0; } }
      public void VS(A.RBY w, A.DBY v) {
      }
      public double QA(string p0) {
         return default(double);
      }
      public void RP() {
      }
      public void LP() {
      }
      /// <summary>Saves the return into the store it belongs to.</summary>
      public void GM() {
         if (ZE != null) {
            DM(ZE);
         }
      }
      public void DP(string s) {
      }
      public void WP() {
      }
      public void NP(bool p0) {
      }
   }
}
