/*
 * Builds and checks the renovation-credit parts of a return from the data set CD. JDK copies
 * co-owner, contractor and merchant entries from the TP1029_LR and TP1029_LR1 tables into a TP1D
 * declaration. UDK collects validation messages for those same tables, using VDK to check codes.
 * XFK, KFK, ZFK and BFK work on TP1029_ER and TP1029_ER1 instead: XFK runs BFK when its test
 * passes, and ZFK writes computed amounts back into the ER rows. Throughout, rows with B under 10
 * go with the B==0 (taxpayer) row and rows with B of 10 or more go with the B==10 (spouse) row,
 * matching the index 10 passed to HJ and JQ.
 */
using SeriousBit.Licensing;
using ZenleRex.TaxEngine2014.MRQXML;
using ZenleRex.TaxFilesStructure.Singleton;
using ZenleRex.TaxTransferLogic;
using System;
using System.Collections.Specialized;
using System.Data;

namespace A
{
  public partial class ESB : MSB
  {
    /// <summary>
    /// Fills three arrays of the declaration from CD. The co-owner array is sized by a counting
    /// pass and then filled by a second pass that uses the same tests. The two passes must keep
    /// identical conditions, or the fill index will not match the array length. Contractor and
    /// merchant entries are first gathered into ten-slot buffers and then copied into arrays of
    /// exactly the filled count. An array whose count is zero is left unassigned on the
    /// declaration.
    /// </summary>
    private void JDK(ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1D declaration)
    {
      ZenleRex.TaxEngine2014.TaxQCDataRep.YKR spouseRow = null;
      // Takes the last TP1029_LR row whose B is 10. The code below reads this row without a null
      // check, so such a row must exist before JDK is called.
      foreach (DataRow dataRow in this.CD.TP1029_LR.Rows)
      {
        ZenleRex.TaxEngine2014.TaxQCDataRep.YKR renovationRow = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.YKR;
        if (renovationRow.B == 10)
          spouseRow = renovationRow;
      }
      int coOwnerCount = 0;
      // The spouse row holds up to two co-owners, KK/ZK and QK/CK. Each pair counts when both of
      // its strings are non-empty and their paired check methods return false.
      if (!spouseRow.VZ() && spouseRow.KK.Length > 0 && !spouseRow.KB() && spouseRow.ZK.Length > 0)
        ++coOwnerCount;
      if (!spouseRow.CB() && spouseRow.QK.Length > 0 && !spouseRow.DB() && spouseRow.CK.Length > 0)
        ++coOwnerCount;
      // Each TP1029_LR1 row with B of 10 or more adds one more co-owner when Q and C are both
      // present and their checks return false.
      foreach (DataRow dataRow in this.CD.TP1029_LR1.Rows)
      {
        ZenleRex.TaxEngine2014.TaxQCDataRep.OKR expenseRow = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.OKR;
        if (expenseRow.B >= 10 && !expenseRow.XZ() && (expenseRow.Q.Length > 0 && !expenseRow.BZ() && expenseRow.C.Length > 0))
          ++coOwnerCount;
      }
      // With no co-owners the co-owner array stays unassigned. Example: a spouse row with only the
      // first pair filled plus two qualifying LR1 rows gives coOwnerCount 3, so slots 0, 1 and 2
      // of a length-3 array are filled.
      if (coOwnerCount != 0)
      {
        ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_2 renovFormulaire2 = null;
        declaration.TP1D_Coproprietaires_LogiRenov_Formulaire_2 = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_2[coOwnerCount];
        int index = 0;
        if (!spouseRow.VZ() && spouseRow.KK.Length > 0 && !spouseRow.KB() && spouseRow.ZK.Length > 0)
        {
          renovFormulaire2 = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_2();
          renovFormulaire2.LR221 = spouseRow.KK;
          renovFormulaire2.LR231 = spouseRow.ZK;
          // BK is copied to LR241 only when it is positive and its decimal text has exactly nine
          // digits. For example, 123456789 is kept, while 12345678 leaves LR241 unset.
          if (!spouseRow.BB() && spouseRow.BK > 0)
          {
            string number = Convert.ToString(spouseRow.BK);
            if (number.Length == 9)
              renovFormulaire2.LR241 = number;
          }
          declaration.TP1D_Coproprietaires_LogiRenov_Formulaire_2[index++] = renovFormulaire2;
        }
        if (!spouseRow.CB() && spouseRow.QK.Length > 0 && !spouseRow.DB() && spouseRow.CK.Length > 0)
        {
          renovFormulaire2 = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_2();
          renovFormulaire2.LR221 = spouseRow.QK;
          renovFormulaire2.LR231 = spouseRow.CK;
          // The second pair takes its number from RK, under the same nine-digit rule.
          if (!spouseRow.YB() && spouseRow.RK > 0)
          {
            string number = Convert.ToString(spouseRow.RK);
            if (number.Length == 9)
              renovFormulaire2.LR241 = number;
          }
          declaration.TP1D_Coproprietaires_LogiRenov_Formulaire_2[index++] = renovFormulaire2;
        }
        // This uses the same test as the counting loop above, so every slot counted there is
        // filled here, in table order.
        foreach (DataRow dataRow in this.CD.TP1029_LR1.Rows)
        {
          ZenleRex.TaxEngine2014.TaxQCDataRep.OKR expenseRow = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.OKR;
          if (expenseRow.B >= 10 && !expenseRow.XZ() && expenseRow.Q.Length > 0 && !expenseRow.BZ() && expenseRow.C.Length > 0)
          {
            renovFormulaire2 = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_LogiRenov_Formulaire_2();
            renovFormulaire2.LR221 = expenseRow.Q;
            renovFormulaire2.LR231 = expenseRow.C;
            if (!expenseRow.CZ() && expenseRow.R > 0)
            {
              string number = Convert.ToString(expenseRow.R);
              if (number.Length == 9)
                renovFormulaire2.LR241 = number;
            }
            declaration.TP1D_Coproprietaires_LogiRenov_Formulaire_2[index++] = renovFormulaire2;
          }
        }
      }
      // These are fixed buffers of ten entries each; the counts below say how many slots are in
      // use.
      ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_LogiRenov_Formulaire_2[] contractors = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_LogiRenov_Formulaire_2[10];
      ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_LogiRenov_Formulaire_2[] merchants = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_LogiRenov_Formulaire_2[10];
      int contractorCount = 0;
      int merchantCount = 0;
      foreach (DataRow dataRow in this.CD.TP1029_LR1.Rows)
      {
        ZenleRex.TaxEngine2014.TaxQCDataRep.OKR expenseRow = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.OKR;
        // Only spouse-side rows (B of 10 or more) produce contractor or merchant entries, and a
        // single row can yield both.
        if (expenseRow.B >= 10)
        {
          // A contractor entry is created only when V is positive. U is added only when it is also
          // positive, and both amounts use the DER.Z(17429) format string.
          if (expenseRow.V > 0.0)
          {
            ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_LogiRenov_Formulaire_2 renovFormulaire2 = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_LogiRenov_Formulaire_2();
            renovFormulaire2.LR361 = string.Format(DER.Z(17429), expenseRow.V);
            renovFormulaire2.LR361Specified = true;
            if (expenseRow.U > 0.0)
            {
              renovFormulaire2.LR351 = string.Format(DER.Z(17429), expenseRow.U);
              renovFormulaire2.LR351Specified = true;
            }
            // Each optional field is copied only when its paired check returns false and it meets
            // a length rule. D must be longer than two characters, M exactly ten, and A ten with S
            // four, joined by the DER.Z(17446) separator. N must be longer than five, and L
            // exactly eight, in which case it goes through FXK.
            if (!expenseRow.DZ() && expenseRow.D.Length > 2)
              renovFormulaire2.LR301 = expenseRow.D;
            if (!expenseRow.MZ() && expenseRow.M.Length == 10)
            {
              renovFormulaire2.LR311 = expenseRow.M;
              renovFormulaire2.LR311Specified = true;
            }
            if (!expenseRow.AZ() && expenseRow.A.Length == 10 && (!expenseRow.SZ() && expenseRow.S.Length == 4))
              renovFormulaire2.LR321 = expenseRow.A + DER.Z(17446) + expenseRow.S;
            if (!expenseRow.TZ() && expenseRow.N.Length > 5)
            {
              renovFormulaire2.LR331 = expenseRow.N;
              renovFormulaire2.LR331Specified = true;
            }
            if (!expenseRow.NZ() && expenseRow.L.Length == 8)
              renovFormulaire2.LR341 = this.FXK(expenseRow.L);
            // The six code strings XK, KK, ZK, BK, QK and CK map to LR3710 through LR3715 when
            // non-empty. UDK checks these same six fields with VDK.
            if (!expenseRow.KB() && expenseRow.XK.Length > 0)
              renovFormulaire2.LR3710 = expenseRow.XK;
            if (!expenseRow.BB() && expenseRow.KK.Length > 0)
              renovFormulaire2.LR3711 = expenseRow.KK;
            if (!expenseRow.CB() && expenseRow.ZK.Length > 0)
              renovFormulaire2.LR3712 = expenseRow.ZK;
            if (!expenseRow.DB() && expenseRow.BK.Length > 0)
              renovFormulaire2.LR3713 = expenseRow.BK;
            if (!expenseRow.YB() && expenseRow.QK.Length > 0)
              renovFormulaire2.LR3714 = expenseRow.QK;
            if (!expenseRow.WB() && expenseRow.CK.Length > 0)
              renovFormulaire2.LR3715 = expenseRow.CK;
            contractors[contractorCount++] = renovFormulaire2;
          }
          // The merchant entry mirrors the contractor one. MK is the required positive amount and
          // GK the optional one. RK must be longer than two characters, YK and WK are joined like
          // A and S, and EK through PK map to LR4510–LR4515.
          if (expenseRow.MK > 0.0)
          {
            ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_LogiRenov_Formulaire_2 renovFormulaire2 = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_LogiRenov_Formulaire_2();
            renovFormulaire2.LR441 = string.Format(DER.Z(17429), expenseRow.MK);
            renovFormulaire2.LR441Specified = true;
            if (expenseRow.GK > 0.0)
            {
              renovFormulaire2.LR431 = string.Format(DER.Z(17429), expenseRow.GK);
              renovFormulaire2.LR431Specified = true;
            }
            if (!expenseRow.EB() && expenseRow.RK.Length > 2)
              renovFormulaire2.LR411 = expenseRow.RK;
            if (!expenseRow.JB() && expenseRow.YK.Length == 10 && (!expenseRow.VB() && expenseRow.WK.Length == 4))
              renovFormulaire2.LR421 = expenseRow.YK + DER.Z(17446) + expenseRow.WK;
            if (!expenseRow.CQ() && expenseRow.EK.Length > 0)
              renovFormulaire2.LR4510 = expenseRow.EK;
            if (!expenseRow.DQ() && expenseRow.AK.Length > 0)
              renovFormulaire2.LR4511 = expenseRow.AK;
            if (!expenseRow.YQ() && expenseRow.HK.Length > 0)
              renovFormulaire2.LR4512 = expenseRow.HK;
            if (!expenseRow.WQ() && expenseRow.IK.Length > 0)
              renovFormulaire2.LR4513 = expenseRow.IK;
            if (!expenseRow.MQ() && expenseRow.TK.Length > 0)
              renovFormulaire2.LR4514 = expenseRow.TK;
            if (!expenseRow.AQ() && expenseRow.PK.Length > 0)
              renovFormulaire2.LR4515 = expenseRow.PK;
            merchants[merchantCount++] = renovFormulaire2;
          }
        }
      }
      // Only the used part of the buffer is copied, so the declaration array has no trailing empty
      // slots.
      if (contractorCount > 0)
      {
        declaration.TP1D_Entrepreneurs_LogiRenov_Formulaire_2 = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_LogiRenov_Formulaire_2[contractorCount];
        for (int index = 0; index < contractorCount; ++index)
          declaration.TP1D_Entrepreneurs_LogiRenov_Formulaire_2[index] = contractors[index];
      }
      // Returning here skips only the merchant copy, because the contractor array has already been
      // set.
      if (merchantCount <= 0)
        return;
      declaration.TP1D_Commercants_LogiRenov_Formulaire_2 = new ZenleRex.TaxEngine2014.MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_LogiRenov_Formulaire_2[merchantCount];
      for (int index = 0; index < merchantCount; ++index)
        declaration.TP1D_Commercants_LogiRenov_Formulaire_2[index] = merchants[index];
    }

