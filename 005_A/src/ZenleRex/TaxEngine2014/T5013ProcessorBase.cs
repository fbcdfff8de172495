/*
 * Validates T5013 partnership rows for electronic filing and writes each row's selected financial
 * data as netfile text records, CRA XML objects or a fixed-width barcode string. It also rolls
 * T5013 amounts into the user's income lines. GetSFDType classifies a row as rental (1), business
 * (2), professional (3), fishing (4) or farming (5) from its income lines, and the netfile, XML
 * and barcode paths all use that code to choose which amounts and layout to emit. ProcessT5013
 * totals all rows, stores each changed total in userIncome and calls the matching Set*Fields
 * method, which recombines T5013 totals with other forms' values. The rental setter can reprocess
 * T776 processors for CCA, guarded by a static flag so a nested call returns early.
 */
namespace ZenleRex.TaxEngine2014
{
  using ZenleRex.TaxEngine2014.CRAXML;
  using System;
  using System.Collections.Specialized;
  using System.Data;
  using System.IO;

  /// <summary>
  /// Derived processors inherit the row checks and output builders; all row access goes by position
  /// in the T5013 table captured in the constructor.
  /// </summary>
  public abstract class T5013ProcessorBase : TaxFormProcessor
  {
    /// <summary>
    /// Holds a reference to the cache's T5013 table rather than a copy, so rows added to the cache
    /// later are seen here too.
    /// </summary>
    private TaxDataRep.T5013DataTable myProcessTable;
    /// <summary>
    /// Static, so every instance shares one flag: SetT1RentalFields returns at once while it is
    /// set, and the finally block resets it even when reprocessing throws.
    /// </summary>
    private static bool ReprocessMode = false;


    public T5013ProcessorBase(TaxEngineManager currentEngineMgr)
      : base(currentEngineMgr)
    {
      myProcessTable = this.engMgr.DataCache.T5013;
    }

    /// <summary>
    /// Returns true when any of the nine income lines (rental 26/23, business 35/37/39, farming
    /// 20/41, fishing 21/43) is non-null and nonzero; an index past the last row returns false
    /// instead of throwing. NetfileErrors uses this to skip rows with no selected financial data.
    /// </summary>
    protected override bool T5013HasSFDRecords(int rowIdx)
    {
      if (myProcessTable.Rows.Count <= rowIdx)
      {
        return false;
      }

      TaxDataRep.T5013Row row = myProcessTable.Rows[rowIdx] as TaxDataRep.T5013Row;

      //Rental
      if (!row.IsNull("Line26"))
      {
        if (Nzero(row.Line26))
        {
          return true;
        }
      }

      if (!row.IsNull("Line23"))
      {
        if (Nzero(row.Line23))
        {
          return true;
        }
      }

      //Business
      if (!row.IsNull("Line35"))
      {
        if (Nzero(row.Line35))
        {
          return true;
        }
      }

      if (!row.IsNull("Line37"))
      {
        if (Nzero(row.Line37))
        {
          return true;
        }
      }

      if (!row.IsNull("Line39"))
      {
        if (Nzero(row.Line39))
        {
          return true;
        }
      }


      //Farming
      if (!row.IsNull("Line20"))
      {
        if (Nzero(row.Line20))
        {
          return true;
        }
      }

      if (!row.IsNull("Line41"))
      {
        if (Nzero(row.Line41))
        {
          return true;
        }
      }

      //Fishing
      if (!row.IsNull("Line21"))
      {
        if (Nzero(row.Line21))
        {
          return true;
        }
      }

      if (!row.IsNull("Line43"))
      {
        if (Nzero(row.Line43))
        {
          return true;
        }
      }

      return false;
    }

    protected override StringCollection NetfileErrors
    {
      get
      {
        // Adds T5013 checks to the base error list, one pass per row that has SFD data; messages
        // carry a 1-based header, e.g. "T5013 3 " for the row at index 2.
        StringCollection errCol = base.NetfileErrors;
        //check calculated fields
        for (int rowIdx = 0; rowIdx < myProcessTable.Rows.Count; rowIdx++)
        {
          //ignore partially empty forms
          if (false == T5013HasSFDRecords(rowIdx))
            continue;
          TaxDataRep.T5013Row row = myProcessTable.Rows[rowIdx] as TaxDataRep.T5013Row;

          string header = "T5013 " + (rowIdx + 1).ToString() + " ";

          // Null start and end dates are passed as empty strings, so FiscalDateCheck never
          // receives null, together with the final-year box Line63575.
          FiscalDateCheck(errCol, //line 1 start 
            row.IsLine1_sNull() ? string.Empty : row.Line1_s, //line 1 end
            row.IsLine1_eNull() ? string.Empty : row.Line1_e,
            IsChecked(row, "Line63575"), header);


          // The type code picks the NAICS message below and, when it is 1, exempts the row from
          // the business name check.
          byte code1 = GetSFDType(row);

          //check NAICS code
          if (GetString(row, "Line63564").Length == 0 || //NAICS code can't be empty
            ((false == NaicsCodeBelongsTo(code1, row.Naics))))
          {

            // Reached when the NAICS box Line63564 is empty or row.Naics fails NaicsCodeBelongsTo
            // for the type. Rental adds its own message without the row header; fishing, farming
            // and business/professional add NAICS_Not_Valid with a form reference chosen by
            // language; type 0 sets no bizType, so no error is added.
            string bizType = string.Empty;
            switch (code1)
            {
              case 1: //comprehend as Rental
                errCol.Add(TaxEngineNLS.ErrorMessage(MSGID.RENTAL_NAICS));
                break;
              case 4: //comprehend as Fishing
                bizType = TaxEngineNLS.IsFrensh ? "T5013-Q:14.2" : "T5013-K:14.2";
                break;
              case 5: //comprehend as Farming
                bizType = TaxEngineNLS.IsFrensh ? "T5013-Q:15.8" : "T5013-K:15.8";
                break;
              case 2:
              case 3:
                bizType = TaxEngineNLS.IsFrensh ? "T5013-Q:16.9" : "T5013-K:16.9";
                break;
            } //case

            if (bizType.Length > 0)
            {
              errCol.Add(TaxEngineNLS.ErrorMessage2(MSGID.NAICS_Not_Valid, header, bizType));
            }
          } //if empty 

          // check either partnership or TSID has value
          if (row.IsLine2Null() || (row.Line2.Length != 9))
          {
            // The error is raised only when neither identifier is usable: Line2 must have 9
            // characters or Line3 must have 8. A null Line2 with an 8-character Line3 passes this
            // presence test; format is checked separately below.
            if (row.IsLine3Null() || (row.Line3.Length != 8))
            {
              errCol.Add(TaxEngineNLS.ErrorMessage1(MSGID.T5013_PARTNER_ID_TSID, header));
            }
          }

          //check format 
          if (false == row.IsLine2Null())
          { //length check
            if (row.Line2.Length != 0)
            {
              int temp;
              // A non-empty Line2 fails when it is not 9 characters, or when ValidPartNumber
              // rejects it and it also does not parse as an int, so an all-digit "123456789"
              // passes through the int.TryParse fallback.
              if ((row.Line2.Length != 9) || ((!ValidPartNumber(row.Line2)) && (!int.TryParse(row.Line2, out temp))))
              {
                errCol.Add(TaxEngineNLS.ErrorMessage1(MSGID.PartNumberError, header));
              }
            }
          }

          if (false == row.IsLine3Null())
          { //length check
            if (row.Line3.Length != 0)
            {
              // Line3 has no numeric fallback: a non-empty value must have 8 characters and pass
              // ValidPartNumber.
              if (row.Line3.Length != 8 || !ValidPartNumber(row.Line3))
              {
                errCol.Add(TaxEngineNLS.ErrorMessage1(MSGID.TaxShelterNumberError, header));
              }
            }
          }

          // check business name
          if (code1 != 1) //not rental
          {
            // A name that is only whitespace counts as missing after Trim.
            if ((row.IsNameNull()) || (row.Name.Trim().Length == 0))
            {
              errCol.Add(TaxEngineNLS.ErrorMessage1(MSGID.SFDBusinessNameMissing, header));
            }
          }
        }
        return errCol;
      }
    }

