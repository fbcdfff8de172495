using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using ZenleRex.TaxEngine2014;
using System.Resources;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.IO;

namespace ZenleRex.TaxEngine2014
{
  public partial class QuebecTaxProcessor : ProvincialTaxProcessor
  {
    // <summary>
    // True if SG is required.
    // </summary>
    public bool RequireSG
    {
      get
      {
        return (Nzero(GetValue(VP.TP_G, "Line334")) || Nzero(GetValue(engMgr.DataCache.UserCapitalGain, "Line35")) || Nzero(GetValue(engMgr.DataCache.UserSchedule3, "Line304")) || Nzero(GetValue(engMgr.DataCache.UserSchedule3, "Line305")) || Nzero(GetValue(engMgr.DataCache.UserSchedule3, "Line306")) || Nzero(GetValue(engMgr.DataCache.UserSchedule3, "Line307")) || Nzero(GetValue(engMgr.DataCache.UserSchedule3, "Line280_1")) || Nzero(GetValue(engMgr.DataCache.UserSchedule3, "Line270")));
      }
    }

    // <summary>
    // Compute Schedule G and carry the taxable capital gain to the return.
    // </summary>
    private void ComputeScheduleG()
    {
      // Each of these tables must already hold a row, because only row 0 is used and indexing an
      // empty collection throws.
      TaxQCDataRep.TP_GRow scheduleG = ((TaxQCDataRep.TP_GRow)(VP.TP_G.Rows[0]));
      TaxDataRep.UserSchedule3Row schedule3 = ((TaxDataRep.UserSchedule3Row)(engMgr.DataCache.UserSchedule3.Rows[0]));
      TaxDataRep.UserCapitalGainRow capitalGain = ((TaxDataRep.UserCapitalGainRow)(engMgr.DataCache.UserCapitalGain.Rows[0]));
      // This call has to run before Line26 is summed, because it is what sets scheduleG.Line25
      // from TP1129.
      MGB_Avec_congé_fiscal(scheduleG);
      scheduleG.Line36 = GetValue(engMgr.DataCache.T2017, "Line226_6") + GetValue(engMgr.DataCache.T2017, "Line226_7");
      // Line32 is not computed in this method. It is read as already stored on the row, both here
      // and again for Line34.
      scheduleG.Line38 = Sub(GetValue(engMgr.DataCache.T2017, "Line231_8") + GetValue(engMgr.DataCache.T2017, "Line231_9"), scheduleG.Line32);
      scheduleG.Line72 = GetValue(engMgr.DataCache.T2017, "Line4");
      scheduleG.Line77 = GetValue(engMgr.DataCache.T2017, "Line4_1");
      scheduleG.Line86 = schedule3.Line173;
      scheduleG.Line94 = schedule3.Line161;
      // Line22 adds RL3 box 9, the T5013 adjusted cost base, and RL25 box 23 to the RL16 deemed
      // gain net of its stock-option amount.
      scheduleG.Line22 = base.GetMultiValue(VP.RL3, "ValueBox9") + base.GetMultiValue(engMgr.DataCache.T5013, "AdjCostBase") + (base.GetMultiValue(VP.RL16, "DeemedGain") - base.GetMultiValue(VP.RL16, "StockOption")) + base.GetMultiValue(VP.RL25, "ValueBox23");
      scheduleG.Line26 = capitalGain.Line132 + schedule3.Line153 + schedule3.Line138 + schedule3.Line158 + schedule3.Line159 + scheduleG.Line22 + scheduleG.Line24 + scheduleG.Line25;
      scheduleG.Line30 = scheduleG.Line26 - scheduleG.Line28;
      scheduleG.Line34 = scheduleG.Line30 - scheduleG.Line32;
      scheduleG.Line40 = scheduleG.Line36 - scheduleG.Line38;
      scheduleG.Line44 = scheduleG.Line34 + scheduleG.Line40;
      scheduleG.Line46 = scheduleG.Line46A - (scheduleG.Line46B + scheduleG.Line46C);
      scheduleG.Line50 = scheduleG.Line46 + scheduleG.Line47 + scheduleG.Line48;
      // The four GC amounts and both check marks are reset on every run, so values from an earlier
      // run cannot linger once Schedule 3 changes.
      scheduleG.GC01 = 0;
      scheduleG.GC02 = 0;
      scheduleG.GC03 = 0;
      scheduleG.GC04 = 0;
      scheduleG.Line52 = "R";
      scheduleG.Line51 = "R";
      // Each of the two Schedule 3 eligibility boxes routes its pair of amounts separately. For
      // example, with box 278 unchecked, box 279 checked, Line109_1=100, Line110_1=50,
      // Line109_2=200 and Line110_2=80, the result is Line51="X" with GC01=100 and GC02=50, and
      // Line52="X" with GC03=200 and GC04=80.
      if (Nzero(schedule3.Line110))
      {
        if (!this.IsChecked(schedule3, "HasDepEligBox278"))
        {
          scheduleG.Line51 = "X";
          scheduleG.GC01 = schedule3.Line109_1;
          scheduleG.GC02 = schedule3.Line110_1;
        }
        else if (this.IsChecked(schedule3, "HasDepEligBox278"))
        {
          scheduleG.Line52 = "X";
          scheduleG.GC03 = schedule3.Line109_1;
          scheduleG.GC04 = schedule3.Line110_1;
        }
        if (!this.IsChecked(schedule3, "HasDepEligBox279"))
        {
          scheduleG.Line51 = "X";
          scheduleG.GC01 = (scheduleG.GC01 + schedule3.Line109_2);
          scheduleG.GC02 = (scheduleG.GC02 + schedule3.Line110_2);
        }
        else if (this.IsChecked(schedule3, "HasDepEligBox279"))
        {
          scheduleG.Line52 = "X";
          scheduleG.GC03 = (scheduleG.GC03 + schedule3.Line109_2);
          scheduleG.GC04 = (scheduleG.GC04 + schedule3.Line110_2);
        }
      }
      else
      {
        if (!scheduleG.IsLine51Null())
        {
          if (scheduleG.Line51.Equals("X"))
          {
            scheduleG.Line51 = "R";
          }
        }
        if (!scheduleG.IsLine52Null())
        {
          if (scheduleG.Line52.Equals("X"))
          {
            scheduleG.Line52 = "R";
          }
        }
      }
      // Line53 is marked "X" only when Schedule 3 Line107 is nonzero.
      if (Nzero(schedule3.Line107))
      {
        scheduleG.Line53 = "X";
      }
      else
      {
        scheduleG.Line53 = "R";
      }
      scheduleG.Line54 = schedule3.Line110 + schedule3.Line107;
      scheduleG.Line56 = base.GetMultiValue(VP.RL16, "StockOption") + base.GetMultiValue(VP.RL25, "ValueBox30");
      scheduleG.Line60 = scheduleG.Line54 + scheduleG.Line56 + scheduleG.Line58;
      scheduleG.Line68 = scheduleG.Line60 - scheduleG.Line63;
      scheduleG.Line73 = scheduleG.Line71 - scheduleG.Line72;
      scheduleG.Line80 = scheduleG.Line74 - scheduleG.Line77;
      scheduleG.Line84 = scheduleG.Line68 + scheduleG.Line73 + scheduleG.Line80;
      // Line88 combines the three part totals: Line44 from the capital lines, Line50, and Line84
      // from the gain and reserve lines.
      scheduleG.Line88 = scheduleG.Line44 + scheduleG.Line50 + scheduleG.Line84;
      scheduleG.Line96 = scheduleG.Line88 - scheduleG.Line94;
      // The taxable amount is half of Line96, so a Line96 of 1,000 gives 500.
      scheduleG.Line98 = base.DolMultiply(scheduleG.Line96, 0.5);
      if (scheduleG.Line98 > 0)
      {
        YP.Line139 = scheduleG.Line98;
      }
      else
      {
        YP.Line139 = 0;
      }
    }