    /// <summary>
    /// Appends validation messages to messages and never clears it. Each of the two TP1029_LR rows
    /// is checked only when it is present and its AK exceeds 0.01. The taxpayer row is checked
    /// against LR1 rows with B under 10, and the spouse row against rows with B of 10 or more. The
    /// final loop checks L on every LR1 row, regardless of B or AK.
    /// </summary>
    private void UDK(StringCollection messages)
    {
      ZenleRex.TaxEngine2014.TaxQCDataRep.YKR taxpayerRow = null;
      ZenleRex.TaxEngine2014.TaxQCDataRep.YKR spouseRow = null;
      // If several rows share a B of 0 or 10, the last one in table order wins.
      foreach (DataRow dataRow in this.CD.TP1029_LR.Rows)
      {
        ZenleRex.TaxEngine2014.TaxQCDataRep.YKR renovationRow = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.YKR;
        if (renovationRow.B == 0)
          taxpayerRow = renovationRow;
        if (renovationRow.B == 10)
          spouseRow = renovationRow;
      }
      if (taxpayerRow == null && spouseRow == null)
        return;
      if (taxpayerRow != null)
      {
        if (taxpayerRow.AK > 0.01)
        {
          string fieldMessage = DER.Z(17451);
          string noCodeMessage = DER.Z(17554);
          string invalidCodeMessage = DER.Z(17631);
          // When NGR.D equals YGR.Z, all three message templates switch to an alternate set.
          // fieldMessage is formatted with a label taken from DER.Z.
          if (NGR.D == YGR.Z)
          {
            fieldMessage = DER.Z(17716);
            noCodeMessage = DER.Z(17815);
            invalidCodeMessage = DER.Z(17908);
          }
          // One message covers four fields together: C, R and D must be non-empty and W must be
          // exactly six characters. Any failure, or any paired check that returns true, adds this
          // same message once.
          if (taxpayerRow.UK() || taxpayerRow.C.Length == 0 || (taxpayerRow.XZ() || taxpayerRow.R.Length == 0 || (taxpayerRow.BZ() || taxpayerRow.D.Length == 0 || (taxpayerRow.DZ() || taxpayerRow.W.Length != 6))))
            messages.Add(string.Format(fieldMessage, DER.Z(18025)));
          // M must be exactly four characters long.
          if (taxpayerRow.YZ() || taxpayerRow.M.Length != 4)
            messages.Add(string.Format(fieldMessage, DER.Z(18032)));
          // The message is added only when none of A, S, N, L and U is both present (paired check
          // false) and accepted by XV. A single acceptable field is enough to pass.
          if ((taxpayerRow.WZ() || !this.XV(taxpayerRow.A)) && (taxpayerRow.MZ() || !this.XV(taxpayerRow.S)) && (taxpayerRow.AZ() || !this.XV(taxpayerRow.N)) && (taxpayerRow.SZ() || !this.XV(taxpayerRow.L)) && (taxpayerRow.TZ() || !this.XV(taxpayerRow.U)))
            messages.Add(string.Format(fieldMessage, DER.Z(18039)));
          // noCompleteExpense stays true until some row has D and L, JZ false, and both U and V
          // positive. noCode stays true until any of the six codes is non-empty. invalidCode keeps
          // only the last failing code, so with several bad codes just the last one in table and
          // field order is reported.
          bool noCompleteExpense = true;
          bool noCode = true;
          bool allCodesValid = true;
          string invalidCode = "";
          foreach (DataRow dataRow in this.CD.TP1029_LR1.Rows)
          {
            ZenleRex.TaxEngine2014.TaxQCDataRep.OKR expenseRow = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.OKR;
            // Only rows with B under 10 belong to the taxpayer side.
            if (expenseRow.B < 10)
            {
              if (!expenseRow.DZ() && expenseRow.D.Length != 0 && (!expenseRow.NZ() && expenseRow.L.Length != 0 && !expenseRow.JZ()) && (expenseRow.U > 0.0 && !expenseRow.VZ() && expenseRow.V > 0.0))
                noCompleteExpense = false;
              if (!expenseRow.KB() && expenseRow.XK.Length > 0)
              {
                noCode = false;
                if (!this.VDK(expenseRow.XK))
                {
                  allCodesValid = false;
                  invalidCode = expenseRow.XK;
                }
              }
              if (!expenseRow.BB() && expenseRow.KK.Length > 0)
              {
                noCode = false;
                if (!this.VDK(expenseRow.KK))
                {
                  allCodesValid = false;
                  invalidCode = expenseRow.KK;
                }
              }
              if (!expenseRow.CB() && expenseRow.ZK.Length > 0)
              {
                noCode = false;
                if (!this.VDK(expenseRow.ZK))
                {
                  allCodesValid = false;
                  invalidCode = expenseRow.ZK;
                }
              }
              if (!expenseRow.DB() && expenseRow.BK.Length > 0)
              {
                noCode = false;
                if (!this.VDK(expenseRow.BK))
                {
                  allCodesValid = false;
                  invalidCode = expenseRow.BK;
                }
              }
              if (!expenseRow.YB() && expenseRow.QK.Length > 0)
              {
                noCode = false;
                if (!this.VDK(expenseRow.QK))
                {
                  allCodesValid = false;
                  invalidCode = expenseRow.QK;
                }
              }
              if (!expenseRow.WB() && expenseRow.CK.Length > 0)
              {
                noCode = false;
                if (!this.VDK(expenseRow.CK))
                {
                  allCodesValid = false;
                  invalidCode = expenseRow.CK;
                }
              }
            }
          }
          // Up to three messages follow from the scan, and the invalid-code message is formatted
          // with the offending code.
          if (noCompleteExpense)
            messages.Add(string.Format(fieldMessage, DER.Z(18046)));
          if (noCode)
            messages.Add(noCodeMessage);
          if (!allCodesValid)
            messages.Add(string.Format(invalidCodeMessage, invalidCode));
        }
      }
      // The spouse checks repeat the taxpayer checks with their own templates. Under YGR.Z, the
      // no-code and invalid-code templates are the same ones the taxpayer branch uses.
      if (spouseRow != null && spouseRow.AK > 0.01)
      {
        string fieldMessage = DER.Z(18053);
        string noCodeMessage = DER.Z(18156);
        string invalidCodeMessage = DER.Z(18233);
        if (NGR.D == YGR.Z)
        {
          fieldMessage = DER.Z(18318);
          noCodeMessage = DER.Z(17815);
          invalidCodeMessage = DER.Z(17908);
        }
        if (spouseRow.UK() || spouseRow.C.Length == 0 || (spouseRow.XZ() || spouseRow.R.Length == 0 || (spouseRow.BZ() || spouseRow.D.Length == 0 || (spouseRow.DZ() || spouseRow.W.Length != 6))))
          messages.Add(string.Format(fieldMessage, DER.Z(18025)));
        if (spouseRow.YZ() || spouseRow.M.Length != 4)
          messages.Add(string.Format(fieldMessage, DER.Z(18032)));
        if ((spouseRow.WZ() || !this.XV(spouseRow.A)) && (spouseRow.MZ() || !this.XV(spouseRow.S)) && (spouseRow.AZ() || !this.XV(spouseRow.N)) && (spouseRow.SZ() || !this.XV(spouseRow.L)) && (spouseRow.TZ() || !this.XV(spouseRow.U)))
          messages.Add(string.Format(fieldMessage, DER.Z(18039)));
        bool noCompleteExpense = true;
        bool noCode = true;
        bool allCodesValid = true;
        string invalidCode = "";
        foreach (DataRow dataRow in this.CD.TP1029_LR1.Rows)
        {
          ZenleRex.TaxEngine2014.TaxQCDataRep.OKR expenseRow = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.OKR;
          // Only rows with B of 10 or more belong to the spouse side.
          if (expenseRow.B >= 10)
          {
            if (!expenseRow.DZ() && expenseRow.D.Length != 0 && (!expenseRow.NZ() && expenseRow.L.Length != 0 && !expenseRow.JZ()) && (expenseRow.U > 0.0 && !expenseRow.VZ() && expenseRow.V > 0.0))
              noCompleteExpense = false;
            if (!expenseRow.KB() && expenseRow.XK.Length > 0)
            {
              noCode = false;
              if (!this.VDK(expenseRow.XK))
              {
                allCodesValid = false;
                invalidCode = expenseRow.XK;
              }
            }
            if (!expenseRow.BB() && expenseRow.KK.Length > 0)
            {
              noCode = false;
              if (!this.VDK(expenseRow.KK))
              {
                allCodesValid = false;
                invalidCode = expenseRow.KK;
              }
            }
            if (!expenseRow.CB() && expenseRow.ZK.Length > 0)
            {
              noCode = false;
              if (!this.VDK(expenseRow.ZK))
              {
                allCodesValid = false;
                invalidCode = expenseRow.ZK;
              }
            }
            if (!expenseRow.DB() && expenseRow.BK.Length > 0)
            {
              noCode = false;
              if (!this.VDK(expenseRow.BK))
              {
                allCodesValid = false;
                invalidCode = expenseRow.BK;
              }
            }
            if (!expenseRow.YB() && expenseRow.QK.Length > 0)
            {
              noCode = false;
              if (!this.VDK(expenseRow.QK))
              {
                allCodesValid = false;
                invalidCode = expenseRow.QK;
              }
            }
            if (!expenseRow.WB() && expenseRow.CK.Length > 0)
            {
              noCode = false;
              if (!this.VDK(expenseRow.CK))
              {
                allCodesValid = false;
                invalidCode = expenseRow.CK;
              }
            }
          }
        }
        if (noCompleteExpense)
          messages.Add(string.Format(fieldMessage, DER.Z(18046)));
        if (noCode)
          messages.Add(noCodeMessage);
        if (!allCodesValid)
          messages.Add(string.Format(invalidCodeMessage, invalidCode));
      }
      // Any row whose L is eight characters and starts with neither RMR.B nor the text of RMR.Z +
      // 1 adds a message, so each offending row adds its own copy. An L of any other length is not
      // checked here.
      foreach (DataRow dataRow in this.CD.TP1029_LR1.Rows)
      {
        ZenleRex.TaxEngine2014.TaxQCDataRep.OKR expenseRow = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.OKR;
        if (!expenseRow.NZ() && expenseRow.L.Length == 8 && !expenseRow.L.StartsWith(RMR.B) && !expenseRow.L.StartsWith(Convert.ToString(RMR.Z + 1)))
          messages.Add(NGR.D == YGR.X ? DER.Z(18661) : DER.Z(18417));
      }
    }