    private byte GetSFDType(TaxDataRep.T5013Row row)
    {
      byte result = 0; //unknown
      double temp = 0.00;

      //rental
      if (false == row.IsNull("Line26"))
      {
        temp += row.Line26;
      }
      if (false == row.IsNull("Line23"))
      {
        temp += row.Line23;
      }

      if (Nzero(temp))
      {
        if (result == 0)
        {
          result = 1;
        }

      }

      //business
      if (false == row.IsNull("Line35"))
      {
        temp += row.Line35;
      }

      if (Nzero(temp))
      {
        if (result == 0)
        {
          result = 2; //business
        }
      }

      if (false == row.IsNull("Line37"))
      {
        temp += row.Line37;
      }

      if (Nzero(temp))
      {
        if (result == 0)
        {
          result = 3; //professional class
        }
      }

      if (false == row.IsNull("Line39"))
      {
        temp += row.Line39;
      }

      if (Nzero(temp))
      {
        if (result == 0)
        {
          result = 2; //business
        }
      }

      //farming
      if (false == row.IsNull("Line20"))
      {
        temp += row.Line20;
      }

      if (false == row.IsNull("Line41"))
      {
        temp += row.Line41;
      }

      if (Nzero(temp))
      {
        if (result == 0)
        {
          result = 5; // farming
        }
      }

      // fishing

      if (false == row.IsNull("Line21"))
      {
        temp += row.Line21;
      }

      if (false == row.IsNull("Line43"))
      {
        temp += row.Line43;
      }

      if (Nzero(temp))
      {
        if (result == 0)
        {
          result = 4; //fishing
        }
      }

      return result;
    }

    /// <summary>
    /// Rental (1) requires a code starting with "531" that is also in the lookup table; codes 2 to
    /// 5 accept any code in the table, since the three Valid*Code helpers all run the same
    /// BUSINESS_ALL lookup. Any other type, including 0, returns true.
    /// </summary>
    private bool NaicsCodeBelongsTo(byte typeCode, string codeString)
    {
      switch (typeCode)
      {
        case 1:
          return ((codeString.StartsWith("531")) && (ValidBusProfCode(codeString)));
        case 2:
        case 3:
        case 4:
        case 5:
          if (ValidBusProfCode(codeString)) { return true; }
          if (ValidFishingCode(codeString)) { return true; }
          if (ValidFarmingCode(codeString)) { return true; }
          else return false;
      } //switch
      return true;
    }

    protected bool ValidCodeAll(string codeStr)
    {

      // Linear scan of the BUSINESS_ALL table; object.Equals on the cell gives an exact,
      // case-sensitive match only when the cell holds a string.
      DataTable codes = GetNAICStable("BUSINESS_ALL");
      foreach (DataRow row in codes.Rows)
      {
        if (row["NAICS_CODE"].Equals(codeStr))
          return true;
      }
      return false;
    }

    /// <summary>
    /// Farming, business/professional and fishing checks all resolve to the same ValidCodeAll
    /// lookup.
    /// </summary>
    protected bool ValidFarmingCode(string codeStr)
    {
      return ValidCodeAll(codeStr);
    }

    protected bool ValidBusProfCode(string codeStr)
    {
      return ValidCodeAll(codeStr);
    }

    protected bool ValidFishingCode(string codeStr)
    {
      return ValidCodeAll(codeStr);
    }