    // <summary>
    // Compute TP1129 and carry its amounts to Schedule G and the return.
    // </summary>
    private void MGB_Avec_congé_fiscal(TaxQCDataRep.TP_GRow scheduleG)
    {
      TaxQCDataRep.TP1129Row tp1129 = ((TaxQCDataRep.TP1129Row)(this.VP.TP1129.Rows[0]));
      // Line1_1 is treated as a percentage, so Line1=5,000 with Line1_1=20 gives Line2=1,000.
      tp1129.Line2 = this.DolMultiply(tp1129.Line1, tp1129.Line1_1 / 100);
      tp1129.Line4 = tp1129.Line1;
      // Line4 is the lower of Line1 and Line3. With Line1=5,000 and Line3=3,000 it becomes 3,000,
      // and that value is copied to Schedule G Line25.
      if (tp1129.Line4 > tp1129.Line3)
      {
        tp1129.Line4 = tp1129.Line3;
      }
      scheduleG.Line25 = tp1129.Line4;
      tp1129.Line6 = tp1129.Line5 * 0.5;
      YP.Line443_6 = tp1129.Line6;
    }

    // <summary>
    // True if TP1129 is required.
    // </summary>
    public bool RequireTP1129
    {
      get
      {
        TaxQCDataRep.TP1129Row tp1129 = ((TaxQCDataRep.TP1129Row)(VP.TP1129.Rows[0]));
        // These three lines are filled by MGB_Avec_congé_fiscal, so the result reflects Schedule G
        // only after ComputeScheduleG has run.
        return (Nzero(tp1129.Line2) || Nzero(tp1129.Line4) || Nzero(tp1129.Line6));
      }
    }

