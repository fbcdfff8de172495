// More of HRM (an open return) for two screens of other programs built into this one, the return-setup
// wizard (AnnualReturns.MainForm) and the batch check-and-save wizard (ZenleRex.FormsManager.
// AdditionalFormControl): the spouse's return of a couple, the busy flag and the engine steps those
// screens run (ReturnProcessor, a plain stand-in like the engine members of HRM.cs).
namespace A {
   public partial class HRM {
      private ZenleRex.FormsManager.ReturnProcessor processor;

      /// <summary>Set while the engine works on the return.</summary>
      public bool Busy { get; set; }

      /// <summary>Set once the provincial forms belong to the return.</summary>
      public bool ProvincialForms { get; private set; }

      /// <summary>The engine steps (check, calculate, save) of this return.</summary>
      public ZenleRex.FormsManager.ReturnProcessor Processor {
         get {
            if (processor == null) {
               processor = new ZenleRex.FormsManager.ReturnProcessor(this);
            }
            return processor;
         }
      }

      /// <summary>Opens a return for the spouse, coupled with this one (BY both ways), and gives its index.</summary>
      public int AddElecDocument() {
         HRM spouse = JRM.CY(false);
         BY = spouse.HE;
         spouse.BY = HE;
         return spouse.HE;
      }

      /// <summary>Links this return and its coupled one: each takes the other's number, as an opened couple does (a.AS).</summary>
      public void UpdateLinkedReturns() {
         HRM spouse = FY;
         if (spouse != null) {
            spouse.UM(GE);
            UM(spouse.GE);
         }
      }

      public void EnableProvincialForms() {
         ProvincialForms = true;
      }
   }
}