    /// <summary>
    /// Writes one SFD record as lines ending in char 13 only, with no line feed, and returns
    /// segCount increased by one per line written so the caller can keep a running count across
    /// records. The F, 0, P, Q1, 7 and 8 lines are written only when their data qualifies, so one
    /// record adds between 10 and 16 lines.
    /// </summary>
    private int GenerateNetfileT5013SFD(TaxDataRep.T5013Row row,
      StreamWriter outStream, int segCount, int nextSFDId)
    {
      char nl = Convert.ToChar(13);
      string write_Str;
      double buff = 0.00;
      int SFDType = GetSFDType(row);


      // buff becomes the type's whole-return amount; only the rental case checks for nulls. Type 0
      // matches no case, leaves buff at 0 and later writes NO on the G line.
      switch (SFDType)
      {

        case 1: //rental
          buff += row.IsNull("Line26") ? 0 : row.Line26;
          buff += row.IsNull("Line23") ? 0 : row.Line23;
          break;
        case 2:
          buff += row.Line35;  //business
          buff += row.Line39;
          break;
        case 3: //professional class 
          buff += row.Line37;
          break;
        case 4: //fishing
          buff += row.Line21;
          buff += row.Line43;
          break;
        case 5: //farming
          buff += row.Line20;
          buff += row.Line41;
          break;
      }

      string recId = Convert.ToString(nextSFDId);
      // The header carries the caller's nextSFDId, e.g. "#SFD3" for id 3.
      outStream.Write("#SFD" + recId + nl); segCount++;

      outStream.Write(NetFileNL + nl); segCount++;

      // The business number is written when it has 1 to 15 characters; longer values are left out,
      // not truncated.
      if ((false == row.IsBNumbNull()) && (row.BNumb.Length != 0) && (row.BNumb.Length <= 15))
      {
        outStream.Write("F" + row.BNumb + nl); segCount++;
      }

      // The J line is written on every record with row.Naics.
      outStream.Write("J" + row.Naics + nl); segCount++;

      if ((false == row.IsLine2Null()) && (row.Line2.Length == 9))
      {
        outStream.Write("0" + row.Line2 + nl); segCount++;
      }

      if ((false == row.IsLine3Null()) && (row.Line3.Length == 8))
      {
        outStream.Write("P" + row.Line3 + nl); segCount++;
      }

      outStream.Write("W" + row.Line1_s + nl); segCount++;
      outStream.Write("Y" + row.Line1_e + nl); segCount++;

      if (row.IsNameNull() || (row.Name.Length == 0))
      {
        write_Str = NA;
      }
      else
      {
        write_Str = row.Name;
      }
      outStream.Write("A" + write_Str + nl); segCount++;


      // Q1 is YES when box Line63590 is checked, otherwise NO, and is written only for fishing and
      // farming.
      if (SFDType == 4 || SFDType == 5) // Fishing or farming
      {
        write_Str = NO;
        if (IsChecked(row, "Line63590"))
          write_Str = YES;
        outStream.Write("Q1" + write_Str + nl); segCount++;
      }

      // The N line carries the type code, so a type 0 row writes "N0".
      outStream.Write("N" + Convert.ToString(SFDType) + nl); segCount++;
      if (IsChecked(row, "Line63575"))
      {
        outStream.Write("7" + nl); segCount++;
      }

      if ((false == row.IsLine10Null()) && Nzero(row.Line10))
      {
        // Ownership becomes hundredths padded to four digits: 50.5 gives "5050" and 5 gives 500,
        // then "0500". The int cast truncates, so 33.333 gives "3333", and 100 gives 10000, five
        // digits, which the length test keeps off the record.
        int temp = (int)(row.Line10 * 100);  //beside the total, these all integers
        string outStr = Convert.ToString(temp);
        while (outStr.Length < 4)
          outStr = "0" + outStr;

        if (outStr.Length == 4)
        { //must be
          outStream.Write("8" + outStr + nl); segCount++;
        }
      }
      outStream.Write(NetFileNL + nl); segCount++;
      if (Nzero(buff))
      {
        // Rounded to cents, then truncated by the int cast: 1234.567 gives 1234.57, then "1234";
        // -12.7 gives "-12" because the cast truncates toward zero.
        buff = Math.Round(buff, 2);
        write_Str = Convert.ToString((int)buff);
      }
      else
      {
        write_Str = NO;
      }
      outStream.Write("G" + write_Str + nl); segCount++;

      // The NO default remains only for type 0; each typed case below replaces it with the
      // quantity from the summary lines, with Line162 plus Line166 for business.
      write_Str = NO;

      switch (SFDType)
      {
        case 1: //rental
          buff = Math.Round(row.Line34, 2);
          write_Str = Convert.ToString((int)buff);
          break;
        case 2: //business  
          buff = Math.Round(row.Line162, 2);
          buff += Math.Round(row.Line166, 2);
          write_Str = Convert.ToString((int)buff);
          break;
        case 3: //professional class 
          buff = Math.Round(row.Line164, 2);
          write_Str = Convert.ToString((int)buff);
          break;
        case 4: //fishing
          buff = Math.Round(row.Line170, 2);
          write_Str = Convert.ToString((int)buff);
          break;
        case 5: //farming
          buff = Math.Round(row.Line168, 2);
          write_Str = Convert.ToString((int)buff);
          break;
      } //switch

      // Farming uses the 0X prefix; every other type, including 0, uses 0J.
      if (SFDType == 5) //Farming
      {
        outStream.Write("0X" + write_Str + nl); segCount++;
      }
      else
      {
        outStream.Write("0J" + write_Str + nl); segCount++;
      }

      return segCount;
    } //GenerateNetfileT5013SFD


    protected override int GenerateT5013NetfileSFD(int id, StreamWriter outStream,
      int segCount, int nextSFDId)
    {
      // The row is found by position, so an id past the last row throws from the row indexer
      // instead of returning a count.
      TaxDataRep.T5013Row row = myProcessTable.Rows[id] as TaxDataRep.T5013Row;
      return GenerateNetfileT5013SFD(row, outStream, segCount, nextSFDId);
    }

    //=============================================================
    // T5013 - E-filing
    // XML format generation
    //=============================================================

    protected override void GenerateXMLT5013NetfileSFD(CRAXML.SelectedFinancialDataType selectedFinancialData, int id)
    {
      // Fills the caller's SelectedFinancialData choice: Item gets the type-specific object and
      // ItemElementName names which choice it is, so the two are set together. The whole-return
      // amount is summed as in the netfile path, and type 0 matches no case and leaves both
      // untouched.
      TaxDataRep.T5013Row row = myProcessTable.Rows[id] as TaxDataRep.T5013Row;

      // Add a return line in order to support multi SFD
      double entireReturnLineAmnt = 0;

      int SFDType = GetSFDType(row);
      switch (SFDType)
      {
        case 1: //rental
          entireReturnLineAmnt += row.IsNull("Line26") ? 0 : row.Line26;
          entireReturnLineAmnt += row.IsNull("Line23") ? 0 : row.Line23;
          selectedFinancialData.Item = XmlRental(row, entireReturnLineAmnt);

          selectedFinancialData.ItemElementName = ItemChoiceType.RealEstateRentalData;
          break;
        case 2:
          entireReturnLineAmnt += row.Line35;    //business
          entireReturnLineAmnt += row.Line39;
          selectedFinancialData.Item = XmlBusiness(row, entireReturnLineAmnt);

          selectedFinancialData.ItemElementName = ItemChoiceType.BusinessActivityData;
          break;
        case 3: //professional class 
          entireReturnLineAmnt += row.Line37;
          selectedFinancialData.Item = XmlProfession(row, entireReturnLineAmnt);

          selectedFinancialData.ItemElementName = ItemChoiceType.ProfessionalActivityData;
          break;
        case 4: //fishing
          entireReturnLineAmnt += row.Line21;
          entireReturnLineAmnt += row.Line43;
          selectedFinancialData.Item = XmlFishing(row, entireReturnLineAmnt);

          selectedFinancialData.ItemElementName = ItemChoiceType.FishingActivityData;
          break;
        case 5: //farming
          entireReturnLineAmnt += row.Line20;
          entireReturnLineAmnt += row.Line41;
          selectedFinancialData.Item = XmlFarming(row, entireReturnLineAmnt);

          selectedFinancialData.ItemElementName = ItemChoiceType.FarmingActivityData;
          break;
      } //switch   
    }

