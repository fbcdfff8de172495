/*
 * Keeps forms that repeat a person's data in step with the indexed source records read from table
 * DO.M(30514). U copies fields from the record at index into the form named by field.GK. UE blanks
 * the same targets. EE matches each linked entry again by first and last name through HY: it
 * recopies matches and blanks entries whose person is no longer found. All work goes through the
 * HRM from JRM.IY (and its FY return in EE). Values are read with HA, GA, WA and NA and written
 * with HP, and most write batches sit between LP and RP, followed by DP on the form that changed.
 */
using ZenleRex.TaxEngine;
namespace A
{
  internal class BX
  {
    public BX()
    {

    }

    /// <summary>
    /// Routes by field.GK: a null key does nothing, and a key matching no branch falls through
    /// silently. index is the position of the source record in DO.M(30514) and is passed unchanged
    /// to the helper, which reads that record and writes into the form.
    /// </summary>
    static public void U(JLS field, int index)
    {
      HRM taxReturn = JRM.IY;
      string key = field.GK;
      if (key == null)
        return;

      if (key == DO.M(219381))
        UpdateDependentSelection(field, index, taxReturn);
      else if (key == DO.M(230887))
        UpdateDependentName(field, index, taxReturn);
      else if (key == DO.M(230902))
        UpdateDependentNameAndBirthDate(field, index, taxReturn);
      else if (key == DO.M(230915))
        CopyDependentFields(index, taxReturn);
      else if (key == DO.M(230922))
        CopyDependentDetails(index, taxReturn);
      else if (key == DO.M(230955))
        CopyDependentToClaim(field, index, taxReturn);
      else if (key == DO.M(230964) || key == DO.M(230977) || key == DO.M(230990) || key == DO.M(231003))
      {
        // The four schedule forms share one copy routine that does not bracket its own writes, so
        // the LP/RP pair and the DP on the form are supplied here; field.UJ picks the target row.
        taxReturn.LP();
        CopyDependentToSchedule(field.GK, field.UJ, index, taxReturn);
        taxReturn.RP();
        taxReturn.DP(field.GK);
      }
      else if (key == DO.M(231016))
        UpdateEligibleDependent(field, index, taxReturn);
      else if (key == DO.M(231025))
        CopyDependentToIndexedForm(field, index, taxReturn);
      else if (key == DO.M(231034))
        CopyDependentToPrefixedForm(field, index, taxReturn);
    }
    /// <summary>
    /// Copies five values from the source record into row 0 of form DO.M(230922), each under its
    /// own target key, as one LP/RP batch followed by DP on that form.
    /// </summary>
    static private void CopyDependentDetails(int index, HRM taxReturn)
    {
      taxReturn.LP();
      taxReturn.HP(DO.M(230922), DO.M(231043), 0, taxReturn.HA(DO.M(30514), DO.M(231064), index));
      taxReturn.HP(DO.M(230922), DO.M(231075), 0, taxReturn.HA(DO.M(30514), DO.M(231096), index));
      taxReturn.HP(DO.M(230922), DO.M(231107), 0, taxReturn.HA(DO.M(30514), DO.M(231126), index));
      taxReturn.HP(DO.M(230922), DO.M(231137), 0, taxReturn.HA(DO.M(30514), DO.M(231156), index));
      taxReturn.HP(DO.M(230922), DO.M(231167), 0, taxReturn.HA(DO.M(30514), DO.M(231186), index));
      taxReturn.RP();
      taxReturn.DP(DO.M(230922));
    }