    // <summary>
    // True if TP1029.8.36 is required.
    // </summary>
    public bool RequireTP1029_8_36
    {
      get
      {
        return Nzero(GetValue(VP.TP1029_8_36, "AddrChngDate"));
      }
    }

    // <summary>
    // Compute Line 19 to 24 of TP1029.8.36.
    // </summary>
    private void ComputeTP1029_8_36()
    {
      TaxQCDataRep.TP1029_8_36Row form = ((TaxQCDataRep.TP1029_8_36Row)(VP.TP1029_8_36.Rows[0]));
      // Computed only for TP1 processing
      if (!ProcessingTableName.Equals("TP1"))
      {
        return;
      }
      form.L06 = TaxEngineManager.TAX_YEARST;
      // Three cases decide the computation. In the first, L14_1 holds an eight-character value
      // while L16_1 is empty or has another length, and the full prorated amount carries over. In
      // the second, L16_1 holds eight characters, and the amount is reduced by the Table G
      // percentage. In every other case the lines are zeroed.
      if ((!form.IsL14_1Null() && form.L14_1.Length == 8) && (form.IsL16_1Null() || form.L16_1.Length != 8))
      {
        if (Nzero(form.L10))
        {
          form.L19_1 = form.L10;
        }
        else
        {
          // When L10 is zero, the percentage defaults to 100.
          form.L19_1 = 100;
        }
        // With L18_1=10,000 and L10=0, L19_1 becomes 100 and L20_1 becomes 10,000.
        form.L20_1 = DolMultiply(form.L18_1, form.L19_1/100);
        form.L21_1 = 0;
        form.L22_1 = 0;
        form.L23_1 = form.L20_1;
      }
      else if (!form.IsL16_1Null() && form.L16_1.Length == 8)
      {
        if (Nzero(form.L10))
        {
          form.L19_1 = form.L10;
        }
        else
        {
          form.L19_1 = 100;
        }
        form.L20_1 = DolMultiply(form.L18_1, form.L19_1/100);
        // L17_1 selects the Table G percentage. Continuing the example, a term of 30 gives
        // L21_1=40, and L22_1 and L23_1 become 4,000.
        form.L21_1 = Home_Loan_Interest_Table_G(form.L17_1);
        form.L22_1 = DolMultiply(form.L20_1, form.L21_1/100);
        form.L23_1 = form.L22_1;
      }
      else
      {
        form.L19_1 = 0;
        form.L20_1 = 0;
        form.L21_1 = 0;
        form.L22_1 = 0;
        form.L23_1 = 0;
      }
      // Only the first column, L23_1, is computed here. L23_2 to L23_4 are summed as they are
      // stored.
      form.L24 = form.L23_1 + form.L23_2 + form.L23_3 + form.L23_4;
    }

