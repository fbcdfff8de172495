// Stand-ins for the state, settings and return list of the program the batch check-and-save wizard
// (AdditionalFormControl) comes from; the first commit does not hold them. Only the members that
// AdditionalFormControl calls: the open returns, the language and the busy flag are this program's
// (JRM, HRM), the settings are kept in this program's settings (ApplicationStorage), and the tax
// engine's check and calculation steps (ReturnProcessor) are a plain stand-in that finds nothing,
// as the engine members of HRM are.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using ZenleRex.TaxEngine;
using HRM = A.HRM;
using JRM = A.JRM;

namespace ZenleRex.FormsManager
{
    /// <summary>The wizard's hidden-string table: its table is not here, so each number gives DO's token.</summary>
    internal static class Res
    {
        public static string Get(int n)
        {
            return A.DO.M(n);
        }
    }

    /// <summary>The screen a return processor reports to while it saves.</summary>
    public interface IGCommon
    {
    }

    public enum ReturnMode
    {
        Single,
        Batch
    }

    public enum ReturnCheckStatus
    {
        NotChecked,
        Passed,
        Errors,
        Warnings,
        NeedsInput
    }

    /// <summary>A client's return in the batch list, with the result of its check.</summary>
    public class ReturnEntry
    {
        public int Id { get; set; }
        public string FirstName { get; set; } = "";
        public string LastName { get; set; } = "";
        public FormTemplate Template { get; set; }
        public ReturnCheckStatus Status { get; set; }
        /// <summary>The check's messages, or the field controls of the missing input.</summary>
        public IList Messages { get; set; }
        public StringCollection Warnings { get; set; }
        public string Summary { get; set; } = "";
        public string Note { get; set; } = "";

        public override string ToString()
        {
            return FirstName + A.DO.M(62) + LastName;
        }
    }

    /// <summary>A kind of return and the clients' returns made from it.</summary>
    public class FormTemplate
    {
        public string Name { get; set; } = "";
        public List<ReturnEntry> Returns { get; } = new List<ReturnEntry>();
    }

    /// <summary>The templates by name.</summary>
    public static class FormCatalog
    {
        public static Hashtable Templates { get; } = new Hashtable();
    }

    /// <summary>A field the check found missing: a check box, or an entry with a default or a list of choices.</summary>
    public class FieldRequest
    {
        public const int CheckBoxKind = 1;
        public int Kind { get; set; }
        public string Label { get; set; } = "";
        public string Section { get; set; } = "";
        public string FieldName { get; set; } = "";
        public int Instance { get; set; }
        public string DefaultValue { get; set; } = "";
        public string[] Choices { get; set; }
    }

    public static class AppState
    {
        public static ReturnMode Mode { get; set; }
        public static int SavedCount { get; set; }
        public static bool IsWorkerRunning { get; set; }
        public static string ProductCode { get; set; } = "";
        public static int BatchMode { get; set; }
        public static int BatchOption { get; set; }

        /// <summary>Opens the entry's return (or finds it open) and gives its index among the open returns.</summary>
        public static int LoadReturn(FormTemplate template, ReturnEntry entry)
        {
            HRM taxReturn = JRM.GY(entry.Id);
            if (taxReturn == null)
            {
                taxReturn = JRM.CY(false);
                taxReturn.GE = entry.Id;
                taxReturn.HP(A.DO.M(26), A.DO.M(43), entry.FirstName);
                taxReturn.HP(A.DO.M(26), A.DO.M(65), entry.LastName);
            }
            return taxReturn.HE;
        }

        public static ReturnView OpenView(HRM taxReturn, int index)
        {
            return new ReturnView(taxReturn, index);
        }
    }

    /// <summary>The forms view of an open return (not shown by the batch wizard).</summary>
    public class ReturnView
    {
        public ReturnView(HRM taxReturn, int index)
        {
            TaxReturn = taxReturn;
            Index = index;
        }

        public HRM TaxReturn { get; private set; }
        public int Index { get; private set; }
    }

    /// <summary>The wizard's settings, kept in this program's settings file.</summary>
    public class AppSettings
    {
        public static AppSettings Current { get; } = new AppSettings();

        private static string Get(string key, string empty)
        {
            return ApplicationStorage.Z(key) ?? empty;
        }

        public string TransmitterId { get { return Get("TransmitterId", ""); } set { ApplicationStorage.B("TransmitterId", value); } }
        public string TransmitterCode { get { return Get("TransmitterCode", ""); } set { ApplicationStorage.B("TransmitterCode", value); } }
        public string SaveFolder { get { return Get("SaveFolder", ""); } set { ApplicationStorage.B("SaveFolder", value); } }
        public string BatchSaveFolder { get { return Get("BatchSaveFolder", ApplicationStorage.NetFileSaveDir); } set { ApplicationStorage.B("BatchSaveFolder", value); } }
        public string HelpUrl { get { return Get("HelpUrl", "about:blank"); } set { ApplicationStorage.B("HelpUrl", value); } }
        public string SubmitInfo { get { return Get("SubmitInfo", ""); } set { ApplicationStorage.B("SubmitInfo", value); } }

        public int BatchOption
        {
            get { int option; return int.TryParse(Get("BatchOption", ""), out option) ? option : 0; }
            set { ApplicationStorage.B("BatchOption", value.ToString(CultureInfo.InvariantCulture)); }
        }

        /// <summary>How many returns have been saved: the program's use count (ApplicationStorage.HE).</summary>
        public int SaveCounter
        {
            get { return ApplicationStorage.HE(); }
            set { ApplicationStorage.ZE(value); }
        }
    }

    /// <summary>
    /// The tax engine's steps on one return. The engine is not in the first commit: the checks find
    /// nothing and the calculation does nothing; a return is saved as the program saves one (GLM),
    /// and the e-file copy is the return's fields as XML.
    /// </summary>
    public class ReturnProcessor
    {
        private readonly HRM taxReturn;

        public ReturnProcessor(HRM taxReturn)
        {
            this.taxReturn = taxReturn;
        }

        public StringCollection CheckRequired(bool interactive)
        {
            return new StringCollection();
        }

        public void Calculate()
        {
        }

        public StringCollection CheckErrors()
        {
            return new StringCollection();
        }

        public ArrayList GetMissingInputs()
        {
            return new ArrayList();
        }

        public StringCollection GetWarnings()
        {
            return new StringCollection();
        }

        public void SaveAs(string fileName, IGCommon owner)
        {
            A.GLM storage = new A.GLM(fileName, taxReturn.VM);
            storage.HE();
            taxReturn.DM(storage);
        }

        public void SaveForNetFile(string fileName, IGCommon owner, bool interactive)
        {
            taxReturn.MP.WriteXml(fileName);
        }

        public void Finish()
        {
        }
    }
}