    /// <summary>
    /// Same shape as CopyDependentDetails but for form DO.M(230915): the first two source fields
    /// are shared, the other three differ, and all land in row 0.
    /// </summary>
    static private void CopyDependentFields(int index, HRM taxReturn)
    {
      taxReturn.LP();
      taxReturn.HP(DO.M(230915), DO.M(231197), 0, taxReturn.HA(DO.M(30514), DO.M(231064), index));
      taxReturn.HP(DO.M(230915), DO.M(231220), 0, taxReturn.HA(DO.M(30514), DO.M(231096), index));
      taxReturn.HP(DO.M(230915), DO.M(231243), 0, taxReturn.HA(DO.M(30514), DO.M(231264), index));
      taxReturn.HP(DO.M(230915), DO.M(231275), 0, taxReturn.HA(DO.M(30514), DO.M(231296), index));
      taxReturn.HP(DO.M(230915), DO.M(231307), 0, taxReturn.HA(DO.M(30514), DO.M(231328), index));
      taxReturn.RP();
      taxReturn.DP(DO.M(230915));
    }

    /// <summary>
    /// Writes the two source name fields, joined by DO.M(62), into the very field that triggered
    /// the call (field.HK), using the three-argument HP with no row.
    /// </summary>
    static private void UpdateDependentNameAndBirthDate(JLS field, int index, HRM taxReturn)
    {
      string key = field.HK;
      taxReturn.LP();
      taxReturn.HP(DO.M(230902), key, taxReturn.HA(DO.M(30514), DO.M(231064), index) + DO.M(62) + taxReturn.HA(DO.M(30514), DO.M(231096), index));

      string birthDate = taxReturn.GA(DO.M(30514), DO.M(231339), index);
      // Only an 8-character date is split; any other length leaves the three date fields
      // untouched. For example "ABCDEFGH" is written as "ABCD", "EF" and "GH".
      if (birthDate.Length == 8)
      {
        // The suffix is field.HK after its first four characters, so the three target keys carry
        // the same ending as the triggering field; an HK shorter than four characters would make
        // Substring throw.
        string suffix = key.Substring(4);
        taxReturn.HP(DO.M(230902), DO.M(297) + suffix, birthDate.Substring(0, 4));
        taxReturn.HP(DO.M(230902), DO.M(16791) + suffix, birthDate.Substring(4, 2));
        taxReturn.HP(DO.M(230902), DO.M(185979) + suffix, birthDate.Substring(6, 2));
      }
      taxReturn.RP();
      taxReturn.DP(DO.M(230902));
    }

    /// <summary>
    /// Target keys are built from one of two prefixes, chosen by whether field.HK contains
    /// DO.M(231355), and are written at row field.UJ rather than row 0.
    /// </summary>
    static private void UpdateDependentName(JLS field, int index, HRM taxReturn)
    {
      int row = field.UJ;
      taxReturn.LP();
      string prefix = DO.M(231346);
      if (field.HK.Contains(DO.M(231355)))
      {
        prefix = DO.M(231355);
      }
      taxReturn.HP(DO.M(230887), prefix + DO.M(231364), row, taxReturn.HA(DO.M(30514), DO.M(231064), index));
      taxReturn.HP(DO.M(230887), prefix + DO.M(231369), row, taxReturn.HA(DO.M(30514), DO.M(231096), index));
      taxReturn.RP();
      taxReturn.DP(DO.M(219381));
    }