    private RealEstateRentalDataType XmlRental(TaxDataRep.T5013Row row, double setReturnLineAmnt)
    {
      // The business number is copied only at exactly 15 characters, stricter than the 1-to-15
      // rule of the other builders, and rental sets no business name.
      RealEstateRentalDataType result = new RealEstateRentalDataType();

      if (false == row.IsBNumbNull())
      {
        if (row.BNumb.Length == 15)
        {
          result.BusinessNumber = row.BNumb;
        }
      }
      result.NAICSCode = row.Naics;

      if (false == row.IsLine2Null())
      {
        if (row.Line2.Length == 9)
        {
          result.PartnershipNumber = row.Line2;
        }
      }

      result.FiscalPeriodStartDate = ToXmlDate(row.Line1_s);
      result.FiscalPeriodEndDate = ToXmlDate(row.Line1_e);

      // Final Return Indicator
      if (IsChecked(row, "Line63575"))
      {
        // Each optional value is paired with its *Specified flag; while the flag is false the XML
        // serializer leaves that element out.
        result.FinalBusinessYearIndicator = FinalBusinessYearIndicator.Item1;
        result.FinalBusinessYearIndicatorSpecified = true;
      }

      // Business Ownership Percent
      if (Nzero(row.Line10))
      {
        // Same four-digit hundredths encoding as the "8" netfile record; a value of 100 yields
        // five digits and leaves BusinessOwnershipPercentSpecified false.
        int temp = (int)(row.Line10 * 100);
        string outStr = Convert.ToString(temp);
        while (outStr.Length < 4)
          outStr = "0" + outStr;

        if (outStr.Length == 4)
        {
          result.BusinessOwnershipPercent = outStr;
          result.BusinessOwnershipPercentSpecified = true;
        }
      }

      // Index 0 holds the whole-return amount under "9699" and index 1 the type's quantity line;
      // both fall back to 1 when their amount is zero, so neither is written as 0.
      result.ReturnLine = new GenericReturnLineType[2];
      result.ReturnLine[0] = RTLine("9699", Nzero(setReturnLineAmnt) ? setReturnLineAmnt : 1);

      double rentalUnits = 1;
      if (false == row.IsNull("Line34"))
      {
        if (Nzero(row.Line34))
        { //may be negative
          // A negative Line34 is kept as it is; only null or zero falls back to 1.
          rentalUnits = row.Line34;
        }
      }
      result.ReturnLine[1] = RTLine("9143", rentalUnits);

      return result;
    } //XmlRental

    private BusinessActivityDataType XmlBusiness(TaxDataRep.T5013Row row, double setReturnLineAmnt)
    {
      // Builds the business choice. A null or empty name leaves BusinessName null rather than
      // sending NA; other names pass through MakeValidName and are cut to 30 characters.
      BusinessActivityDataType result = new BusinessActivityDataType();

      if (false == row.IsBNumbNull())
      {
        if ((row.BNumb.Length != 0) && (row.BNumb.Length <= 15))
        {
          result.BusinessNumber = row.BNumb;
        }
      }
      result.NAICSCode = row.Naics;

      if (false == row.IsLine2Null())
      {
        if (row.Line2.Length == 9)
        {
          result.PartnershipNumber = row.Line2;
        }
      }

      if (false == row.IsLine3Null())
      {
        if (row.Line3.Length == 8)
        {
          result.TaxShelterNumber = row.Line3;
        }
      }

      result.FiscalPeriodStartDate = ToXmlDate(row.Line1_s);
      result.FiscalPeriodEndDate = ToXmlDate(row.Line1_e);

      string outStr = NA;
      if (false == row.IsNameNull())
      {
        if (row.Name.Length != 0)
        {
          outStr = MakeValidName(row.Name);
          if (outStr.Length > 30)
            outStr = outStr.Substring(0, 30);

          result.BusinessName = new BusinessName();
          result.BusinessName.Value = outStr;
        }
      }

      // Final Return Indicator
      if (IsChecked(row, "Line63575"))
      {
        result.FinalBusinessYearIndicator = FinalBusinessYearIndicator.Item1;
        result.FinalBusinessYearIndicatorSpecified = true;
      }

      //Business Ownership Percent
      if (Nzero(row.Line10))
      {
        int temp = (int)(row.Line10 * 100);  //beside the total, these all integers
        outStr = Convert.ToString(temp);
        while (outStr.Length < 4)
          outStr = "0" + outStr;

        if (outStr.Length == 4)
        { //must be
          result.BusinessOwnershipPercent = outStr;
          result.BusinessOwnershipPercentSpecified = true;
        }
      }

      //Return Line
      double buff = 1;
      // The second return line is Line162 plus Line166 when both are nonzero, otherwise whichever
      // one is nonzero, otherwise 1. Example: Line162=300 and Line166=-50 give 250; Line162=0 and
      // Line166=80 give 80.
      if (false == row.IsNull("Line162"))
      {
        if (Nzero(row.Line162))
        {
          buff = row.Line162;
        }
      }

      if (false == row.IsNull("Line166"))
      {
        if (Nzero(row.Line166))
        {//may be negative
          buff = ((false == row.IsNull("Line162")) && Nzero(row.Line162)) ? row.Line162 + row.Line166 : row.Line166;
        }
      }

      result.ReturnLine = new GenericReturnLineType[2];
      result.ReturnLine[0] = RTLine("9699", Nzero(setReturnLineAmnt) ? setReturnLineAmnt : 1);
      result.ReturnLine[1] = RTLine("9143", buff);

      return result;
    } //XmlBusiness

    private ProfessionalActivityDataType XmlProfession(TaxDataRep.T5013Row row, double setReturnLineAmnt)
    {
      // Same layout as the business builder, but the second return line is Line164 alone,
      // defaulting to 1 when null or zero.
      ProfessionalActivityDataType result = new ProfessionalActivityDataType();

      if (false == row.IsBNumbNull())
      {
        if ((row.BNumb.Length != 0) && (row.BNumb.Length <= 15))
        {
          result.BusinessNumber = row.BNumb;
        }
      }

      result.NAICSCode = row.Naics;
      if (false == row.IsLine2Null())
      {
        if (row.Line2.Length == 9)
        {
          result.PartnershipNumber = row.Line2;
        }
      }

      if (false == row.IsLine3Null())
      {
        if (row.Line3.Length == 8)
        {
          result.TaxShelterNumber = row.Line3;
        }
      }

      result.FiscalPeriodStartDate = ToXmlDate(row.Line1_s);
      result.FiscalPeriodEndDate = ToXmlDate(row.Line1_e);

      string outStr = NA;
      if ((false == row.IsNameNull()) && (row.Name.Length != 0))
      {
        outStr = MakeValidName(row.Name);
        if (outStr.Length > 30)
          outStr = outStr.Substring(0, 30);

        result.BusinessName = new BusinessName();
        result.BusinessName.Value = outStr;
      }

      // Final Return Indicator
      if (IsChecked(row, "Line63575"))
      {
        result.FinalBusinessYearIndicator = FinalBusinessYearIndicator.Item1;
        result.FinalBusinessYearIndicatorSpecified = true;
      }

      //Business Ownership Percent
      if (Nzero(row.Line10))
      {
        int temp = (int)(row.Line10 * 100);  //beside the total, these all integers
        outStr = Convert.ToString(temp);
        while (outStr.Length < 4)
          outStr = "0" + outStr;

        if (outStr.Length == 4)
        { //must be
          result.BusinessOwnershipPercent = outStr;
          result.BusinessOwnershipPercentSpecified = true;
        }
      }

      double buff = 1;
      if (false == row.IsNull("Line164"))
      {
        if (Nzero(row.Line164))
        {
          buff = row.Line164;
        }
      }

      result.ReturnLine = new GenericReturnLineType[2];
      result.ReturnLine[0] = RTLine("9699", Nzero(setReturnLineAmnt) ? setReturnLineAmnt : 1);
      result.ReturnLine[1] = RTLine("9143", buff);

      return result;
    } //XmlProfession

