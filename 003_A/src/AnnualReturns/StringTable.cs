// Stand-in for Magic.Data, the string table and shared build settings of the program MainForm (the
// return-setup wizard) comes from; the first commit does not hold them. StringTable is a hidden-string
// table like this program's DO: its table is not here, so each number gives DO's token for it.
namespace Magic.Data
{
    public static class StringTable
    {
        public static string Get(int n)
        {
            return A.DO.M(n);
        }
    }

    /// <summary>Build settings shared by the wizard's screens.</summary>
    public static class DOShared
    {
        /// <summary>Set in the edition whose return files are *.EMTX/*.EMTXZ (else *.TXP).</summary>
        public static bool EMTAX { get; set; }
    }
}