    /// <summary>
    /// Copies the record's first and last name into a numbered slot on form DO.M(219381), but first
    /// raises VS notices about the record; only the first of those checks stops the copy.
    /// </summary>
    static private void UpdateDependentSelection(JLS field, int index, HRM taxReturn)
    {
      string key = field.HK;
      int slot = 0;
      string prefix = "";
      // The first four characters of HK pick the key prefix and the last character the slot
      // number; HK must be at least four characters long or Substring throws.
      prefix = key.Substring(0, 4);
      key = key.Substring(key.Length - 1, 1);
      // A non-digit last character makes Convert.ToInt32 throw; the exception is swallowed and
      // slot stays 0, so an ending of "3" gives slot 3 but any letter gives 0.
      try
      {
        if (key.Length == 1)
        {
          slot = System.Convert.ToInt32(key);
        }
      }
      catch (System.Exception)
      {
      }
      // Slot 0 is accepted only when the prefix is DO.M(231374); any other key without a nonzero
      // digit ending does nothing at all.
      if (slot > 0 || prefix.Equals(DO.M(231374)))
      {
        string suffix = "";
        double amount = taxReturn.WA(DO.M(30514), DO.M(231383), index);
        // The window from -0.001 to 0.01 treats the amount as zero while tolerating rounding; a
        // zero amount with a code other than DO.M(6381) raises DBY.V and returns before anything
        // is written.
        if ((amount) < 0.01 && (amount) > -0.001)
        {
          string code = taxReturn.GA(DO.M(30514), DO.M(231390), index);
          if (!(code).Equals(DO.M(6381)))
          {
            taxReturn.VS(RBY.W, DBY.V);
            return;
          }
        }
        string status = taxReturn.GA(DO.M(26), DO.M(28562));
        int flag = taxReturn.NA(DO.M(17849), DO.M(231403));
        // This notice is raised when the status matches either value and the flag is not 1, but
        // the method carries on and still copies.
        if (status.Equals(DO.M(5562)) || status.Equals(DO.M(5565)))
        {
          if ((flag) != 1)
            taxReturn.VS(RBY.W, DBY.A);
        }
        string birthDate = taxReturn.GA(DO.M(30514), DO.M(231339), index);
        int age = -1;

        if (birthDate.Length == 8)
        {
          // A date of the wrong length leaves age at -1, while an 8-character date whose first
          // four characters are not a number makes TryParse set age to 0; both stay below 18 and
          // skip the check. Otherwise age is HRM.M minus the year, so a year 20 less than HRM.M
          // gives 20.
          if (int.TryParse(birthDate.Substring(0, 4), out age))
            age = HRM.M - age;
        }
        string residency = taxReturn.GA(DO.M(30514), DO.M(231414), index);
        string firstName = taxReturn.GA(DO.M(30514), DO.M(231064), index);
        if ((age) >= 18)
        {
          // Raises DBY.S for an adult whose residency equals DO.M(2461) unless TO.UXE accepts the
          // first name; like the notice above, it does not block the copy.
          if (residency.Equals(DO.M(2461)) && !TO.UXE(taxReturn, firstName))
            taxReturn.VS(RBY.W, DBY.S);
        }


        taxReturn.LP();
        // Slot 3 gives keys prefix+DO.M(231364)+"3" and prefix+DO.M(231369)+"3"; slot 0 uses the
        // keys with no number.
        if (slot > 0)
        {
          suffix = System.Convert.ToString(slot);
        }
        taxReturn.HP(DO.M(219381), prefix + DO.M(231364) + suffix, 0, firstName);
        taxReturn.HP(DO.M(219381), prefix + DO.M(231369) + suffix, 0, taxReturn.HA(DO.M(30514), DO.M(231096), index));
        taxReturn.RP();
        taxReturn.DP(DO.M(219381));
      }
    }

    /// <summary>
    /// Writes five fields common to the four schedule forms plus one field that depends on the
    /// form, all at row. It does not call LP, RP or DP, so every caller must bracket it, as U and
    /// RefreshDependentLinks do.
    /// </summary>
    static private void CopyDependentToSchedule(string form, int row, int index, HRM taxReturn)
    {
      taxReturn.HP(form, DO.M(185101), row, taxReturn.HA(DO.M(30514), DO.M(231064), index));
      taxReturn.HP(form, DO.M(185216), row, taxReturn.HA(DO.M(30514), DO.M(231096), index));
      taxReturn.HP(form, DO.M(231427), row, taxReturn.HA(DO.M(30514), DO.M(231436), index));
      taxReturn.HP(form, DO.M(231447), row, taxReturn.HA(DO.M(30514), DO.M(231339), index));
      taxReturn.HP(form, DO.M(231454), row, taxReturn.HA(DO.M(30514), DO.M(231461), index));

      // Two of the four forms take their extra value from the same source field DO.M(231472); a
      // form outside the four gets only the five common fields.
      if (form == DO.M(230964))
        taxReturn.HP(form, DO.M(140719), row, taxReturn.HA(DO.M(30514), DO.M(231472), index));
      else if (form == DO.M(230977))
        taxReturn.HP(form, DO.M(151888), row, taxReturn.HA(DO.M(30514), DO.M(231483), index));
      else if (form == DO.M(230990))
        taxReturn.HP(form, DO.M(146306), row, taxReturn.HA(DO.M(30514), DO.M(231472), index));
      else if (form == DO.M(231003))
        taxReturn.HP(form, DO.M(231498), row, taxReturn.HA(DO.M(30514), DO.M(231511), index));
    }