    // <summary>
    // Get Home_Loan Interest from Table G.
    // </summary>
    private double Home_Loan_Interest_Table_G(int iTerm)
    {
      // Terms are grouped in twelve-unit bands. Below 12 gives 0 (including negatives), 12 to 23
      // gives 25, 24 to 35 gives 40, 36 to 47 gives 55, 48 to 59 gives 70, 60 to 71 gives 80, and
      // 72 or more gives 85. For example, 47 gives 55 and 48 gives 70.
      if (iTerm < 12)
      {
        return 0;
      }
      else if (iTerm >= 12 && iTerm < 24)
      {
        return 25;
      }
      else if (iTerm >= 24 && iTerm < 36)
      {
        return 40;
      }
      else if (iTerm >= 36 && iTerm < 48)
      {
        return 55;
      }
      else if (iTerm >= 48 && iTerm < 60)
      {
        return 70;
      }
      else if (iTerm >= 60 && iTerm < 72)
      {
        return 80;
      }
      else if (iTerm >= 72)
      {
        return 85;
      }
			return 0;
    }

    // <summary>
    // QC NetFile Data Source.
    // </summary>
    public static QCNetfileDS DS
    {
      get
      {
        // The dataset is built once and kept in the static field ER, so later reads return that
        // same instance without reading the resource again.
        if (ER != null)
        {
          return ER;
        }
        
        ER = new QCNetfileDS();
        ER.RemotingFormat = SerializationFormat.Binary;

        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bin;
        bin = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        
        Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
        // The resource name is the assembly name followed by ".Resources.RP_QC.data". Its stream
        // is deserialized with BinaryFormatter into a DataSet, which is then merged into ER.
        System.IO.Stream strm = asm.GetManifestResourceStream((TaxFormProcessor.assemblyName + ".Resources.RP_QC.data"));
        
        // Merge the resource dataset with this dataset object
        ER.Merge(((System.Data.DataSet)(bin.Deserialize(strm))));
        
        return ER;
      }
    }

    /// <summary>
    /// Every read of this property advances the stored "QCREPNO" counter and writes it back, so
    /// each access uses up one report number.
    /// </summary>
    public string Next_QC_ISA
    {
      get
      {
        int num;
        string tempPropVal;
        num = 1;
        // A missing or empty value starts the counter at 1. A numeric value is incremented, so
        // "41" gives 42.
        tempPropVal = ApplicationStorage.GetProperty("QCREPNO");
        if ((!string.IsNullOrEmpty(tempPropVal)))
        {
          if ((int.TryParse(tempPropVal, out num)))
          {
            num = (num + 1);
          }
          else
          {
            System.Random randnum;
            randnum = new Random();
            // If the stored text cannot be parsed, a random value from 1 to 9998 replaces it.
            // Random.Next excludes its upper bound.
            num = (randnum.Next(1,9999));
          }
        }
        string tempStr;
        tempStr = Convert.ToString(num);
        ApplicationStorage.SetProperty("QCREPNO", tempStr);
        // Format Report No.
        string next_QC_ISA_T_temp;
        next_QC_ISA_T_temp = FixStrSize(tempStr, 9, '0');
        // Application Computer ID prefix... 
        next_QC_ISA_T_temp = (this.ComputerId + next_QC_ISA_T_temp.Substring(2));
        return next_QC_ISA_T_temp;
      }
    }

