using System;
using System.Collections.Specialized;
using System.IO;
using ZenleRex.TaxEngine2014.CRAXML;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// The per-form NETFILE hooks every processor can override, and the filer facts (age,
    /// marital status) the netfile checks read.
    /// </summary>
    public abstract partial class TaxFormProcessor
    {
        /// <summary>The return's data set, so TaxDataRep.Table.Column reads the live tables.</summary>
        protected TaxDataRep TaxDataRep
        {
            get { return engMgr.DataCache; }
        }

        private bool isMariedNo5522;
        private bool isMaried;

        /// <summary>
        /// Derived processors must override this; the base getter always throws, so a form that
        /// does not supply its province code cannot be compared with one.
        /// </summary>
        public virtual string ProvSymbol
        {
            get { throw new ApplicationException(global::A.FI.M(7836)); }
        }

        /// <summary>Derived processors must override this; the base getter always throws.</summary>
        protected virtual string ProvNetfile
        {
            get { throw new ApplicationException(global::A.FI.M(7749)); }
        }

        /// <summary>True when this form adds records to the NETFILE transmission.</summary>
        public virtual bool HasSFDRecords
        {
            get { return false; }
        }

        /// <summary>Indexed forms tell whether their row idx adds a record; false unless overridden.</summary>
        protected virtual bool T5013HasSFDRecords(int rowIdx)
        {
            return false;
        }

        protected virtual StringCollection NetfileErrors
        {
            get { return new StringCollection(); }
        }

        protected virtual StringCollection NetfileWarnings
        {
            get { return new StringCollection(); }
        }

        protected virtual StringCollection NetfileQCErrors
        {
            get { return new StringCollection(); }
        }

        public virtual StringCollection NetfileQCWarnings
        {
            get { return new StringCollection(); }
        }

        protected virtual bool PromptForSPUCCB
        {
            get { return false; }
        }

        /// <summary>
        /// Per-row writer hook. The base version writes nothing and returns 0; an override must
        /// return the updated segment count, not just the segments it added.
        /// </summary>
        protected virtual int GenerateT5013NetfileSFD(int id, StreamWriter outStream, int segCount, int nextSFDId)
        {
            return 0;
        }

        protected virtual void GenerateXMLT5013NetfileSFD(SelectedFinancialDataType selectedFinancialData, int id)
        {
        }

        protected virtual string GenerateT5013BarCode(int id)
        {
            return "";
        }

        public virtual int GenerateNetfileSFD(StreamWriter outStream, int segCount, int nextSFDId)
        {
            throw new ApplicationException(global::A.FI.M(7897));
        }

        public virtual void GenerateXMLNetfileSFD(SelectedFinancialDataType selectedFinancialData, int id)
        {
            throw new ApplicationException(global::A.FI.M(7897));
        }

        public virtual int GenerateNetfileSFD(StreamWriter outStream, bool isForMRQ, int segCount, int nextSFDId)
        {
            throw new ApplicationException(global::A.FI.M(7897));
        }

        public virtual string ProcessForm(string tabName, string colName)
        {
            return ProcessForm();
        }

        /// <summary>
        /// Whole-year difference between the tax year and the year of birth; the rest of the date
        /// is ignored. Future years and unparsable text give 0.
        /// </summary>
        public int UserAge()
        {
            try
            {
                int years = TaxEngineManager.TAX_YEAR - Convert.ToInt32(userInfo.DateOfBirth.Substring(0, 4));
                if (years < 0)
                    return 0;
                return years;
            }
            catch (Exception)
            {
            }
            return 0;
        }

        /// <summary>Same as UserAge for the spouse; any length other than 8 gives 0.</summary>
        public int SpouseAge()
        {
            try
            {
                string date = userInfo.SpouseDateOfBirth;
                if (date.Length != 8)
                    return 0;
                int years = TaxEngineManager.TAX_YEAR - Convert.ToInt32(date.Substring(0, 4));
                if (years < 0)
                    return 0;
                return years;
            }
            catch (Exception)
            {
            }
            return 0;
        }

        /// <summary>Married or common-law by status, set by InitMarriedStatus.</summary>
        public bool IsMariedNo5522
        {
            get { return isMariedNo5522; }
        }

        /// <summary>Married by status, or spouse information given on line 5522.</summary>
        public bool IsMaried
        {
            get { return isMaried; }
        }

        /// <summary>
        /// IsMariedNo5522 must be set before IsMaried, because IsMaried is true whenever it is.
        /// </summary>
        protected void InitMarriedStatus()
        {
            isMariedNo5522 = userInfo.MaritalStatus.Equals(TaxEngineManager.meritalMarriedString) || userInfo.MaritalStatus.Equals(TaxEngineManager.meritalCommonLawString);
            isMaried = isMariedNo5522 || GetString(Netfile, global::A.FI.M(1040)).Equals(global::A.FI.M(390));
        }
            /// <summary>True when any gross self-employment income line (135 to 143) is non-zero.</summary>
        public bool HasSelfEmployment
        {
            get
            {
                return Nzero(userIncome.Line135) || Nzero(userIncome.Line137) || Nzero(userIncome.Line139)
                    || Nzero(userIncome.Line141) || Nzero(userIncome.Line143);
            }
        }

        /// <summary>True when line 122 or any net self-employment income line is non-zero.</summary>
        public bool HasSelfEmploymentN
        {
            get
            {
                return Nzero(userIncome.Line122) || Nzero(userIncome.Line135N) || Nzero(userIncome.Line137N)
                    || Nzero(userIncome.Line139N) || Nzero(userIncome.Line141N) || Nzero(userIncome.Line143N);
            }
        }

        /// <summary>The province code of a province name, as the manager reads it.</summary>
        protected string ProvicialSymbol(string code)
        {
            return engMgr.ProvicialSymbol(code);
        }

        /// <summary>Writes the federal NETFILE transmission (the CRA XML file).</summary>
        public void GenNetFile(string fileName, NetfileProgress progress)
        {
            GenXMLNetFile(fileName, progress);
        }

        /// <summary>Only the Quebec processor writes a Quebec NETFILE file.</summary>
        public virtual void GenQCNetFile(string fileName, NetfileProgress progress, bool forPrint)
        {
            throw new Exception(global::A.FI.M(7055));
        }

        public StringCollection ValidateForNetfile()
        {
            return ValidateForNetfile(false);
        }

        /// <summary>
        /// Reasons this return cannot be filed electronically: a SIN that is not nine digits, a
        /// departure date, the listed slip amount, more than one of the three rejection amounts,
        /// and the deceased and bankrupt cases (NETFILE and EFILE differ).
        /// </summary>
        public StringCollection EligibleForNetfile(bool forQC)
        {
            StringCollection messages = new StringCollection();
            string number = userInfo.SIN.ToString();
            // An 8-digit number with one of the two prefixes gets one character prepended before
            // the check for 9 characters.
            if (number.Length == 8)
            {
                if (number.StartsWith(global::A.FI.M(366)) || number.StartsWith(global::A.FI.M(372)))
                {
                    number = global::A.FI.M(100) + number;
                }
            }
            if (number.Length != 9)
            {
                messages.Add(TaxEngineNLS.ErrorMessage(MSGID.SIN_ZERO));
            }
            if (GetString("RC269", global::A.FI.M(7583)).Length > 0)
            {
                messages.Add(TaxEngineNLS.ErrorMessage(MSGID.LEFT_CANADA));
            }
            if (Nzero(GetMultiValue(global::A.FI.M(29), global::A.FI.M(7610))))
            {
                messages.Add(TaxEngineNLS.ErrorMessage(MSGID.CAIS_ERROR));
            }
            int count = 0;
            if (Nzero(GetValue(global::A.FI.M(7627), global::A.FI.M(7638))))
            {
                count++;
            }
            if (Nzero(GetValue(global::A.FI.M(7649), global::A.FI.M(7660))))
            {
                count++;
            }
            if (Nzero(GetValue("RC269", global::A.FI.M(7686))))
            {
                count++;
            }
            // A message is added only when more than one of the three amounts is positive.
            if (count > 1)
            {
                messages.Add(TaxEngineNLS.ErrorMessage(MSGID.RC267_RC268_RC269));
            }
            if (TaxApplication.IsProductVersionNetfile)
            {
                if (engMgr.IsDeceased && !forQC)
                {
                    messages.Add(TaxEngineNLS.ErrorMessage(MSGID.NETFILE_DEAD));
                }
                if (engMgr.IsBankrupt)
                {
                    messages.Add(TaxEngineNLS.ErrorMessage(MSGID.NETFILE_BANKRUP));
                }
            }
            else
            {
                if (engMgr.IsDeceased)
                {
                    if (engMgr.IsBankrupt)
                    {
                        messages.Add(TaxEngineNLS.ErrorMessage(MSGID.EFILE_DEAD_BANKRUP));
                    }
                }
                if (engMgr.IsBankrupt)
                {
                    // The date text must hold at least 8 digits, or Convert and Substring throw.
                    string dateText = GetString("RC269", global::A.FI.M(7695));
                    int month = Convert.ToInt32(dateText.Substring(4, 2));
                    int day = Convert.ToInt32(dateText.Substring(6, 2));
                    if (month == 1 && day == 1)
                    {
                        messages.Add(TaxEngineNLS.ErrorMessage(MSGID.EFILE_BANKRUP_JAN1));
                    }
                }
            }
            return messages;
        }

        /// <summary>
        /// 1-based position of the dependant with this first and last name, counting only
        /// dependants that have both; 0 when none matches.
        /// </summary>
        protected int FindT778Index(string firstName, string lastName)
        {
            int index = 1;
            foreach (System.Data.DataRow row in engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow dependant = row as TaxDataRep.DependantRow;
                if (row != null)
                {
                    if (!dependant.IslnameNull() && !dependant.IsfnameNull())
                    {
                        if (firstName.Equals(dependant.fname))
                        {
                            if (lastName.Equals(dependant.lname))
                            {
                                return index;
                            }
                        }
                        index++;
                    }
                }
            }
            return 0;
        }
    }
}