    /// <summary>
    /// Copies three fields into row 0 of the form named by field.GK, as one bracketed batch.
    /// </summary>
    static private void CopyDependentToClaim(JLS field, int index, HRM taxReturn)
    {
      taxReturn.LP();
      taxReturn.HP(field.GK, DO.M(231528), 0, taxReturn.HA(DO.M(30514), DO.M(231064), index));
      taxReturn.HP(field.GK, DO.M(231545), 0, taxReturn.HA(DO.M(30514), DO.M(231096), index));
      taxReturn.HP(field.GK, DO.M(176220), 0, taxReturn.HA(DO.M(30514), DO.M(231436), index));

      taxReturn.RP();
      taxReturn.DP(field.GK);
    }

    /// <summary>
    /// Decides whether the record at index may fill a slot on form DO.M(231016). It needs an
    /// 8-character birth date with a numeric year and field DO.M(231562) equal to DO.M(6381).
    /// </summary>
    static private bool IsEligibleDependent(HRM taxReturn, int index)
    {
      string birthDate = (string)taxReturn.HA(DO.M(30514), DO.M(231339), index);
      if (birthDate.Length != 8)
        return false;

      int birthYear = 0;
      if (int.TryParse(birthDate.Substring(0, 4), out birthYear) == false)
        return false;

      if (((string)taxReturn.HA(DO.M(30514), DO.M(231562), index)).Equals(DO.M(6381)) == false)
        return false;

      // With age as HRM.M minus the birth year, 70 or more qualifies on its own, while 18 to 69
      // qualifies only if the residency field equals DO.M(5565). For example, age 20 with another
      // residency returns false, and age 75 returns true either way.
      int age = HRM.M - birthYear;
      if (age >= 70 || (age >= 18 && ((string)taxReturn.HA(DO.M(30514), DO.M(231414), index)).Equals(DO.M(5565))))
        return true;

      return false;
    }

    /// <summary>
    /// Ineligible records are ignored without writing or clearing anything, which leaves any
    /// earlier value in the slot.
    /// </summary>
    static private void UpdateEligibleDependent(JLS field, int index, HRM taxReturn)
    {
      if (IsEligibleDependent(taxReturn, index) == false)
        return;

      taxReturn.LP();
      CopyEligibleDependent(field.HK, index, taxReturn);
      taxReturn.RP();
      taxReturn.DP(field.GK);

    }
    /// <summary>
    /// field is the last-name key of the slot being filled: DO.M(231634) selects the second set of
    /// keys, and any other value keeps the first set, whose last-name key DO.M(231760) is what
    /// RefreshDependentLinks passes. The amount is read with WA, so it is written as a number.
    /// </summary>
    static private void CopyEligibleDependent(string field, int index, HRM taxReturn)
    {
      string numberKey = DO.M(231575);
      string firstNameKey = DO.M(231584);
      string relationKey = DO.M(231595);
      string birthDateKey = DO.M(231606);
      string amountKey = DO.M(231617);

      if (field.Equals(DO.M(231634)))
      {
        numberKey = DO.M(231645);
        firstNameKey = DO.M(231654);
        relationKey = DO.M(231665);
        birthDateKey = DO.M(231676);
        amountKey = DO.M(231687);
      }

      taxReturn.HP(DO.M(231016), numberKey, 0, taxReturn.HA(DO.M(30514), DO.M(231461), index));
      taxReturn.HP(DO.M(231016), firstNameKey, 0, taxReturn.HA(DO.M(30514), DO.M(231064), index));
      taxReturn.HP(DO.M(231016), field, 0, taxReturn.HA(DO.M(30514), DO.M(231096), index));
      taxReturn.HP(DO.M(231016), relationKey, 0, taxReturn.HA(DO.M(30514), DO.M(231436), index));
      taxReturn.HP(DO.M(231016), birthDateKey, 0, taxReturn.HA(DO.M(30514), DO.M(231339), index));
      taxReturn.HP(DO.M(231016), amountKey, 0, taxReturn.WA(DO.M(30514), DO.M(231472), index));
    }