    public string ComputerId
    {
      get
      {
      	string txn;
        txn = ApplicationStorage.GetProperty("ZENLEREX_COMPUTERID");
      	string tempConstVal;
        // A stored id is used only if it is exactly two characters long and parses to a number
        // from 10 to 99. Otherwise the result is "09". For example, "42" is kept, while "05" and
        // "ab" both give "09".
        if ((txn != null && txn.Length == 2))
        {
          tempConstVal = txn;
        }
        else
        {
          tempConstVal = "09";
        }
        string tId;
        tId = tempConstVal;
        int tidValue;
        tidValue = 0;
        // NetFile Running ID must have greater than 09....
        if ((int.TryParse(tId, out tidValue) && tidValue > 9 && tidValue < 100))
        {
          return tId;
        }
        return "09";
      }
    }
    
    // <summary>
    // The DCN Number
    // </summary>
    public int DCN_Number
    {
    	get
    	{
        string myPropVal;
        myPropVal = ApplicationStorage.GetProperty("QC_DCN_NO");
        // First time?
        int ret;
        // On first use the number is 111111 plus ComputerId followed by "00", read as an integer.
        // ComputerId "42" gives 111111 + 4200 = 115311, which is stored and returned.
        if (myPropVal == null || myPropVal.Equals(string.Empty))
        {
          ret = 111111;
          int n1;
          n1=0;
          if (int.TryParse(ComputerId + "00", out n1))
            ret=ret + n1;
          ApplicationStorage.SetProperty("QC_DCN_NO", Convert.ToString(ret));
          return ret;
        }
        else
        {
          // A value stored with the ComputerId and "00" prefix is read back as its last six
          // digits, and a plain stored number is returned as it is.
          int n2;
          if (myPropVal.Length > 8)
            myPropVal = myPropVal.Substring(myPropVal.Length - 6);
          if (int.TryParse(myPropVal, out n2))
          {
            return n2;
          }
          else
          {
            // This fallback produces a random number offset by ComputerId followed by "00". It is
            // returned without being stored, so a later read repeats the fallback with a new
            // value.
            Random rnn;
            rnn=new Random();
            n2 = rnn.Next(111111, 999999);
            int n3;
            n3=0;
            if (int.TryParse(ComputerId + "00", out n3))
              n2=n2+n3;
            else 
              n2=n2+11000000;
            return n2;
          }
        }
    	}
    	set
    	{
        string myPropVal;
        myPropVal = Convert.ToString(value);
        // The value is first brought to eight characters by keeping the last eight or left-padding
        // with zeros. Its first two characters are then replaced by ComputerId and "00". For
        // example, 123 with ComputerId "42" becomes "00000123" and is stored as "4200000123",
        // which the getter reads back as 123.
        if (myPropVal.Length > 8)
        {
          myPropVal = myPropVal.Substring(myPropVal.Length - 8);
        }
        else if (myPropVal.Length < 8)
        {
          myPropVal = myPropVal.PadLeft(8, '0');
        }
        myPropVal = ComputerId + "00" + myPropVal.Substring(2);
        ApplicationStorage.SetProperty("QC_DCN_NO", Convert.ToString(myPropVal));
    	}
    }
    
    // <summary>
    // Process for the NetFile Only Lines 
    // </summary>
    public void ProcessForNetfile()
    {
      // Line437_1 is set only when Line437 holds text. It gets the prefix "06" added to the front,
      // so "1234" becomes "061234".
      if (!YP.IsLine437Null())
      {
        if (YP.Line437 != null && YP.Line437.Length > 0)
        {
          YP.Line437_1 = "06" + YP.Line437;
        }
      }
    }

    public override void GenQCNetFile(string fileName, NetfileProgress progress, bool forPrint)
    {
      try
      {
        // Notifications stay off while the netfile-only lines are filled and the file is written.
        // The finally block runs post-processing and turns notifications back on even when writing
        // throws.
        engMgr.DisableNotification = true;
        this.ProcessNetfileOnlyLines();
        // ProcessForNetfile must run before WriteTP1DNetfile so that Line437_1 is set when the
        // file is written.
        this.ProcessForNetfile();
        WriteTP1DNetfile(fileName, progress, forPrint);
      }
      finally
      {
        this.PostProcessNetfile();
        engMgr.DisableNotification = false;
      }
    }
    