    private FishingActivityDataType XmlFishing(TaxDataRep.T5013Row row, double setReturnLineAmnt)
    {
      // The row's name goes to BoatName after the same cleaning and 30-character cut; the second
      // return line is Line170, or 1 when null or zero.
      FishingActivityDataType result = new FishingActivityDataType();

      if (false == row.IsBNumbNull())
      {
        if ((row.BNumb.Length != 0) && (row.BNumb.Length <= 15))
        {
          result.BusinessNumber = row.BNumb;
        }
      }

      result.NAICSCode = row.Naics;
      if (false == row.IsLine2Null())
      {
        if (row.Line2.Length == 9)
        {
          result.PartnershipNumber = row.Line2;
        }
      }

      if (false == row.IsLine3Null())
      {
        if (row.Line3.Length == 8)
        {
          result.TaxShelterNumber = row.Line3;
        }
      }

      result.FiscalPeriodStartDate = ToXmlDate(row.Line1_s);
      result.FiscalPeriodEndDate = ToXmlDate(row.Line1_e);

      string outStr = NA;
      if (false == row.IsNameNull())
      {
        if (row.Name.Length != 0)
        {
          outStr = MakeValidName(row.Name);
          if (outStr.Length > 30)
            outStr = outStr.Substring(0, 30);
          result.BoatName = new BoatName();
          result.BoatName.Value = outStr;
        }
      }

      // Final Return Indicator
      if (IsChecked(row, "Line63575"))
      {
        result.FinalBusinessYearIndicator = FinalBusinessYearIndicator.Item1;
        result.FinalBusinessYearIndicatorSpecified = true;
      }

      //Business Ownership Percent
      if (Nzero(row.Line10))
      {
        int temp = (int)(row.Line10 * 100);  //beside the total, these all integers
        outStr = Convert.ToString(temp);
        while (outStr.Length < 4)
          outStr = "0" + outStr;

        if (outStr.Length == 4)
        { //must be
          result.BusinessOwnershipPercent = outStr;
          result.BusinessOwnershipPercentSpecified = true;
        }
      }


      double buff = 1;
      if (false == row.IsNull("Line170"))
      {
        if (Nzero(row.Line170))
        {
          buff = row.Line170;
        }
      }
      result.ReturnLine = new GenericReturnLineType[2];
      result.ReturnLine[0] = RTLine("9699", Nzero(setReturnLineAmnt) ? setReturnLineAmnt : 1);
      result.ReturnLine[1] = RTLine("9143", buff);

      return result;
    } //XmlFishing

    private FarmingActivityDataType XmlFarming(TaxDataRep.T5013Row row, double setReturnLineAmnt)
    {
      string outStr;
      // The name goes to FarmName, and the second return line uses code "9145" with Line168, or 1
      // when null or zero.
      FarmingActivityDataType result = new FarmingActivityDataType();

      if (false == row.IsBNumbNull())
      {
        if ((row.BNumb.Length != 0) && (row.BNumb.Length <= 15))
        {
          result.BusinessNumber = row.BNumb;
        }
      }

      result.NAICSCode = row.Naics;

      if (false == row.IsLine2Null())
      {
        if (row.Line2.Length == 9)
        {
          result.PartnershipNumber = row.Line2;
        }
      }

      if (false == row.IsLine3Null())
      {
        if (row.Line3.Length == 8)
        {
          result.TaxShelterNumber = row.Line3;
        }
      }

      result.FiscalPeriodStartDate = ToXmlDate(row.Line1_s);
      result.FiscalPeriodEndDate = ToXmlDate(row.Line1_e);

      outStr = NA;
      if (false == row.IsNameNull())
      {
        if (row.Name.Length != 0)
        {
          outStr = MakeValidName(row.Name);
          if (outStr.Length > 30)
            outStr = outStr.Substring(0, 30);
          result.FarmName = new FarmName();
          result.FarmName.Value = outStr;
        }
      }


      // Q1 - Accounting Method Code

      if (IsChecked(row, "Line63590"))
      { //check Q1 for yes
        // AccountingMethodCode is set on every call: Item2 when the Q1 box Line63590 is checked,
        // Item1 otherwise.
        result.AccountingMethodCode = AccountingMethodCode.Item2;
      }
      else
      {
        result.AccountingMethodCode = AccountingMethodCode.Item1;
      }

      // Final Return Indicator
      if (IsChecked(row, "Line63575"))
      {
        result.FinalBusinessYearIndicator = FinalBusinessYearIndicator.Item1;
        result.FinalBusinessYearIndicatorSpecified = true;
      }

      //Business Ownership Percent
      if (Nzero(row.Line10))
      {
        int temp = (int)(row.Line10 * 100);  //beside the total, these all integers
        outStr = Convert.ToString(temp);
        while (outStr.Length < 4)
          outStr = "0" + outStr;

        if (outStr.Length == 4)
        { //must be
          result.BusinessOwnershipPercent = outStr;
          result.BusinessOwnershipPercentSpecified = true;
        }
      }

      //Return Line
      result.ReturnLine = new GenericReturnLineType[2];
      result.ReturnLine[0] = RTLine("9699", Nzero(setReturnLineAmnt) ? setReturnLineAmnt : 1);
      result.ReturnLine[1] = RTLine("9145", (false == row.IsNull("Line168")) && Nzero(row.Line168) ? row.Line168 : 1);

      return result;
    } //XmlFarming