    /// <summary>
    /// Blanks the same six keys that CopyEligibleDependent fills for the slot chosen by field.HK,
    /// writing 0.0 to the amount, but on form field.GK, which UE only passes when it is
    /// DO.M(231016).
    /// </summary>
    static private void ClearEligibleDependent(JLS field, HRM taxReturn)
    {
      taxReturn.LP();
      string numberKey = DO.M(231575);
      string firstNameKey = DO.M(231584);
      string relationKey = DO.M(231595);
      string birthDateKey = DO.M(231606);
      string amountKey = DO.M(231617);

      if (field.HK.Equals(DO.M(231634)))
      {
        numberKey = DO.M(231645);
        firstNameKey = DO.M(231654);
        relationKey = DO.M(231665);
        birthDateKey = DO.M(231676);
        amountKey = DO.M(231687);
      }

      taxReturn.HP(field.GK, numberKey, 0, "");
      taxReturn.HP(field.GK, firstNameKey, 0, "");
      taxReturn.HP(field.GK, field.HK, 0, "");
      taxReturn.HP(field.GK, relationKey, 0, "");
      taxReturn.HP(field.GK, birthDateKey, 0, "");
      taxReturn.HP(field.GK, amountKey, 0, 0.0);

      taxReturn.RP();
      taxReturn.DP(field.GK);
    }
    /// <summary>
    /// When HK equals the base key DO.M(140719), the five unsuffixed keys are used. Otherwise
    /// everything after HK's sixth character is appended to each base key, so the five targets
    /// share HK's ending. An HK shorter than six characters would make Substring throw.
    /// </summary>
    static private void CopyDependentToIndexedForm(JLS field, int index, HRM taxReturn)
    {
      taxReturn.LP();
      string numberKey = DO.M(140719);
      string firstNameKey = DO.M(19290);
      string lastNameKey = DO.M(150284);
      string relationKey = DO.M(141248);
      string birthDateKey = DO.M(141274);

      if (field.HK.Equals(DO.M(140719)) == false)
      {
        string suffix = field.HK.Substring(6);
        numberKey += suffix;
        firstNameKey += suffix;
        lastNameKey += suffix;
        relationKey += suffix;
        birthDateKey += suffix;
      }

      taxReturn.HP(field.GK, numberKey, 0, taxReturn.HA(DO.M(30514), DO.M(231461), index));
      taxReturn.HP(field.GK, firstNameKey, 0, taxReturn.HA(DO.M(30514), DO.M(231064), index));
      taxReturn.HP(field.GK, lastNameKey, 0, taxReturn.HA(DO.M(30514), DO.M(231096), index));
      taxReturn.HP(field.GK, relationKey, 0, taxReturn.HA(DO.M(30514), DO.M(231436), index));
      taxReturn.HP(field.GK, birthDateKey, 0, taxReturn.HA(DO.M(30514), DO.M(231339), index));

      taxReturn.RP();
      taxReturn.DP(field.GK);
    }
    /// <summary>
    /// Mirror of CopyDependentToIndexedForm that writes empty strings to the same five keys.
    /// </summary>
    static private void ClearIndexedForm(JLS field, HRM taxReturn)
    {
      taxReturn.LP();
      string numberKey = DO.M(140719);
      string firstNameKey = DO.M(19290);
      string lastNameKey = DO.M(150284);
      string relationKey = DO.M(141248);
      string birthDateKey = DO.M(141274);
      if (field.HK.Equals(DO.M(140719)) == false)
      {
        string suffix = field.HK.Substring(6);
        numberKey += suffix;
        firstNameKey += suffix;
        lastNameKey += suffix;
        relationKey += suffix;
        birthDateKey += suffix;
      }
      taxReturn.HP(field.GK, numberKey, 0, "");
      taxReturn.HP(field.GK, firstNameKey, 0, "");
      taxReturn.HP(field.GK, lastNameKey, 0, "");
      taxReturn.HP(field.GK, relationKey, 0, "");
      taxReturn.HP(field.GK, birthDateKey, 0, "");

      taxReturn.RP();
      taxReturn.DP(field.GK);
    }
    static private void CopyDependentToPrefixedForm(JLS field, int index, HRM taxReturn)
    {
      taxReturn.LP();

      if (field.HK.StartsWith(DO.M(231704)) == false)
        return;

      // The suffix is HK after its seventh character and is appended to three prefixes, the first
      // of which is the one HK was tested against, so the three targets share HK's ending.
      string suffix = field.HK.Substring(7);
      string lastNameKey = DO.M(231704) + suffix;
      string firstNameKey = DO.M(231719) + suffix;
      string birthDateKey = DO.M(231734) + suffix;

      taxReturn.HP(field.GK, firstNameKey, 0, taxReturn.HA(DO.M(30514), DO.M(231064), index));
      taxReturn.HP(field.GK, lastNameKey, 0, taxReturn.HA(DO.M(30514), DO.M(231096), index));
      taxReturn.HP(field.GK, birthDateKey, 0, taxReturn.HA(DO.M(30514), DO.M(231339), index));

      taxReturn.RP();
      taxReturn.DP(field.GK);
    }
    /// <summary>
    /// Mirror of CopyDependentToPrefixedForm that blanks the same three keys.
    /// </summary>
    static private void ClearPrefixedForm(JLS field, HRM taxReturn)
    {
      taxReturn.LP();
      if (!field.HK.StartsWith(DO.M(231704))) 
        return;

      string suffix = field.HK.Substring(7);
      string lastNameKey = DO.M(231704) + suffix;
      string firstNameKey = DO.M(231719) + suffix;
      string birthDateKey = DO.M(231734) + suffix;

      taxReturn.HP(field.GK, lastNameKey, 0, "");
      taxReturn.HP(field.GK, firstNameKey, 0, "");
      taxReturn.HP(field.GK, birthDateKey, 0, "");

      taxReturn.RP();
      taxReturn.DP(field.GK);
    }