    /// <summary>
    /// Accepts a code of at most three characters in two cases: its first character is one of three
    /// prefixes and the rest parses as an int, or it equals one of three whole codes. Callers pass
    /// only non-empty strings, so Substring(0, 1) always has a character to take. A one-character
    /// code that is only a prefix leaves an empty remainder, which TryParse rejects, so it passes
    /// only if it matches a whole code.
    /// </summary>
    private bool VDK(string code)
    {
      if (code.Length > 3)
        return false;
      string prefix = code.Substring(0, 1);
      if (prefix == DER.Z(307) || prefix == DER.Z(18859) || prefix == DER.Z(6691))
      {
        int result;
        // The part after the prefix must parse as an integer; otherwise the code is checked
        // against the three word codes below.
        if (int.TryParse(code.Substring(1), out result))
          return true;
      }
      if (code == DER.Z(18862) || code == DER.Z(18865) || code == DER.Z(18868))
        return true;
      return false;
    }

    /// <summary>
    /// K of 0 runs the HJ/TJ test without an index, and K of 1 runs it with index 10; any other K
    /// leaves the result false. BFK runs only when the test is true. Both JQ calls afterward run in
    /// every case, writing the same value under key DER.Z(17390) for the plain entry and for index
    /// 10.
    /// </summary>
    public bool XFK(int K)
    {
      bool flag = false;
      if (K == 0)
        flag = this.TJ(this.HJ(this.CD.TP1029_ER, DER.Z(18871)));
      else if (K == 1)
        flag = this.TJ(this.HJ(this.CD.TP1029_ER, DER.Z(18871), 10));
      if (flag)
        this.BFK();
      L.JQ(this.CD.TP1029_ER, DER.Z(17390), (object) DER.Z(1097));
      L.JQ(this.CD.TP1029_ER, DER.Z(17390), 10, (object) DER.Z(1097));
      return flag;
    }