    protected override string GenerateT5013BarCode(int id)
    {
      // Builds the barcode by appending fields in a fixed order, so each field's position depends
      // on the widths of the ones before it. The order is type digit, J, Q1 flag, NAICS sized to
      // 6, SIN, name sized to 30, two NA placeholders, boxes Line63534 and Line63549, partnership
      // number sized to 9, ownership, tax shelter number sized to 8, final-year flag, Line63603
      // sized to 15, three partner blocks, then the amounts.
      TaxDataRep.T5013Row row = myProcessTable.Rows[id] as TaxDataRep.T5013Row;

      double lineBuff = 0.00;
      int SFDType = GetSFDType(row);
      switch (SFDType)
      {
        case 1: //rental
          lineBuff += row.IsNull("Line26") ? 0 : row.Line26;
          lineBuff += row.IsNull("Line23") ? 0 : row.Line23;
          break;
        case 2:  //business
          lineBuff += row.Line35;
          lineBuff += row.Line39;
          break;
        case 3: //professional class 
          lineBuff += row.Line37;
          break;
        case 4: //fishing
          lineBuff += row.Line21;
          lineBuff += row.Line43;
          break;
        case 5: //farming
          lineBuff += row.Line20;
          lineBuff += row.Line41;
          break;
      }

      string OutStr = Convert.ToString(SFDType);
      OutStr += "J";  //business and professional income

      OutStr += IsChecked(row, "Line63590")/*Q1*/ ? YES : NO;  //accepted accrual or not
      OutStr += FixStrSize(row.Naics, 6, '0');
      OutStr += userInfo.SIN.ToString();
      OutStr += FixStrSize(MakeValidName(GetString(row, "Name")), 30);
      OutStr += FixStrSize(NA, 30); //group ID
      OutStr += FixStrSize(NA, 6, ' '); //group ID
      OutStr += GetString(row, "Line63534");
      OutStr += GetString(row, "Line63549");
      OutStr += FixStrSize(GetString(row, "Line2"), 9, '0');
      // "0100" is kept when Line10 is null, zero or exactly 100; any other value becomes
      // hundredths padded to four digits, e.g. 25 gives "2500" and 7.5 gives "0750".
      string ownerhshipStr = "0100";
      if ((false == row.IsLine10Null()) && (Nzero(row.Line10)))
      {
        if (!DblEqual(row.Line10, 100.00))
        {
          int temp = (int)(row.Line10 * 100);  //beside the total, these all integers
          ownerhshipStr = Convert.ToString(temp);
          while (ownerhshipStr.Length < 4)
            ownerhshipStr = "0" + ownerhshipStr;
        }
      }

      OutStr += ownerhshipStr;
      OutStr += FixStrSize(GetString(row, "Line3"), 8, '0');
      // The flag is inverted relative to the "7" netfile record: a checked final-year box writes
      // NO and an unchecked box writes YES.
      OutStr += IsChecked(row, "Line63575") ? NO : YES;
      string L2stream = GetString(row, "Line63603");
      OutStr += FixStrSize(L2stream, 15);

      // Each of the three blocks is two NA fields sized to 30 followed by two "0" flags.
      for (int i = 0; i < 3; i++)
        //Spouses misc
      {
        OutStr += FixStrSize(NA, 30);
        OutStr += FixStrSize(NA, 30);
        OutStr += "0"; //initial
        OutStr += "0"; //partner or not
      }

      // A nonzero total is written as "9699" followed by the rounded, truncated integer with no
      // fixed width; a zero total writes nine zeros in its place.
      if (Nzero(lineBuff))
      {
        lineBuff = Math.Round(lineBuff, 2);
        OutStr = OutStr + "9699" + Convert.ToString((int)lineBuff);

      }
      else
      {
        OutStr += "000000000";
      }

      //Return Line
      String buffStr = NO;
      // The quantity is chosen per type as in the netfile path; type 0 keeps NO.
      switch (SFDType)
      {
        case 1: //rental
          lineBuff = Math.Round(row.Line34, 2);
          buffStr = Convert.ToString((int)lineBuff);
          break;
        case 2: //business
          lineBuff = Math.Round(row.Line162, 2);
          lineBuff += Math.Round(row.Line166, 2);
          buffStr = Convert.ToString((int)lineBuff);
          break;
        case 3: //professional class 
          lineBuff = Math.Round(row.Line164, 2);
          buffStr = Convert.ToString((int)lineBuff);
          break;
        case 4: //fishing
          lineBuff = Math.Round(row.Line170, 2);
          buffStr = Convert.ToString((int)lineBuff);
          break;
        case 5: //farming's line 168 is bit complex for quantity
          lineBuff = Math.Round(row.Line168, 2);
          buffStr = Convert.ToString((int)lineBuff);
          break;
      }

      //print quantity
      if (SFDType == 5) //farming
        OutStr = OutStr + "X" + buffStr;
      else
        OutStr = OutStr + "J" + buffStr;

      //the rest
      OutStr += "                           "; //padding to 601

      return OutStr;
    }


    //=============================================================

    protected void SetT1RentalFields()
    {
      // Combines rental net (LINE126) and gross (LINE160) from the T776 forms with the T5013
      // rental totals, then writes Line126, Line160 and their N variants. If a T776 processor
      // reports CCAExcess, CCA is reprocessed first: one pass with a zero adjustment for each
      // processor with SFD data, then a pass that passes the recomputed net income by ref so each
      // processor may change it.
      if (ReprocessMode)
      {
        return;
      }
      double NetIncome = GetMultiValue(TaxFormProcessor.T1546SFORM, TaxFormProcessor.LINE126) + userIncome.T5013RN;
      double GrossIncome = GetMultiValue(TaxFormProcessor.T1546SFORM, TaxFormProcessor.LINE160) + userIncome.T5013RG;
      TaxFormT776Processor currProc;
      bool reProcess = false;
      // The loop stops at the first processor reporting CCAExcess.
      for (int idx = 0; idx < TaxFormT776Processor.T776COUNT; idx++)
      {
        currProc = engMgr.GetProcessor(TaxFormProcessor.T1546SFORM, idx) as TaxFormT776Processor;
        if (currProc.CCAExcess) { reProcess = true; break; }
      }
      try
      {
        if (reProcess)
        {
          ReprocessMode = true;
          for (int idx = 0; idx < TaxFormT776Processor.T776COUNT; idx++)
          {
            currProc = engMgr.GetProcessor(TaxFormProcessor.T1546SFORM, idx) as TaxFormT776Processor;
            double adjust = 0;
            if (currProc != null && currProc.HasSFDRecords)
            {
              string placeholder1 = currProc.ReProcessForCCA(ref adjust);  //result unused
            }
          }
          NetIncome = GetMultiValue(TaxFormProcessor.T1546SFORM, TaxFormProcessor.LINE126) + userIncome.T5013RN;
          // With positive net income only processors flagged CCAExcess are reprocessed; with
          // negative net income every processor with SFD data is. The sign is rechecked for each
          // processor, so calls stop once the ref-adjusted NetIncome reaches or crosses zero, and
          // a zero net income skips both branches.
          if (NetIncome > 0)
          {
            for (int idx = 0; idx < TaxFormT776Processor.T776COUNT; idx++)
            {
              currProc = engMgr.GetProcessor(TaxFormProcessor.T1546SFORM, idx) as TaxFormT776Processor;
              if ((currProc != null) && (currProc.HasSFDRecords) && (NetIncome > 0))
              {
                if (currProc.CCAExcess)
                {
                  string placeholder1 = currProc.ReProcessForCCA(ref NetIncome);
                }
              }
            }
            // Net income is recomputed from the forms afterwards instead of keeping the value
            // adjusted through ref.
            NetIncome = GetMultiValue(TaxFormProcessor.T1546SFORM, TaxFormProcessor.LINE126) + userIncome.T5013RN;
          }
          else if (NetIncome < 0)
          {
            for (int idx = 0; idx < TaxFormT776Processor.T776COUNT; idx++)
            {
              currProc = engMgr.GetProcessor(TaxFormProcessor.T1546SFORM, idx) as TaxFormT776Processor;
              if ((currProc != null) && (currProc.HasSFDRecords) && (NetIncome < 0))
              {
                string placeholder1 = currProc.ReProcessForCCA(ref NetIncome);
              }
            }
            NetIncome = GetMultiValue(TaxFormProcessor.T1546SFORM, TaxFormProcessor.LINE126) + userIncome.T5013RN;
          }
          GrossIncome = GetMultiValue(TaxFormProcessor.T1546SFORM, TaxFormProcessor.LINE160) + userIncome.T5013RG;
        }  // if (reProcess)
      }
      finally
      {
        ReprocessMode = false;
      }

      // When exactly one of net and gross is zero in dollars, that one's N field is stored as 1.
      // Example: net 250 and gross 0 give L160N=1 and L126N=250; Line126 and Line160 keep the real
      // values.
      if (NzeroDol(NetIncome) && ZeroDol(GrossIncome))
      {
        userIncome.L160N = 1;
      }
      else
      {
        userIncome.L160N = GrossIncome;
      }

      if (ZeroDol(NetIncome) && NzeroDol(GrossIncome))
      {
        userIncome.L126N = 1;
      }
      else
      {
        userIncome.L126N = NetIncome;
      }

      userIncome.Line126 = NetIncome;
      userIncome.Line160 = GrossIncome;
    }