    // <summary>
    // To find out the name of the child depending on the specified full name.
    // </summary>
    private void FindChildNameFromFullName(string fullName,ref string firstName, ref string lastName)
    {
      // Both outputs stay empty unless a dependant matches. Dependants missing a first or last
      // name are skipped.
      firstName = string.Empty;
      lastName = string.Empty;
      // We get the ff. from the fullname:
      // Last name is the formatted fullname: "lname, fname" 
      foreach (DataRow myRow in engMgr.DataCache.Dependant.Rows)
      {
      	TaxDataRep.DependantRow myChild = (TaxDataRep.DependantRow)myRow;
      	if (myRow == null || myChild.IslnameNull() || myChild.IsfnameNull())
      		continue;
      	// Matching is an exact comparison against "lname, fname" with comma and space. The first
      	// matching dependant wins.
      	if( fullName.Equals(myChild.lname + ", " + myChild.fname))
      	{
      		firstName = myChild.fname;
      		lastName = myChild.lname;
      		break;
      	}
      }
    }
    
    // <summary>
    // Map the Quebec Provincial Code based on the Status...
    // </summary>
    private string MapQCProvisonalCode(string status)
    {
      if (status != null)
      {
        Dictionary<string, int> myDict;
        // The status table is built once into the static field PN. Keys use the default
        // case-sensitive string comparison.
        if ( QuebecTaxProcessor.PN == null)
        {
	      myDict = new Dictionary<string, int>(31);
	      myDict.Add("S", 0);
	      myDict.Add("Quest", 0);
	      myDict.Add("Se", 0);
	      myDict.Add("Qu", 0);
	      myDict.Add("Wid", 0);
	      myDict.Add("Wd", 0);
	      myDict.Add("Div", 0);
	      myDict.Add("Dd", 0);
	      myDict.Add("TP1030WhyStatusMarried", 1);
	      myDict.Add("TP1030WhyCommonLaw", 1);
	      myDict.Add("cblf", 1);
	      myDict.Add("acbc", 1);
	      myDict.Add("TP1030WhyMarried", 1);
	      myDict.Add("tpm", 1);
	      myDict.Add("TP1030WhyStatusCommonLaw", 1);
	      myDict.Add("cbln", 1);
	      myDict.Add("gendSingleParent", 2);
	      myDict.Add("gpucu", 2);
	      myDict.Add("gendSingleParentAmount", 2);
	      myDict.Add("gpucm", 2);
	      myDict.Add("gendSpouseSingleParent", 3);
	      myDict.Add("gpcoupleu", 3);
	      myDict.Add("gendSpouseSingleParentAmount", 3);
	      myDict.Add("gpcoupleom", 3);
	      myDict.Add("gdmlf", 4);
	      myDict.Add("gdm", 4);
	      myDict.Add("gendMarried", 5);
	      myDict.Add("gpm", 5);
	      myDict.Add("gendCommonLaw", 5);
	      myDict.Add("gpcl", 5);
	      myDict.Add("gpclu", 6);
	        QuebecTaxProcessor.PN = myDict;
        }
        int provinceCode;
        // Each status key maps to a group, and the switch turns the group into a code. Groups 0 to
        // 4 give "1" to "5", group 5 gives "8", and group 6 gives "13", so "gpm" yields "8". A
        // null status or a status not in the table returns an empty string.
        if (QuebecTaxProcessor.PN.TryGetValue(status,out provinceCode))
        {
          switch ((provinceCode))
          {
            case 0:
              return "1";
            case 1:
              return "2";
            case 2:
              return "3";
            case 3:
              return "4";
            case 4:
              return "5";
            case 5:
              return "8";
            case 6:
              return "13";
          }
        }
      }
      return string.Empty;
    }
    
  }
}
