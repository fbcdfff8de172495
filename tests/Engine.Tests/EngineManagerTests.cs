using System;
using System.Collections.Generic;
using Xunit;
using ZenleRex.TaxEngine2014;

namespace Engine.Tests
{
    /// <summary>
    /// Rules of the manager that recalculation and the front end rest on: how values are
    /// written and read, when change events fire, excluded tables, and the open-return list.
    /// </summary>
    public class EngineManagerTests
    {
        [Fact]
        public void SetDataConvertsTextAndRaisesOneEventPerRealChange()
        {
            TaxEngineManager mgr = TaxApplication.NewReturn(false);
            try
            {
                List<string> changes = new List<string>();
                mgr.ProcessColumnChanged += (s, e) => changes.Add(e.tableName + "." + e.columnName + "#" + e.row);

                mgr.SetData("UserIncome", "Line101", "1,250.50");
                Assert.Equal(1250.5, mgr.GetValue("UserIncome", "Line101"), 3);
                mgr.SetData("UserIncome", "Line101", 1250.5);
                Assert.Single(changes);

                mgr.SetData("UserIncome", "Line101", "");
                Assert.Equal(0.0, mgr.GetValue("UserIncome", "Line101"));
                mgr.SetData("UserIncome", "Line101", "abc");
                Assert.Equal(2, changes.Count);

                mgr.DisableNotification = true;
                mgr.SetData("UserIncome", "Line101", 10.0);
                mgr.DisableNotification = false;
                Assert.Equal(2, changes.Count);
                Assert.Equal(10.0, mgr.GetValue("UserIncome", "Line101"));

                mgr.SetData("T4", "Line14", 2, 300.0);
                Assert.Equal(3, mgr.RowCount("T4"));
                Assert.Equal("T4.Line14#2", changes[changes.Count - 1]);
                Assert.Equal(300.0, mgr.GetMultiValue("T4", "Line14"));
                Assert.Equal(0.0, mgr.GetValue("T4", "Line14", 7));
                Assert.Equal("", mgr.GetData("NoSuchTable", "Line14"));
            }
            finally
            {
                mgr.Close();
            }
        }

        [Fact]
        public void ExcludedTableReadsAsZeroUntilTheListIsCleared()
        {
            TaxEngineManager mgr = TaxApplication.NewReturn(false);
            try
            {
                mgr.SetData("T4", "Line14", 0, 500.0);
                mgr.ExcludeTable("T4");
                Assert.Equal(0.0, mgr.GetValue("T4", "Line14"));
                Assert.Equal(0.0, mgr.GetMultiValue("T4", "Line14"));
                mgr.ClearExcludeList();
                Assert.Equal(500.0, mgr.GetValue("T4", "Line14"));
            }
            finally
            {
                mgr.Close();
            }
        }

        [Fact]
        public void ReturnsAreFoundBySinAndLinkedBothWays()
        {
            TaxEngineManager first = TaxApplication.NewReturn(false);
            TaxEngineManager second = TaxApplication.NewReturn(false);
            try
            {
                first.SIN = 500000001;
                second.SIN = 500000002;
                Assert.Equal(second.ID, TaxApplication.Activate(500000002));
                Assert.Same(second, TaxApplication.CurrentEngineManager);
                Assert.Equal(-1, TaxApplication.Activate(599999999));

                int linkEvents = 0;
                first.ProcessLinkChanged += () => linkEvents++;
                first.LinkReturns(second.SIN);
                second.LinkReturns(first.SIN);
                Assert.Same(second, first.SpouseEngineMgr);
                Assert.Equal(first.ID, second.SpouseReturnId);

                first.UnlinkReturns();
                Assert.False(first.IsLinkedReturns);
                Assert.False(second.IsLinkedReturns);
                Assert.Equal(-1, first.SpouseReturnId);
                Assert.Equal(2, linkEvents);
            }
            finally
            {
                int freed = first.ID;
                first.Close();
                second.Close();
                Assert.Null(TaxApplication.EngineForId(freed));
            }
        }

        [Fact]
        public void UnknownProvinceGetsNoProcessor()
        {
            TaxEngineManager mgr = TaxApplication.NewReturn(false);
            try
            {
                mgr.ProvinceCode = "XX";
                Exception e = Assert.ThrowsAny<Exception>(() => TaxApplication.CreateProcessor(mgr, true));
                Assert.Contains("XX", e.Message);
            }
            finally
            {
                mgr.Close();
            }
        }
    }
}
