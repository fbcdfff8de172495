/*
 * Derives a Quebec processor that passes 0 and false to its base constructor and replaces income
 * processing with a no-op.
 */
namespace ZenleRex.TaxEngine2014 {
   public class TmpQuebecTaxProcessor : QuebecTaxProcessor {
      public TmpQuebecTaxProcessor(TaxEngineManager currentEngineMgr)
         : base(currentEngineMgr, 0, false) {
      }

      /// <summary>
      /// Does not call the base method, so processAll has no effect.
      /// </summary>
      protected override void ProcessIncome(bool processAll) {
      }

   }
}