    /// <summary>
    /// Returns true at the first TP1029_ER1 row that passes any of three band tests, and false
    /// otherwise, including for an empty table. K of 0 uses the B bands 2–5, 5–9 and 7–9, while any
    /// other K uses 12–15, 15–19 and 17–19. Example: with K = 1, B = 16 and V = 3.0, the first band
    /// fails on B, the second passes on V, and the method returns true.
    /// </summary>
    public bool KFK(int K)
    {
      int low = 0;
      int high = 0;
      foreach (DataRow dataRow in this.CD.TP1029_ER1.Rows)
      {
        // The bounds are reset at the top of each row because the later tests overwrite them.
        if (K == 0)
        {
          low = 2;
          high = 5;
        }
        else
        {
          low = 12;
          high = 15;
        }
        ZenleRex.TaxEngine2014.TaxQCDataRep.FKR expenseRow = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.FKR;
        if (expenseRow.B >= low && expenseRow.B <= high && !expenseRow.XZ() && expenseRow.Q.Length > 0 && !expenseRow.BZ() && expenseRow.C.Length > 0)
          return true;
        if (K == 0)
        {
          low = 5;
          high = 9;
        }
        else
        {
          low = 15;
          high = 19;
        }
        if (expenseRow.B >= low && expenseRow.B <= high && (expenseRow.U > 0.0 || expenseRow.V > 0.0))
          return true;
        if (K == 0)
        {
          low = 7;
          high = 9;
        }
        else
        {
          low = 17;
          high = 19;
        }
        if (expenseRow.B >= low && expenseRow.B <= high && (expenseRow.GK > 0.0 || expenseRow.MK > 0.0))
          return true;
      }
      return false;
    }