    protected void SetFarmingFields()
    {
      // Gross adds the T1546RP form values, the T1 root value and the T5013 farming gross; net
      // does the same from T2125 with the T5013 farming net, and Line141_1 has no T5013 part. The
      // N fields follow the rental rule of one zero value becoming 1.
      userIncome.Line168 = GetMultiValue(TaxFormProcessor.T1546RPFORM, TaxFormProcessor.LINE168)
        + GetInt(TaxFormProcessor.T1ROOT, TaxFormProcessor.LINE168) + userIncome.T5013FG;
      userIncome.Line141 = GetMultiValue(TaxFormProcessor.T2125FORM, TaxFormProcessor.LINE141)
        + GetInt(TaxFormProcessor.T1ROOT, TaxFormProcessor.LINE141) + userIncome.T5013FN;
      userIncome.Line141_1 = GetMultiValue(TaxFormProcessor.T2125FORM, TaxFormProcessor.LINE141_1)
        + GetInt(TaxFormProcessor.T1ROOT, TaxFormProcessor.LINE141_1);

      if (NzeroDol(userIncome.Line168) && ZeroDol(userIncome.Line141))
      {
        userIncome.Line141N = 1;
      }
      else
      {
        userIncome.Line141N = userIncome.Line141;
      }

      if (ZeroDol(userIncome.Line168) && NzeroDol(userIncome.Line141))
      {
        userIncome.Line168N = 1;
      }
      else
      {
        userIncome.Line168N = userIncome.Line168;
      }
    }

    protected double GetValues(int startRow, DataRowCollection rows, string ColName)
    {
      double buff = 0;
      for (int i = startRow; (i < rows.Count) && (i < startRow + 6); i++)
      {
        try
        {
          if (false == rows[i].IsNull(ColName))
          {
            buff += Convert.ToDouble(rows[i][ColName]);
          }
        }
        catch (Exception)
        {
          // ignore type mismatch
        }
      }

      return buff;
    }

    protected void SetBusinessFields()
    {
      // Gross comes from T2124P1 LINE160 and net from T2124P4 Line63963 over rows 0 to 5, each
      // plus the T5013 business totals.
      userIncome.Line162 = GetValues(0, this.engMgr.DataCache.T2124P1.Rows,
        TaxFormProcessor.LINE160) + userIncome.T5013BG;
      userIncome.Line135 = GetValues(0, this.engMgr.DataCache.T2124P4.Rows,
        "Line63963") + userIncome.T5013BN;
      if (NzeroDol(userIncome.Line162) && ZeroDol(userIncome.Line135))
      {
        userIncome.Line135N = 1;
      }
      else
      {
        userIncome.Line135N = userIncome.Line135;
      }

      // Gross is also replaced by 1 when it is negative and net is nonzero, e.g. gross -40 and net
      // 100 give Line162N=1.
      if ((ZeroDol(userIncome.Line162) || userIncome.Line162 < 0) && NzeroDol(userIncome.Line135))
      {
        userIncome.Line162N = 1;
      }
      else
      {
        userIncome.Line162N = userIncome.Line162;
      }

      // When either value is nonzero by Zero, any value that is zero in dollars has its N field
      // forced to 1, whatever the two rules above decided.
      if (false == (Zero(userIncome.Line162)) || (false == Zero(userIncome.Line135)))
      {
        if (ZeroDol(userIncome.Line162)) { userIncome.Line162N = 1; }
        if (ZeroDol(userIncome.Line135)) { userIncome.Line135N = 1; }
      }
      return;
    }

    protected void SetCommisionFields()
    {
      // Same rules as SetBusinessFields over rows 6 to 11, plus the T5013 commission totals.
      userIncome.Line166 = GetValues(6, this.engMgr.DataCache.T2124P1.Rows,
        TaxFormProcessor.LINE160) + userIncome.T5013CG;
      userIncome.Line139 = GetValues(6, this.engMgr.DataCache.T2124P4.Rows,
        "Line63963") + userIncome.T5013CN;
      if (NzeroDol(userIncome.Line166) && ZeroDol(userIncome.Line139))
      {
        userIncome.Line139N = 1;
      }
      else
      {
        userIncome.Line139N = userIncome.Line139;
      }

      if ((ZeroDol(userIncome.Line166) || userIncome.Line166 < 0) && NzeroDol(userIncome.Line139))
      {
        userIncome.Line166N = 1;
      }
      else
      {
        userIncome.Line166N = userIncome.Line166;
      }

      if (false == (Zero(userIncome.Line166)) || (false == Zero(userIncome.Line139)))
      {
        if (ZeroDol(userIncome.Line166)) { userIncome.Line166N = 1; }
        if (ZeroDol(userIncome.Line139)) { userIncome.Line139N = 1; }
      }
      return;
    }

    protected void SetProfessionalFields()
    {
      // Same rules as SetBusinessFields over rows 12 to 17, plus the T5013 professional totals.
      userIncome.Line164 = GetValues(12, this.engMgr.DataCache.T2124P1.Rows,
        TaxFormProcessor.LINE160) + userIncome.T5013PG;
      userIncome.Line137 = GetValues(12, this.engMgr.DataCache.T2124P4.Rows,
        "Line63963") + userIncome.T5013PN;

      if (NzeroDol(userIncome.Line164) && ZeroDol(userIncome.Line137))
      {
        userIncome.Line137N = 1;
      }
      else
      {
        userIncome.Line137N = userIncome.Line137;
      }

      if ((ZeroDol(userIncome.Line164) || userIncome.Line164 < 0) && NzeroDol(userIncome.Line137))
      {
        userIncome.Line164N = 1;
      }
      else
      {
        userIncome.Line164N = userIncome.Line164;
      }

      if (false == (Zero(userIncome.Line164)) || (false == Zero(userIncome.Line137)))
      {
        if (ZeroDol(userIncome.Line164)) { userIncome.Line164N = 1; }
        if (ZeroDol(userIncome.Line137)) { userIncome.Line137N = 1; }
      }
      return;
    }