    /// <summary>
    /// Undoes U for the form named by field.GK by writing empty strings, or 0 and 0.0 for numeric
    /// fields, to the keys U would have filled. It takes no index because nothing is read from the
    /// source records.
    /// </summary>
    static public void UE(JLS field)
    {
      HRM taxReturn = JRM.IY;

      if (field.GK.Equals(DO.M(219381)))
      {
        string suffix = field.HK;
        // The key is rebuilt as in UpdateDependentSelection, except that the last character is
        // used as the suffix without checking that it is a digit.
        string prefix = suffix.Substring(0, 4);
        if (prefix.Equals(DO.M(231374)))
          suffix = "";
        else
        {
          suffix = suffix.Substring(suffix.Length - 1, 1);
        }

        // If a write throws, the catch still calls RP so the batch opened by LP is closed, though
        // DP is skipped.
        try
        {
          taxReturn.LP();

          taxReturn.HP(DO.M(219381), prefix + DO.M(231364) + suffix, 0, "");
          taxReturn.HP(DO.M(219381), prefix + DO.M(231369) + suffix, 0, "");
          taxReturn.RP();
          taxReturn.DP(DO.M(219381));
        }
        catch (System.Exception)
        {
          taxReturn.RP();
        }
      }


      else if (field.GK.Equals(DO.M(230887)))
      {
        int row = field.UJ;
        string prefix = DO.M(231346);

        if (field.HK.Contains(DO.M(231355)))
        {
          prefix = DO.M(231355);
        }

        taxReturn.LP();
        taxReturn.HP(DO.M(230887), prefix + DO.M(231364), row, "");
        taxReturn.HP(DO.M(230887), prefix + DO.M(231369), row, "");
        taxReturn.RP();
        taxReturn.DP(DO.M(219381));
        return;
      }


      else if (field.GK.StartsWith(DO.M(231749)))
      {
        // This branch matches by prefix and is tested before the claim and eligible-slot branches,
        // so a key starting with DO.M(231749) never reaches them. Only the four schedule forms
        // also get their extra field reset.
        taxReturn.LP();

        taxReturn.HP(field.GK, DO.M(185101), field.UJ, "");
        taxReturn.HP(field.GK, DO.M(185216), field.UJ, "");
        taxReturn.HP(field.GK, DO.M(231427), field.UJ, 0);
        taxReturn.HP(field.GK, DO.M(231447), field.UJ, "");
        taxReturn.HP(field.GK, DO.M(231454), field.UJ, "");

        if (field.GK == DO.M(230964))
          taxReturn.HP(DO.M(230964), DO.M(140719), field.UJ, 0.0);
        else if (field.GK == DO.M(230977))
          taxReturn.HP(DO.M(230977), DO.M(151888), field.UJ, 0.0);
        else if (field.GK == DO.M(230990))
          taxReturn.HP(DO.M(230990), DO.M(146306), field.UJ, 0.0);
        else if (field.GK == DO.M(231003))
          taxReturn.HP(DO.M(231003), DO.M(231498), field.UJ, 0.0);

        taxReturn.RP();
        taxReturn.DP(field.GK);
      }
      else if (field.GK.Equals(DO.M(230955)))
      {
        taxReturn.LP();
        taxReturn.HP(field.GK, DO.M(231528), 0, "");
        taxReturn.HP(field.GK, DO.M(231545), 0, "");
        taxReturn.HP(field.GK, DO.M(176220), 0, 0);
        taxReturn.RP();
        taxReturn.DP(field.GK);
      }
      else if (field.GK.Equals(DO.M(231016)))
      {
        ClearEligibleDependent(field, taxReturn);
      }
      else if (field.GK.Equals(DO.M(231025)))
      {
        ClearIndexedForm(field, taxReturn);
      }
      else if (field.GK.Equals(DO.M(231034)))
      {
        ClearPrefixedForm(field, taxReturn);
      }
    }