    /// <summary>
    /// Recomputes the credit for the B==0 and B==10 rows of TP1029_ER from the TP1029_ER1 expenses,
    /// storing each intermediate value in the row's own fields. It returns the sum of JK over the
    /// rows it found, or 0.0 when neither row is found.
    /// </summary>
    private double ZFK()
    {
      ZenleRex.TaxEngine2014.TaxQCDataRep.DKR taxpayerRow = null;
      ZenleRex.TaxEngine2014.TaxQCDataRep.DKR spouseRow = null;
      foreach (DataRow dataRow in this.CD.TP1029_ER.Rows)
      {
        ZenleRex.TaxEngine2014.TaxQCDataRep.DKR creditRow = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.DKR;
        if (creditRow.B == 0)
          taxpayerRow = creditRow;
        if (creditRow.B == 10)
          spouseRow = creditRow;
      }
      // For each missing row, JQ is called with 1.0 for index 0 or 10. The table is then scanned
      // again, so any row present after those calls is used below.
      if (taxpayerRow == null)
        L.JQ(DER.Z(18880), DER.Z(17420), 0, (object) 1.0);
      if (spouseRow == null)
        L.JQ(DER.Z(18880), DER.Z(17420), 10, (object) 1.0);
      if (taxpayerRow == null || spouseRow == null)
      {
        foreach (DataRow dataRow in this.CD.TP1029_ER.Rows)
        {
          ZenleRex.TaxEngine2014.TaxQCDataRep.DKR creditRow = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.DKR;
          if (creditRow.B == 0)
            taxpayerRow = creditRow;
          if (creditRow.B == 10)
            spouseRow = creditRow;
        }
      }
      double taxpayerExpenses = 0.0;
      double total = 0.0;
      if (taxpayerRow != null)
      {
        // FK and EK are overwritten with fixed amounts on every call, so values set elsewhere do
        // not survive.
        taxpayerRow.FK = 2500.0;
        taxpayerRow.EK = 10000.0;
        // CK is the sum of V and MK over rows with B under 10. Example: rows with B=0 (V=1200,
        // MK=300) and B=3 (V=500, MK=0) give 2000, while a B=10 row is left for the spouse.
        foreach (DataRow dataRow in this.CD.TP1029_ER1.Rows)
        {
          ZenleRex.TaxEngine2014.TaxQCDataRep.FKR expenseRow = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.FKR;
          if (expenseRow.B < 10)
          {
            taxpayerExpenses += expenseRow.V;
            taxpayerExpenses += expenseRow.MK;
          }
        }
        taxpayerRow.CK = taxpayerExpenses;
        taxpayerRow.DK = this.PU(taxpayerRow.CK, taxpayerRow.RK);
        taxpayerRow.WK = this.PU(taxpayerRow.FK, taxpayerRow.YK);
        // Each step feeds the next: CK and RK give DK, FK and YK give WK, those two give GK, and
        // LU with 0.2 gives MK. These assignments must stay in this order.
        taxpayerRow.GK = this.PU(taxpayerRow.DK, taxpayerRow.WK);
        taxpayerRow.MK = this.LU(taxpayerRow.GK, 0.2);
        // The taxpayer adds AK and HK here, and the spouse branch below does the same.
        taxpayerRow.IK = taxpayerRow.AK + taxpayerRow.HK;
        taxpayerRow.TK = this.PU(taxpayerRow.EK, taxpayerRow.IK);
        // PK is MK capped at TK, so it never exceeds TK. JK then comes from PK and NK, and JK is
        // what gets added to the total.
        taxpayerRow.PK = taxpayerRow.MK;
        if (taxpayerRow.PK > taxpayerRow.TK)
          taxpayerRow.PK = taxpayerRow.TK;
        taxpayerRow.JK = this.PU(taxpayerRow.PK, taxpayerRow.NK);
        total += taxpayerRow.JK;
      }
      // The spouse side repeats the same steps using the rows with B of 10 or more.
      double spouseExpenses = 0.0;
      if (spouseRow != null)
      {
        spouseRow.FK = 2500.0;
        spouseRow.EK = 10000.0;
        foreach (DataRow dataRow in this.CD.TP1029_ER1.Rows)
        {
          ZenleRex.TaxEngine2014.TaxQCDataRep.FKR expenseRow = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.FKR;
          if (expenseRow.B >= 10)
          {
            spouseExpenses += expenseRow.V;
            spouseExpenses += expenseRow.MK;
          }
        }
        spouseRow.CK = spouseExpenses;
        spouseRow.DK = this.PU(spouseRow.CK, spouseRow.RK);
        spouseRow.WK = this.PU(spouseRow.FK, spouseRow.YK);
        spouseRow.GK = this.PU(spouseRow.DK, spouseRow.WK);
        spouseRow.MK = this.LU(spouseRow.GK, 0.2);
        spouseRow.IK = spouseRow.AK + spouseRow.HK;
        spouseRow.TK = this.PU(spouseRow.EK, spouseRow.IK);
        spouseRow.PK = spouseRow.MK;
        if (spouseRow.PK > spouseRow.TK)
          spouseRow.PK = spouseRow.TK;
        spouseRow.JK = this.PU(spouseRow.PK, spouseRow.NK);
        total += spouseRow.JK;
      }
      return total;
    }