    protected void SetFishingFields()
    {
      // Same rules as SetBusinessFields over rows 18 to 23, plus the T5013 fishing totals.
      userIncome.Line170 = GetValues(18, this.engMgr.DataCache.T2124P1.Rows,
        TaxFormProcessor.LINE160) + userIncome.T5013FiG;
      userIncome.Line143 = GetValues(18, this.engMgr.DataCache.T2124P4.Rows,
        "Line63963") + userIncome.T5013FiN;

      if (NzeroDol(userIncome.Line170) && ZeroDol(userIncome.Line143))
      {
        userIncome.Line143N = 1;
      }
      else
      {
        userIncome.Line143N = userIncome.Line143;
      }

      if ((ZeroDol(userIncome.Line170) || userIncome.Line170 < 0) && NzeroDol(userIncome.Line143))
      {
        userIncome.Line170N = 1;
      }
      else
      {
        userIncome.Line170N = userIncome.Line170;
      }

      if (false == (Zero(userIncome.Line170)) || (false == Zero(userIncome.Line143)))
      {
        if (ZeroDol(userIncome.Line170)) { userIncome.Line170N = 1; }
        if (ZeroDol(userIncome.Line143)) { userIncome.Line143N = 1; }
      }
      return;
    }


    protected string ProcessT5013(string colName, int rowIdx)
    {
      // Totals every T5013 row, not only rowIdx, into a net (L1) and gross (L2) pair per category.
      // Each total that differs from userIncome is stored and that category's fields are
      // recomputed. Returns YES when any net total changed and NG otherwise; a change in a gross
      // total alone recomputes fields but leaves NG.
      double RL1 = 0;
      double RL2 = 0;
      double BL1 = 0;
      double BL2 = 0;
      double CL1 = 0;
      double CL2 = 0;
      double PL1 = 0;
      double PL2 = 0;
      double FL1 = 0;
      double FL2 = 0;
      double FiL1 = 0;
      double FiL2 = 0;

      TaxDataRep.T5013Row refRow = myProcessTable.Rows[rowIdx] as TaxDataRep.T5013Row;
      foreach (TaxDataRep.T5013Row row in myProcessTable.Rows)
      {

        bool FoundData = false;
        bool DidLine34 = false;

        //Rental

        if (false == row.IsNull("Line26"))
        {
          if (Nzero(row.Line26))
          {
            RL1 += row.Line26;
            FoundData = true;
          }
        }

        if (false == row.IsNull("Line23"))
        {
          if (Nzero(row.Line23))
          {
            RL1 += row.Line23;
            FoundData = true;
          }
        }

        // DidLine34 is reset for each row, so Line34 is added once for each row with nonzero
        // rental income, and a null Line34 counts as 0.
        if (FoundData && false == DidLine34)
        {
          RL2 += row.IsNull("Line34") ? 0 : row.Line34;  // only do this once per TaxDataTable
          DidLine34 = true;
        }

        //Business
        FoundData = false;
        if ((false == row.IsNull("Line35")) && Nzero(row.Line35))
        {
          BL1 += row.Line35;
          FoundData = true;
        }

        // Gross amounts are added from every row with a nonzero value, whether or not that row has
        // matching net income.
        if ((false == row.IsNull("Line162")) && Nzero(row.Line162))
        {
          BL2 += row.Line162;
        }

        FoundData = false;
        if (false == row.IsNull("Line37"))
        {
          if (Nzero(row.Line37))
          {
            PL1 += row.Line37;
            FoundData = true;
          }
        }

        if (false == row.IsNull("Line164"))
        {
          if (Nzero(row.Line164))
          {
            PL2 += row.Line164;
          }
        }
        FoundData = false;
        if ((false == row.IsNull("Line39")) && Nzero(row.Line39))
        {
          CL1 += row.Line39;
          FoundData = true;
        }

        if ((false == row.IsNull("Line166")) && Nzero(row.Line166))
        {
          CL2 += row.Line166;
        }

        //Farming
        FoundData = false;
        if ((false == row.IsNull("Line20")) && Nzero(row.Line20))
        {
          FL1 += row.Line20;
          FoundData = true;
        }
        // Farming net also includes Line20_1, which T5013HasSFDRecords and GetSFDType do not read.
        if ((false == row.IsNull("Line20_1")) && Nzero(row.Line20_1))
        { // line 20.1 tax shelter sup
          FL1 += row.Line20_1;
          FoundData = true;
        }

        if ((false == row.IsNull("Line41")) && Nzero(row.Line41))
        {
          FL1 += row.Line41;
          FoundData = true;
        }

        if ((false == row.IsNull("Line168")) && Nzero(row.Line168))
        {
          FL2 += row.Line168;
        }

        //Fishing
        FoundData = false;
        if ((false == row.IsNull("Line21")) && Nzero(row.Line21))
        {
          FiL1 += row.Line21;
          FoundData = true;
        }

        if ((false == row.IsNull("Line43")) && Nzero(row.Line43))
        {
          FiL1 += row.Line43;
          FoundData = true;
        }
        if ((false == row.IsNull("Line170")) && Nzero(row.Line170))
        {
          FiL2 += row.Line170;
        }
      } //for

      string retStr = NG;
      // Each setter runs after its total is stored, so a category whose net and gross both changed
      // is recomputed twice, the second time with both new totals.
      if (!DblEqual(userIncome.T5013RN, RL1))
      {
        userIncome.T5013RN = RL1;
        retStr = YES;

        // Returns without doing any work if ReprocessMode is already set.
        SetT1RentalFields();
      }

      if (!DblEqual(userIncome.T5013RG, RL2))
      {
        userIncome.T5013RG = RL2;
        SetT1RentalFields();
      }

      if (!DblEqual(userIncome.T5013BN, BL1))
      {
        userIncome.T5013BN = BL1;
        retStr = YES;
        SetBusinessFields();
      }
      if (!DblEqual(userIncome.T5013BG, BL2))
      {
        userIncome.T5013BG = BL2;
        SetBusinessFields();
      }

      if (!DblEqual(userIncome.T5013CN, CL1))
      {
        userIncome.T5013CN = CL1;
        SetCommisionFields();
        retStr = YES;
      }
      if (!DblEqual(userIncome.T5013CG, CL2))
      {
        userIncome.T5013CG = CL2;
        SetCommisionFields();
      }

      if (!DblEqual(userIncome.T5013PN, PL1))
      {
        userIncome.T5013PN = PL1;
        SetProfessionalFields();
        retStr = YES;
      }
      if (!DblEqual(userIncome.T5013PG, PL2))
      {
        userIncome.T5013PG = PL2;
        SetProfessionalFields();
      }

      if (!DblEqual(userIncome.T5013FN, FL1))
      {
        userIncome.T5013FN = FL1;
        SetFarmingFields();
        retStr = YES;
      }
      if (!DblEqual(userIncome.T5013FG, FL2))
      {
        userIncome.T5013FG = FL2;
        SetFarmingFields();
      }

      if (!DblEqual(userIncome.T5013FiN, FiL1))
      {
        userIncome.T5013FiN = FiL1;
        SetFishingFields();
        retStr = YES;
      }
      if (!DblEqual(userIncome.T5013FiG, FiL2))
      {
        userIncome.T5013FiG = FiL2;
        SetFishingFields();
      }

      return retStr;
    } //function
  }
} // namespace ZenleRex.TaxEngine2014