    /// <summary>
    /// Refreshes the links on the current return and, when TY is true, separately on the return
    /// from FY.
    /// </summary>
    static public void EE()
    {
      HRM taxReturn = JRM.IY;
      RefreshDependentLinks(taxReturn);
      if(taxReturn.TY)
      RefreshDependentLinks(taxReturn.FY);
    }
    /// <summary>
    /// Matches each stored name against the source records again with HY. HY returns 0 for no match
    /// and otherwise the record position plus one, hence match - 1 passed on as the index; a return
    /// of 3 refers to record 2.
    /// </summary>
    static private void RefreshDependentLinks(HRM taxReturn)
    {
      string firstName = "", lastName = "";


      foreach(string form in new string [] {DO.M(230964), DO.M(230977), DO.M(230990), DO.M(231003)})
      {
        // Rows where either name is empty are skipped. Each remaining row is its own LP/RP batch
        // with a DP on the form, so a form with three filled rows gets three DP calls.
        for(int count = taxReturn.TP(form), row = 0; row < count; row++)
        {
          firstName = taxReturn.GA(form, DO.M(185101), row);
          lastName = taxReturn.GA(form, DO.M(185216), row);
          if(firstName.Length == 0 || lastName.Length == 0)
            continue;

          taxReturn.LP();
          int match = taxReturn.HY(firstName, lastName);
          if(match != 0)
          {
            // A matched row is recopied in full, picking up any edits to the record; an unmatched
            // row has all six fields cleared as UE does.
            CopyDependentToSchedule(form, row, match - 1, taxReturn);
          }
          else
          {
            taxReturn.HP(form, DO.M(185101), row, "");
            taxReturn.HP(form, DO.M(185216), row, "");
            taxReturn.HP(form, DO.M(231427), row, 0);
            taxReturn.HP(form, DO.M(231447), row, "");
            taxReturn.HP(form, DO.M(231454), row, "");

            if (form == DO.M(230964))
              taxReturn.HP(form, DO.M(140719), row, 0.0);
            else if (form == DO.M(230977))
              taxReturn.HP(form, DO.M(151888), row, 0.0);
            else if (form == DO.M(230990))
              taxReturn.HP(form, DO.M(146306), row, 0.0);
            else if (form == DO.M(231003))
              taxReturn.HP(form, DO.M(231498), row, 0.0);
          }
          taxReturn.RP();
          taxReturn.DP(form);
        }
      }

      firstName = taxReturn.GA(DO.M(230955), DO.M(231528));
      lastName = taxReturn.GA(DO.M(230955), DO.M(231545));
      if (firstName.Length != 0 && lastName.Length != 0)
      {
        int claimMatch = taxReturn.HY(firstName, lastName);
        // A claim whose person still matches is left as it is, not recopied; only a lost match
        // clears its three fields.
        if (claimMatch == 0)
        {
          taxReturn.LP();
          taxReturn.HP(DO.M(230955), DO.M(231528), 0, "");
          taxReturn.HP(DO.M(230955), DO.M(231545), 0, "");
          taxReturn.HP(DO.M(230955), DO.M(176220), 0, 0);
          taxReturn.RP();
          taxReturn.DP(DO.M(230955));
        }
      }

      firstName = taxReturn.GA(DO.M(231016), DO.M(231584));
      lastName = taxReturn.GA(DO.M(231016), DO.M(231760));
      if (firstName.Length != 0 && lastName.Length != 0)
      {
        taxReturn.LP();
        int firstMatch = taxReturn.HY(firstName, lastName);
        // The first slot is recopied only if the matched record still passes IsEligibleDependent.
        // Otherwise twelve keys are cleared, more than CopyEligibleDependent writes.
        if (firstMatch != 0 && IsEligibleDependent(taxReturn, firstMatch - 1))
        {
          CopyEligibleDependent(DO.M(231760), firstMatch - 1, taxReturn);
        }
        else
        {
          taxReturn.HP(DO.M(231016), DO.M(231575), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231760), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231584), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231595), 0, 0);
          taxReturn.HP(DO.M(231016), DO.M(231606), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231771), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231784), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231797), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231810), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231823), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231836), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231617), 0, 0.0);
        }
        taxReturn.RP();
        taxReturn.DP(DO.M(231016));
      }

      firstName = taxReturn.GA(DO.M(231016), DO.M(231654));
      lastName = taxReturn.GA(DO.M(231016), DO.M(231634));
      if (firstName.Length != 0 && lastName.Length != 0)
      {
        taxReturn.LP();
        int secondMatch = taxReturn.HY(firstName, lastName);
        // Same handling for the second slot, keyed by DO.M(231654) and DO.M(231634).
        if (secondMatch != 0 && IsEligibleDependent(taxReturn, secondMatch - 1))
        {
          CopyEligibleDependent(DO.M(231634), secondMatch - 1, taxReturn);
        }
        else
        {
          taxReturn.HP(DO.M(231016), DO.M(231645), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231634), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231654), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231665), 0, 0);
          taxReturn.HP(DO.M(231016), DO.M(231676), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231849), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231862), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231875), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231888), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231901), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231914), 0, "");
          taxReturn.HP(DO.M(231016), DO.M(231687), 0, 0.0);
        }
        taxReturn.RP();
        taxReturn.DP(DO.M(231016));
      }
    }
  }
}
