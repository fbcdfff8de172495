namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// Members the Quebec form set (002 ZenleRexQCForms.GetPrintForms) and the constructor read
    /// that neither copy of the engine holds a body for.
    /// </summary>
    public partial class QuebecTaxProcessor
    {
        /// <summary>
        /// Schedule I, its attachment, TP-1029.8.66.2 and TP-776.1.ND have no table in the Quebec
        /// data set and no line of the engine fills them, so none of them is ever required.
        /// </summary>
        public bool RequireSI
        {
            get { return false; }
        }

        public bool RequireSIAtt
        {
            get { return false; }
        }

        public bool RequireTP1029_8_66_2
        {
            get { return false; }
        }

        public bool RequireTP776_1_ND
        {
            get { return false; }
        }

        /// <summary>
        /// The constructor's two set-up steps. Their bodies stand in neither copy; what they would
        /// set (fieldMap1-4, patchTax2014B, patchApplied) is read nowhere, so they do nothing here.
        /// </summary>
        private void RG()
        {
        }

        private void IG()
        {
        }
    }
}
