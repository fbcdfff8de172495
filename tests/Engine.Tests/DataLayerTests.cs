using Xunit;
using ZenleRex.TaxEngine2014;

namespace Engine.Tests
{
    /// <summary>
    /// The return's data set (TaxDataRep, from 005_A/Data/TaxDataRep.xsd) is read and written two
    /// ways: the processors use its typed rows, the manager and the front ends use table and column
    /// names. Both must meet on the same cells with the same types.
    /// </summary>
    public class DataLayerTests
    {
        [Fact]
        public void TypedRowsAndNamedAccessShareTheReturnData()
        {
            TaxEngineManager mgr = TaxApplication.NewReturn(false);
            try
            {
                TaxDataRep data = mgr.DataCache;

                // Written the way the processors write: typed properties of row 0.
                data.UserInfo[0].SIN = 46454286;
                data.UserInfo[0].DateOfBirth = "19700315";
                data.T4[0].Line14 = 52000.25;
                Assert.Equal(46454286, mgr.SIN);
                Assert.Equal("19700315", mgr.GetString("UserInfo", "DateOfBirth"));
                Assert.Equal(52000.25, mgr.GetValue("T4", "Line14"), 2);

                // Written the way the front end writes: names and text, read back typed.
                mgr.SetData("UserNetIncome", "Line236", "61,000");
                Assert.Equal(61000.0, data.UserNetIncome[0].Line236, 2);

                // A new row reads "" in its text columns (processors read them unguarded) and 0 in its amounts.
                int row = mgr.AddRow("Dependant");
                Assert.Equal("", data.Dependant[row].dob);
                Assert.Equal(0.0, data.Dependant[row].Fitn);
                mgr.SetData("Dependant", "dob", row, "20050101");
                Assert.Equal("20050101", data.Dependant[row].dob);
                Assert.Equal(row + 1, data.Dependant.Count);
            }
            finally
            {
                mgr.Close();
            }
        }
    }
}