    /// <summary>
    /// Splits long text into two parts for each TP1029_ER1 row: D into O and W, and RK into DK and
    /// FK. Text under 20 characters goes wholly into the first part and empties the second. Longer
    /// text puts its first 20 characters in the first part and at most the next 17 in the second,
    /// dropping the rest. Example: a 45-character D gives an O of 20, a W of 17, and 8 characters
    /// dropped. Any exception ends the loop silently, so earlier rows stay updated and later rows
    /// are left untouched.
    /// </summary>
    private void BFK()
    {
      try
      {
        foreach (DataRow dataRow in this.CD.TP1029_ER1.Rows)
        {
          ZenleRex.TaxEngine2014.TaxQCDataRep.FKR expenseRow = dataRow as ZenleRex.TaxEngine2014.TaxQCDataRep.FKR;
          // When the paired check is true or D is empty, O and W keep whatever values they already
          // had.
          if (!expenseRow.DZ())
          {
            if (expenseRow.D.Length != 0)
            {
              if (expenseRow.D.Length < 20)
              {
                expenseRow.O = expenseRow.D;
                expenseRow.W = string.Empty;
              }
              else
              {
                expenseRow.O = expenseRow.D.Substring(0, 20);
                expenseRow.W = expenseRow.D.Substring(20);
                if (expenseRow.W.Length > 17)
                  expenseRow.W = expenseRow.W.Substring(0, 17);
              }
            }
          }
          if (!expenseRow.EB() && expenseRow.RK.Length != 0)
          {
            if (expenseRow.RK.Length < 20)
            {
              expenseRow.DK = expenseRow.RK;
              expenseRow.FK = string.Empty;
            }
            else
            {
              expenseRow.DK = expenseRow.RK.Substring(0, 20);
              expenseRow.FK = expenseRow.RK.Substring(20);
              if (expenseRow.FK.Length > 17)
                expenseRow.FK = expenseRow.FK.Substring(0, 17);
            }
          }
        }
      }
      catch (Exception)
      {
      }
    }
  }
}
