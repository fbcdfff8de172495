/*
 * Builds a Quebec TP1D electronic return as XML and saves it to a file. A typed object tree is
 * filled first: a TP1D root with a Transmission node and a Declaration node holding the form data.
 * The financial-information and spouse subtrees are serialized into an XmlDocument, passed through
 * the helper calls that take that document, and then deserialized back into the tree. Dependant
 * arrays are added next, and the whole root is serialized, cleaned, validated and written out.
 * Side effects outside the file are the engMgr table-exclusion list, which is cleared in the
 * finally block, the DCN_Number field for NETFILE products, and YP.Line52N for married filers.
 */
using System;
using System.Text;
using System.IO;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using A;
using ZenleRex.TaxEngine2014.MRQXML;

namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// QuebecTaxProc2014 Class
    /// </summary>
    public partial class QuebecTaxProcessor : ProvincialTaxProcessor
    {
        /// <summary>
        /// Writes the return to filePath and reports through progress. validateOnly only controls
        /// whether unneeded schedule tables are excluded in engMgr. The XML is still built,
        /// validated and saved when it is true. A validation failure throws before the file is
        /// opened, so no output is written in that case.
        /// </summary>
        private void WriteTP1DNetfile(string filePath, NetfileProgress progress, bool validateOnly) 
        {
            // The try/finally undoes the ExcludeTable calls made below, even when building or
            // validation throws. Both the exclusions and the clearing are gated on !validateOnly,
            // so a validate-only run leaves the exclusion list untouched.
            try 
            {
                XmlDocument doc;
                QCNetfileDS ds = DS;
                // Takes "49" for NETFILE and "83" otherwise. It is later converted with
                // Convert.ToByte into NoAutorLogcl, and both literals fit in a byte.
                string QCPrepNo_Bal = TaxApplication.ProductVersion == ProductVersionType.NETFILE ? "49" : "83";
                string spouseSIN = string.Empty;
                // Despite its name, spouseSIN first holds the filer's own SIN, which goes to TP11.
                // An 8-digit number gets a leading zero to make 9 digits, e.g. 12345678 becomes
                // "012345678". The variable is reused for the real spouse SIN in the married
                // section.
                spouseSIN = userInfo.SIN.ToString();
                if (spouseSIN.Length == 8)
                    spouseSIN = "0" + spouseSIN;
                // The date and time come from two separate DateTime.Now reads. DateCreatDecl is
                // reused for both the transmission date and the declaration creation date.
                string DateCreatDecl = DateTime.Now.ToString("yyyy-MM-dd");
                string TransmTime = DateTime.Now.ToString("HH:mm:ss");
                string ConvenorID = TaxApplication.ProductVersion == ProductVersionType.NETFILE ? "Example Tax Systems Inc." : "Systèmes fiscaux Exemple inc.";
                // Next_QC_ISA is read once here, and the value becomes the transmission number
                // NoTransm.
                string NoLog = Next_QC_ISA;
                // The sequence number 1 is written as "0001" after PadLeft(4, '0').
                ushort NoSeqDecl = 1;
                string online = A.FI.M(19261);

                // For NETFILE, the post-increment takes the current DCN_Number and then advances
                // the field. For example, 41 gives "241" and leaves the field at 42, so each
                // NETFILE call consumes one number.
                string DCN = "";
                if (TaxApplication.ProductVersion != ProductVersionType.NETFILE)
                    DCN = TaxApplication.QCPreparerNumber + TaxApplication.DCN_Number2;
                else
                    DCN = "2" + (this.DCN_Number++).ToString();

                #region MRQXML.TP1D

                // TP1DRoot is the object serialized as the full document near the end. Everything
                // attached to it by reference before that point ends up in the file.
                TP1D TP1DRoot = new TP1D();

                //Declaration
                TP1DDeclaration DeclarationNode = new TP1DDeclaration();

                #region Transmission Node

                TP1DTransmission Transmission = new TP1DTransmission();
                Transmission.IndProd = TP1DTransmissionIndProd.P;

                // NETFILE products send fixed sender identifiers. Other products use the preparer
                // number for both NoEmet and AdrEmet through the chained assignment.
                if (TaxApplication.ProductVersion == ProductVersionType.NETFILE)
                {
                    Transmission.AdrEmet = "GRBELECTRO@FISCALITE.GOUV.QC.CA";
                    Transmission.NoEmet = "GRBELECTRO@FISCALITE.GOUV.QC.CA";
                }
                else
                {
                    Transmission.NoEmet = Transmission.AdrEmet = TaxApplication.QCPreparerNumber;
                }

                // A single default recipient is set first. For non-NETFILE products it is replaced
                // by a semicolon-separated list of two recipients.
                Transmission.AdrRQ = "jane.doe@revenuquebec.ca";
                if (TaxApplication.ProductVersion != ProductVersionType.NETFILE)
                {
                    Transmission.AdrRQ = "revenuquebec@revenuquebec.ca;TE@revenuquebec.ca";
                }

                Transmission.DateTransm = DateCreatDecl;

                Transmission.NoTransm = NoLog;
                Transmission.HeureTransm = TransmTime;
                #endregion
                //Add Declaration and Transmission Nodes to TP1D Root
                DeclarationNode.noSeqDecl = Convert.ToString(NoSeqDecl).PadLeft(4, '0');
                // The Declaration node is attached before it is filled. Because it is attached by
                // reference, the InfoDeclaration and form data set on DeclarationNode afterwards
                // still appear under TP1DRoot.
                TP1DRoot.Declaration = DeclarationNode;
                TP1DRoot.Transmission = Transmission;

                #region InfoDeclaration Node
                DeclarationNode.InfoDeclaration = new TP1DDeclarationInfoDeclaration();
                DeclarationNode.InfoDeclaration.DateCreatDecl = DateCreatDecl;
                DeclarationNode.InfoDeclaration.NoControleDecl = new TP1DDeclarationInfoDeclarationNoControleDecl();
                if (TaxApplication.ProductVersion != ProductVersionType.NETFILE)
                {
                    DeclarationNode.InfoDeclaration.NoControleDecl.NoPrep = TaxApplication.QCPreparerNumber;
                }
                else
                {
                    // NETFILE uses the fixed preparer value "2", matching the "2" prefix used for
                    // the NETFILE DCN above.
                    DeclarationNode.InfoDeclaration.NoControleDecl.NoPrep = "2";
                }
                // DCN_Number2 is zero-padded on the left to 8 characters, e.g. "1234" becomes
                // "00001234". PadLeft does not shorten longer values.
                DeclarationNode.InfoDeclaration.NoControleDecl.NoReper = TaxApplication.DCN_Number2.PadLeft(8, '0');
                // The software identifier is the convenor name chosen by product version, followed
                // directly by the string in online.
                DeclarationNode.InfoDeclaration.NoLogcl = ConvenorID + online;
                DeclarationNode.InfoDeclaration.NoSerieLogcl = StatementId;
                DeclarationNode.InfoDeclaration.NoAutorLogcl = Convert.ToByte(QCPrepNo_Bal);
                #endregion
                DeclarationNode.Formulaire_TP1D = new TP1DDeclarationFormulaire_TP1D();
                DeclarationNode.Formulaire_TP1D.TP1D_Particulier = new TP1DDeclarationFormulaire_TP1DTP1D_Particulier();

                #region Add Required Fields
                if (TaxApplication.ProductVersion == ProductVersionType.NETFILE)
                {
                    // An email is sent only when it is 7 to 69 characters long. Shorter or longer
                    // values are left out, not truncated.
                    if (!YP.IsemailNull() && YP.email.Length > 6 && YP.email.Length < 70)
                        DeclarationNode.InfoDeclaration.AdrCourriel = YP.email;
                    // TP550 and TP551 are flagged only when the matching row column holds exactly
                    // "1". A null column is checked first, so it does not throw.
                    if ((!(YP.IsL550Null())) && (YP.L550.Equals("1")))
                    {
                        DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP550 = A.FI.M(366);
                    }
                    if ((!(YP.IsL551Null())) && (YP.L551.Equals("1")))
                    {
                        DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP551 = A.FI.M(366);
                    }
                }
                if (TaxApplication.ProductVersion != ProductVersionType.NETFILE)
                {
                    TaxDataRep.EfileInfoRow efileInfo = engMgr.DataCache.EfileInfo.Rows[0] as TaxDataRep.EfileInfoRow;
                    // TP1815 is sent only for non-NETFILE products, using the same "1" test as
                    // TP550 and TP551.
                    if ((!(YP.IsL1815Null())) && (YP.L1815.Equals("1")))
                    {
                        DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP1815 = A.FI.M(366);
                    }
                }
                // Both names use the same 2 and 30 arguments to MakeQCValidName.
                DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP1 = MakeQCValidName(userInfo.LastName, 2, 30);
                DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP2 = MakeQCValidName(userInfo.FirstName, 2, 30);
                // TP3 and TP5 are set only when the YP value matches. TP5 is then one of two
                // values, chosen by comparing userInfo.Language.
                if (GetString(YP, A.FI.M(19381)).Equals(A.FI.M(366)))
                {
                    DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP3 = A.FI.M(366);
                    DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP5 = userInfo.Language.Equals(A.FI.M(531)) ? A.FI.M(366) : A.FI.M(369);
                }
                DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP4 = YP.Sex;
                // Dates are converted only when the stored string is exactly 8 characters. Any
                // other length leaves TP6 unset rather than failing inside ToQCDate.
                if (userInfo.DateOfBirth.Length == 8) DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP6 = ToQCDate(userInfo.DateOfBirth);
                if (!userInfo.IsAptNumbNull() && userInfo.AptNumb.Length > 0) DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP701 = userInfo.AptNumb;
                if (!userInfo.IsStreetNumbNull() && userInfo.StreetNumb.Length != 0) DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP702 = userInfo.StreetNumb;
                // Line703 is built from street name, PO box and rural route, in that order. The
                // separator string is appended only after a non-empty street name. PO box and
                // rural route are appended directly, with no separator between them.
                string Line703 = string.Empty;
                if (!userInfo.IsStreetNameNull() && userInfo.StreetName.Length != 0) Line703 = MakeValidAddress(userInfo.StreetName);
                if (Line703.Length != 0) Line703 += A.FI.M(116);
                if (!userInfo.IsPoBoxNull() && userInfo.PoBox.Length != 0) Line703 += MakeValidAddress(userInfo.PoBox);
                if (!userInfo.IsRRNull() && userInfo.RR.Length != 0) Line703 += MakeValidAddress(userInfo.RR);
                // With no street, PO box or route, Line703 holds only the separator. After
                // trimming, it is sent only if it is longer than one character.
                if (Line703.Length == 0) Line703 = A.FI.M(116);
                // The value is cut to 50 characters before trimming. Trailing spaces from the
                // separator therefore count toward the 50 and are removed only afterwards.
                if (Line703.Length > 50) Line703 = Line703.Substring(0, 50);
                Line703 = Line703.Trim();
                if (Line703.Length > 1) DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP703 = Line703;
                DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP801 = MakeQCValidName(userInfo.City, 2, 40);//TP8 is String40; at least 2 chars
                DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP802 = ProvForQC(userInfo.ProvTerr);
                DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP9 = userInfo.PostalCode;
                // TP11 receives the filer's own SIN, padded as described where spouseSIN is first
                // set.
                DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP11 = spouseSIN;
                DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP12 = IsQcMaried ? A.FI.M(369) : A.FI.M(366);
                // The TP13 date is taken from YP.Line13 only when it is non-null and exactly 8
                // characters.
                if ((!(YP.IsLine13Null())) && YP.Line13.Length == 8)
                {
                    DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP13 = ToQCDate(YP.Line13);
                }
                // Home and work phones are sent only when exactly 10 characters long. An 11-digit
                // number or one with punctuation is left out.
                if (!userInfo.IsPhoneHomeNull() && userInfo.PhoneHome.Length == 10) DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP498 = userInfo.PhoneHome;
                if (!userInfo.IsDateOfDeathNull() && userInfo.DateOfDeath.Length == 8) DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP20 = ToQCDate(userInfo.DateOfDeath);
                if (!userInfo.IsPhoneWorkNull() && userInfo.PhoneWork.Length == 10)
                {
                    DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP499 = userInfo.PhoneWork;
                    // An extension is considered only when the work phone was accepted. It must
                    // also parse as an unsigned 32-bit number, so "12a" or "-5" is skipped.
                    if (!userInfo.IsPhExtNull() && userInfo.PhExt.Length != 0)
                    {
                        uint phone_ext;
                        if (UInt32.TryParse(userInfo.PhExt, out phone_ext))
                        {
                            DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP4992 = phone_ext;
                            // XmlSerializer writes the value-type TP4992 only when TP4992Specified
                            // is true. Without this line the parsed extension would be dropped
                            // from the XML.
                            DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP4992Specified = true;
                        }
                    }
                }
                #endregion

                // The reset runs before the table is fetched and passed to
                // SetSupportFieldForTable. NetFileTable is then passed to every OL call in this
                // method.
                ResetSupportFieldSet();
                DataTable NetFileTable = GetFedNetFileTable();
                SetSupportFieldForTable(NetFileTable);

                DeclarationNode.Formulaire_TP1D.TP1D_Particulier.Informations_financieres = new TP1DDeclarationFormulaire_TP1DTP1D_ParticulierInformations_financieres();
                // When Line479 exceeds 2, exactly one of two flags is set. L4811 equal to 1 sets
                // TP4811 plus the TP4813 value; any other L4811 sets TP4812.
                if (YP.Line479 > 2)
                {
                    if (YP.L4811 == 1)
                    {
                        DeclarationNode.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.TP4811 = A.FI.M(366);
                        DeclarationNode.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.TP4813 = Convert.ToString(YP.L4813);
                    }
                    else
                    {
                        DeclarationNode.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.TP4812 = A.FI.M(366);
                    }
                }

                #region Completing Informations_financieres Node

                // TP18 is considered only inside this branch, so it needs a valid 8-character
                // Line18_1 date as well.
                if (!YP.IsLine18_1Null() && YP.Line18_1.Length == 8)
                {
                    DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP1801 = ToQCDate(YP.Line18_1);
                    // Line18 must be a single character other than the excluded value and must
                    // parse as an integer. That means a digit 0 to 9, so Convert.ToByte cannot
                    // overflow.
                    if (!YP.IsLine18Null() && YP.Line18.Length == 1 && !YP.Line18.Equals(A.FI.M(100)))
                    {
                        int tmpline18;
                        byte line18;
                        if (Int32.TryParse(YP.Line18, out tmpline18))
                        {
                            line18 = Convert.ToByte(tmpline18);
                            DeclarationNode.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.TP18 = line18;
                        }
                    }
                }

                // TP1802 is independent of the TP1801 branch and needs only its own 8-character
                // date.
                if (!YP.IsLine18_2Null() && YP.Line18_2.Length == 8)
                    DeclarationNode.Formulaire_TP1D.TP1D_Particulier.TP1802 = ToQCDate(YP.Line18_2);
                #endregion

                #region Serialize Info Financieres
                // From here to the deserialization below, the financial data lives in doc. Values
                // assigned directly to the Informations_financieres object in this span would be
                // overwritten when doc is read back. Any change must go through doc.
                doc = XmlDoc(SerializeObject(DeclarationNode.Formulaire_TP1D.TP1D_Particulier.Informations_financieres));
                #endregion

                #region Completing additional QC Net File Details

                // Line19 is added as a formatted node only when it is non-null and Nzero reports a
                // nonzero value.
                if (!YP.IsLine19Null())
                    if (Nzero(YP.Line19))
                        AddNode(doc, A.FI.M(19388), String.Format(A.FI.M(16064), YP.Line19));


                // Every call in this section receives the same doc, so their changes accumulate in
                // one document before the read-back.
                OL(ds.Imponet, NetFileTable, doc);

                if (IsChecked(A.FI.M(19397), A.FI.M(12139)))
                    OL(ds.LM3M, NetFileTable, doc);


                // Two passes over TP_A_D are used. The first counts rows that have both names and
                // a nonzero Line65, to size the array exactly. The second fills it. Rows missing a
                // first or last name are skipped in both passes, so the counts agree.
                if (RequireSA)
                {
                    OL(ds.AnnexeA, NetFileTable, doc);
                    int RFEntryCount = 0;
                    foreach (DataRow row in VP.TP_A_D.Rows)
                    {
                        TaxQCDataRep.TP_A_DRow itemRow = row as TaxQCDataRep.TP_A_DRow;
                        if (itemRow.IsFnameNull() || string.IsNullOrEmpty(itemRow.Fname))
                            continue;
                        if (itemRow.IsLnameNull() || string.IsNullOrEmpty(itemRow.Lname))
                            continue;
                        if (Nzero(itemRow.Line65))
                            RFEntryCount++;
                    }
                    DeclarationNode.Formulaire_TP1D.TP1D_Frais_scolarite_transferes = new TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_transferes[RFEntryCount];

                    //TP1D_Frais_scolarite_transferes
                    int counter = 0;
                    foreach (DataRow row in VP.TP_A_D.Rows)
                    {
                        TaxQCDataRep.TP_A_DRow itemRow = row as TaxQCDataRep.TP_A_DRow;
                        if (itemRow.IsFnameNull() || string.IsNullOrEmpty(itemRow.Fname))
                            continue;
                        if (itemRow.IsLnameNull() || string.IsNullOrEmpty(itemRow.Lname))
                            continue;
                        // The counter < RFEntryCount guard keeps the write inside the array sized
                        // by the first pass.
                        if (Nzero(itemRow.Line65) && (counter < RFEntryCount))
                        {
                            TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_transferes item = new TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_transferes();
                            item.A60 = itemRow.Lname;
                            item.A61 = itemRow.Fname;
                            // A62 is set only for a nonzero SIN, A63 only for an 8-character date,
                            // and A64 only for a non-empty relation.
                            if (!itemRow.IsCsinNull() && itemRow.Csin != 0L) item.A62 = Convert.ToString(itemRow.Csin);
                            if (!itemRow.IsDobNull() && itemRow.Dob.Length == 8) item.A63 = ToQCDate(itemRow.Dob);
                            if (!itemRow.IsRelNull() && itemRow.Rel.Length != 0) item.A64 = XL(itemRow.Rel);
                            // AddNode returns an object that is cast back to the item type with
                            // as. The returned object, not the original, is what gets stored in
                            // the array.
                            item = AddNode(item, A.FI.M(19410), itemRow.Line65) as TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_transferes;

                            DeclarationNode.Formulaire_TP1D.TP1D_Frais_scolarite_transferes[counter++] = item;
                        }
                    }

                }
                else if (!validateOnly)
                {
                    //exclude A tables
                    engMgr.ExcludeTable(A.FI.M(19417));
                    engMgr.ExcludeTable(A.FI.M(19430));
                    engMgr.ExcludeTable(A.FI.M(19443));
                    engMgr.ExcludeTable(A.FI.M(19456));
                }

                if (RequireSB)
                    OL(ds.AnnexeB, NetFileTable, doc);
                else if (!validateOnly)
                    engMgr.ExcludeTable(A.FI.M(19469));

                if (RequireSC)
                    OL(ds.AnnexeC, NetFileTable, doc);
                else if (!validateOnly)
                    engMgr.ExcludeTable(A.FI.M(14599));

                if (RequireSE)
                {
                    // ClearT691_1_Fields runs before schedule E's data is processed, so that data
                    // is handled after the clear.
                    ClearT691_1_Fields();
                    OL(MMM(ds.AnnexeE), NetFileTable, doc);
                }
                else if (!validateOnly)
                    engMgr.ExcludeTable(A.FI.M(19478));

                if (RequireSD)
                    OL(ds.AnnexeD, NetFileTable, doc);
                else if (!validateOnly)
                    engMgr.ExcludeTable(A.FI.M(19487));

                if (RequireSF)
                    OL(PMM(ds.AnnexeF), NetFileTable, doc);
                else if (!validateOnly)
                    engMgr.ExcludeTable(A.FI.M(19498));

                if (RequireSG)
                    OL(ds.AnnexeG, NetFileTable, doc);
                else if (!validateOnly)
                    engMgr.ExcludeTable(A.FI.M(19507));

                if (RequireSH)
                    OL(ds.AnnexeH, NetFileTable, doc);
                else if (!validateOnly)
                    engMgr.ExcludeTable(A.FI.M(19516));

                if (RequireSK)
                {
                    OL(ds.AnnexeK, NetFileTable, doc);
                    YMM(doc);
                }
                else if (!validateOnly)
                    engMgr.ExcludeTable(A.FI.M(19525));

                if (RequireSL)
                    OL(ds.AnnexeL, NetFileTable, doc);
                else if (!validateOnly)
                    engMgr.ExcludeTable(A.FI.M(13925));

                if (RequireSM)
                    OL(ds.AnnexeM, NetFileTable, doc);
                else if (!validateOnly)
                    engMgr.ExcludeTable(A.FI.M(19534));

                if (RequireSN)
                    OL(ds.AnnexeN, NetFileTable, doc);
                else if (!validateOnly)
                    engMgr.ExcludeTable(A.FI.M(19543));

                if (RequireSO)
                    OL(ds.AnnexeO, NetFileTable, doc);
                else if (!validateOnly)
                    engMgr.ExcludeTable(A.FI.M(19552));

                if (RequireSJ)
                {
                    OL(ds.AnnexeJ, NetFileTable, doc);
                    // TPZ1029MD5 is added once if any of indices 0, 1 or 2 requires it.
                    if (RequireTPZ1029MD5(0) || RequireTPZ1029MD5(1) || RequireTPZ1029MD5(2))
                        OL(ds.TPZ1029MD5, NetFileTable, doc);
                }
                else if (!validateOnly)
                    engMgr.ExcludeTable(A.FI.M(19561));

                if (RequireSP_XML)
                {
                    // ZMM is called before schedule P is processed, and the order of the two calls
                    // is kept.
                    ZMM();
                    OL(ds.AnnexeP, NetFileTable, doc);
                }
                else if (!validateOnly)
                    engMgr.ExcludeTable(A.FI.M(19570));

                if (RequireSQ)
                    OL(ds.AnnexeQ, NetFileTable, doc);
                else if (!validateOnly)
                    engMgr.ExcludeTable(A.FI.M(19579));

                if (RequireSR)
                    OL(CWM(ds.AnnexeR), NetFileTable, doc);
                else if (!validateOnly)
                    engMgr.ExcludeTable(A.FI.M(19588));


                if (RequireSS)
                {
                    OL(ds.AnnexeS, NetFileTable, doc);
                    // Schedule S reads the first TP_S row. Rows[0] on an empty table throws
                    // IndexOutOfRangeException, which propagates out of this method.
                    TaxQCDataRep.TP_SRow s_row = VP.TP_S.Rows[0] as TaxQCDataRep.TP_SRow;
                    // Only nonzero Line20_1 to Line20_4 entries are counted, to size the array.
                    // For example, if Line20_1 and Line20_3 are nonzero, the array has 2 slots.
                    int s_count = 0;
                    if (Nzero(s_row.Line20_1)) s_count++;
                    if (Nzero(s_row.Line20_2)) s_count++;
                    if (Nzero(s_row.Line20_3)) s_count++;
                    if (Nzero(s_row.Line20_4)) s_count++;
                    if (s_count != 0)
                    {
                        DeclarationNode.Formulaire_TP1D.TP1D_Transfert_enfant_majeur_post = new TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post[s_count];
                        int s_index = 0;
                        // The four blocks run in order 1 to 4 and share s_index, so entries are
                        // packed without gaps. In the example above, entry 1 goes to slot 0 and
                        // entry 3 to slot 1.
                        if (Nzero(s_row.Line20_1))
                        {
                            TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post item1 = new TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post();
                            // Missing names become empty strings rather than null. The relation is
                            // converted only when present.
                            item1.S201 = s_row.IsLname1Null() ? string.Empty : s_row.Lname1;
                            item1.S202 = s_row.IsFname1Null() ? string.Empty : s_row.Fname1;
                            if (!s_row.IsRel1Null()) item1.S204 = XL(s_row.Rel1);
                            item1 = AddNode(item1, A.FI.M(19597), s_row.Line20_1) as TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post;
                            DeclarationNode.Formulaire_TP1D.TP1D_Transfert_enfant_majeur_post[s_index++] = item1;
                        }
                        if (Nzero(s_row.Line20_2))
                        {
                            TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post item1 = new TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post();
                            item1.S201 = s_row.IsLname2Null() ? string.Empty : s_row.Lname2;
                            item1.S202 = s_row.IsFname2Null() ? string.Empty : s_row.Fname2;
                            if (!s_row.IsRel2Null()) item1.S204 = XL(s_row.Rel2);
                            item1 = AddNode(item1, A.FI.M(19597), s_row.Line20_2) as TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post;
                            DeclarationNode.Formulaire_TP1D.TP1D_Transfert_enfant_majeur_post[s_index++] = item1;
                        }
                        if (Nzero(s_row.Line20_3))
                        {
                            TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post item1 = new TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post();
                            item1.S201 = s_row.IsLname3Null() ? string.Empty : s_row.Lname3;
                            item1.S202 = s_row.IsFname3Null() ? string.Empty : s_row.Fname3;
                            if (!s_row.IsRel3Null()) item1.S204 = XL(s_row.Rel3);
                            item1 = AddNode(item1, A.FI.M(19597), s_row.Line20_3) as TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post;
                            DeclarationNode.Formulaire_TP1D.TP1D_Transfert_enfant_majeur_post[s_index++] = item1;
                        }
                        if (Nzero(s_row.Line20_4))
                        {
                            TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post item1 = new TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post();
                            item1.S201 = s_row.IsLname4Null() ? string.Empty : s_row.Lname4;
                            item1.S202 = s_row.IsFname4Null() ? string.Empty : s_row.Fname4;
                            if (!s_row.IsRel4Null()) item1.S204 = XL(s_row.Rel4);
                            item1 = AddNode(item1, A.FI.M(19597), s_row.Line20_4) as TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post;
                            DeclarationNode.Formulaire_TP1D.TP1D_Transfert_enfant_majeur_post[s_index++] = item1;
                        }
                    }
                }
                else if (!validateOnly)
                    engMgr.ExcludeTable(A.FI.M(19604));


                if (RequireST)
                {
                    OL(ds.AnnexeT, NetFileTable, doc);
                    // The tuition-and-exam node is built only when KP.Line68 is nonzero. AddNode
                    // runs on the new object first, and the names and relation are set on the
                    // object it returns.
                    if (Nzero(KP.Line68))
                    {
                        DeclarationNode.Formulaire_TP1D.TP1D_Frais_scolarite_examen = new TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_examen();
                        DeclarationNode.Formulaire_TP1D.TP1D_Frais_scolarite_examen = AddNode(DeclarationNode.Formulaire_TP1D.TP1D_Frais_scolarite_examen, A.FI.M(19613), KP.Line68) as TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_examen;
                        DeclarationNode.Formulaire_TP1D.TP1D_Frais_scolarite_examen.T681 = KP.Lname;
                        DeclarationNode.Formulaire_TP1D.TP1D_Frais_scolarite_examen.T682 = KP.Fname;
                        DeclarationNode.Formulaire_TP1D.TP1D_Frais_scolarite_examen.T684 = XL(KP.Rel);
                    }
                }
                else if (!validateOnly)
                    engMgr.ExcludeTable(A.FI.M(19620));

                // LM53 and schedule V have no exclusion branch. When they are not required they
                // are simply skipped.
                if (RequireLM53)
                    OL(ds.LM53, NetFileTable, doc);

                if (RequireSV)
                    OL(ds.AnnexeV, NetFileTable, doc);


                // For each of indices 0 and 1, CalculateTP64_3 runs after the TP59 data and before
                // the matching TP64_3 data, so the TP64_3 output follows the calculation.
                if (RequireTP59(0))
                {
                    OL(ds.TP59, NetFileTable, doc);
                    CalculateTP64_3(0);
                    OL(ds.TP64_3, NetFileTable, doc);
                }

                if (RequireTP59(1))
                {
                    OL(ds.TP59_2, NetFileTable, doc);
                    CalculateTP64_3(1);
                    OL(ds.TP64_3_2, NetFileTable, doc);
                }

                if (RequireTP75_2)
                    OL(ds.TP75_2, NetFileTable, doc);

                if (RequireTP78)
                    OL(ds.TP78, NetFileTable, doc);

                if (RequireTP78_4)
                    OL(ds.TP78_4, NetFileTable, doc);

                // These renovation blocks also write directly into Formulaire_TP1D, not only into
                // doc. The helpers receive that object.
                if (RequireTP1029_ER(0))
                {
                    OL(ds.TP1029_ER, NetFileTable, doc);
                    FillEcoRenovForm1(DeclarationNode.Formulaire_TP1D);
                }

                if (RequireTP1029_ER(1))
                {
                    OL(ds.TP1029_ER2, NetFileTable, doc);
                    FillEcoRenovForm2(DeclarationNode.Formulaire_TP1D);
                }

                if (RequireTP1029_LR(0))
                {
                    OL(ds.TP1029_EL, NetFileTable, doc);
                    CreateLogiRenov(DeclarationNode.Formulaire_TP1D);
                }

                if (RequireTP1029_LR(1))
                {
                    OL(ds.TP1029_EL2, NetFileTable, doc);
                    QB690(DeclarationNode.Formulaire_TP1D);
                }

                if (RequireTP776_42)
                    OL(ds.TP776_42, NetFileTable, doc);

                if (RequireVD358)
                    OL(ds.VD358, NetFileTable, doc);

                // TP965_55 is included when either YP.Line287_1 or the TP_D154 value is nonzero.
                if (Nzero(YP.Line287_1) || Nzero(GetValue(VP.TP_D154, A.FI.M(4422))))
                    OL(ds.TP965_55, NetFileTable, doc);

                if (Nzero(YP.Line287_2))
                    OL(ds.TP965_32, NetFileTable, doc);

                // VL is the last call on the financial doc before it is deserialized back into the
                // object tree.
                VL(doc);

                //Deserialize Informations_financieres
                DeclarationNode.Formulaire_TP1D.TP1D_Particulier.Informations_financieres = DeserializeObject(doc, new XmlSerializer(typeof(TP1DDeclarationFormulaire_TP1DTP1D_ParticulierInformations_financieres))) as TP1DDeclarationFormulaire_TP1DTP1D_ParticulierInformations_financieres;
                // The null check comes before Equals, so a missing F9917 is left as is. A matching
                // value is replaced with the A.FI.M(366) value.
                if (DeclarationNode.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.F9917 != null)
                {
                    if (DeclarationNode.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.F9917.Equals(A.FI.M(19629)))
                        DeclarationNode.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.F9917 = A.FI.M(366);
                }
                #endregion

                #region IsQcMaried Spouse Info
                // The spouse subtree uses the same round trip as the financial data. Direct fields
                // are set first, serialized into a fresh doc, processed by the calls below, and
                // read back.
                if (IsQcMaried)
                {
                    DeclarationNode.Formulaire_TP1D.TP1D_Conjoint = new TP1DDeclarationFormulaire_TP1DTP1D_Conjoint();
                    DeclarationNode.Formulaire_TP1D.TP1D_Conjoint.TP31 = userInfo.SpouseLastName;
                    DeclarationNode.Formulaire_TP1D.TP1D_Conjoint.TP32 = userInfo.SpouseFirstName;
                    if (userInfo.SpouseDOB.Length == 8)
                    {
                        DeclarationNode.Formulaire_TP1D.TP1D_Conjoint.TP36 = ToQCDate(userInfo.SpouseDOB);
                    }
                    if (!YP.IsLine37Null() && YP.Line37.Length == 8)
                    {
                        DeclarationNode.Formulaire_TP1D.TP1D_Conjoint.TP37 = ToQCDate(YP.Line37);
                    }
                    // A SpouseSIN of 0 is treated as absent. Otherwise it gets the same
                    // 8-to-9-digit zero padding as the filer's SIN and is written to TP41.
                    if (userInfo.SpouseSIN != 0)
                    {
                        spouseSIN = Convert.ToString(userInfo.SpouseSIN);
                        if (spouseSIN.Length == 8)
                        {
                            spouseSIN = "0" + spouseSIN;
                        }
                        DeclarationNode.Formulaire_TP1D.TP1D_Conjoint.TP41 = spouseSIN;
                    }
                    if (!userInfo.IsSpouseSelfEmployedNull() && userInfo.SpouseSelfEmployed.Equals(A.FI.M(647)))
                    {
                        DeclarationNode.Formulaire_TP1D.TP1D_Conjoint.TP50 = A.FI.M(366);
                    }
                    // This branch changes the data row itself. YP.Line52N is set to a value when
                    // Line52 has at least 2 characters and to an empty string otherwise.
                    if (!YP.IsLine52Null() && YP.Line52.Length >= 2)
                    {
                        DeclarationNode.Formulaire_TP1D.TP1D_Conjoint.TP52 = A.FI.M(366);
                        YP.Line52N = A.FI.M(390);
                    }
                    else
                    {
                        YP.Line52N = string.Empty;
                    }

                    // doc now holds only the spouse subtree. The financial document was already
                    // read back, so reusing the variable loses nothing.
                    doc = XmlDoc(SerializeObject(DeclarationNode.Formulaire_TP1D.TP1D_Conjoint));
                    OL(ds.Spouse, NetFileTable, doc);
                    OL(ds.SpouseLnk, NetFileTable, doc);

                    FMM(doc);
                        
                    AddNode(doc, A.FI.M(19632), String.Format(A.FI.M(16064), YP.Line51));
                    DeclarationNode.Formulaire_TP1D.TP1D_Conjoint = DeserializeObject(doc, new XmlSerializer(typeof(TP1DDeclarationFormulaire_TP1DTP1D_Conjoint))) as TP1DDeclarationFormulaire_TP1DTP1D_Conjoint;
                }
                #endregion

                #region Designated child
                string tarifRevenuQuebec = GetString(A.FI.M(19570), A.FI.M(19641));
                string tarifParente1 = GetString(A.FI.M(19570), A.FI.M(19658));
                if (tarifRevenuQuebec.Trim().Length != 0 && tarifParente1.Trim().Length != 0) //if tarif is empy, OR name is empty, do not send DesignatedChild - error2832
                {
                    DeclarationNode.Formulaire_TP1D.TP1D_Enfant_designe = new TP1DDeclarationFormulaire_TP1DTP1D_Enfant_designe();
                    DeclarationNode.Formulaire_TP1D.TP1D_Enfant_designe.P50 = tarifParente1;
                    DeclarationNode.Formulaire_TP1D.TP1D_Enfant_designe.P501 = tarifRevenuQuebec;
                    string p51SIN = GetString(A.FI.M(19570), A.FI.M(13459));
                    // The designated child's SIN is sent only when it is exactly 9 characters. No
                    // zero padding is applied here.
                    if (p51SIN.Length == 9)
                        DeclarationNode.Formulaire_TP1D.TP1D_Enfant_designe.P51 = p51SIN;
                }
                #endregion

                #region Set enfants_admissibles
                // Each repeating group uses the same pattern. A count is read, an array of that
                // size is allocated, and a helper fills it. A count of zero leaves the field null,
                // so the element is not emitted.
                int p10Number = BZ;
                if (p10Number != 0)
                {
                    DeclarationNode.Formulaire_TP1D.TP1D_Enfant_admissible = new TP1DDeclarationFormulaire_TP1DTP1D_Enfant_admissible[p10Number];
                    TZ(DeclarationNode.Formulaire_TP1D.TP1D_Enfant_admissible);
                }
                #endregion

                #region SetQCdefines enfants_de_moins_de_16_ans
                // The under-16 child-care group is built only when schedule C is required, even if
                // its count would be nonzero.
                if (RequireSC)
                {
                    p10Number = XZ;
                    if (p10Number != 0)
                    {
                        DeclarationNode.Formulaire_TP1D.TP1D_Enfant_frais_garde = new TP1DDeclarationFormulaire_TP1DTP1D_Enfant_frais_garde[p10Number];
                        AZ(DeclarationNode.Formulaire_TP1D.TP1D_Enfant_frais_garde);
                    }
                }
                #endregion

                #region SetPlurality TP1D_Enfant_mineur
                p10Number = ML;
                if (p10Number != 0)
                {
                    DeclarationNode.Formulaire_TP1D.TP1D_Enfant_mineur = new TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur[p10Number];
                    WL(DeclarationNode.Formulaire_TP1D.TP1D_Enfant_mineur);
                }
                #endregion
                #region SetPlurality TP1D_Autres_personnes_charge
                p10Number = UZ;
                if (p10Number != 0)
                {
                    DeclarationNode.Formulaire_TP1D.TP1D_Autres_personnes_charge = new TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_charge[p10Number];
                    LZ(DeclarationNode.Formulaire_TP1D.TP1D_Autres_personnes_charge);
                }
                #endregion
                #region SetPlurality TP1D_Enfant_majeur
                p10Number = RL;
                if (p10Number != 0)
                {
                    DeclarationNode.Formulaire_TP1D.TP1D_Enfant_majeur = new TP1DDeclarationFormulaire_TP1DTP1D_Enfant_majeur[p10Number];
                    PL(DeclarationNode.Formulaire_TP1D.TP1D_Enfant_majeur);
                }
                #endregion
                #region SetPlurality TP1D_Aidant_naturel
                p10Number = EZ;
                if (p10Number != 0)
                {
                    DeclarationNode.Formulaire_TP1D.TP1D_Aidant_naturel = new TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel[p10Number];
                    KZ(DeclarationNode.Formulaire_TP1D.TP1D_Aidant_naturel);
                }
                #endregion
                #region SetPlurality TP1D_Personne_incapacite_significative Nodes | Up to 4 incapacatee personnes
                // Up to four persons are counted by non-empty Line14, Line14_1, Line14_2 and
                // Line14_3. The array is allocated only for a nonzero count.
                int p10NumberTP1D_Personne_incapacite_significative = 0;
                if (!LP.IsLine14Null())
                    if (LP.Line14.Length != 0) p10NumberTP1D_Personne_incapacite_significative++;
                if (!LP.IsLine14_1Null())
                    if (LP.Line14_1.Length != 0) p10NumberTP1D_Personne_incapacite_significative++;
                if (!LP.IsLine14_2Null())
                    if (LP.Line14_2.Length != 0) p10NumberTP1D_Personne_incapacite_significative++;
                if (!LP.IsLine14_3Null())
                    if (LP.Line14_3.Length != 0) p10NumberTP1D_Personne_incapacite_significative++;

                if (p10NumberTP1D_Personne_incapacite_significative != 0)
                {
                    DeclarationNode.Formulaire_TP1D.TP1D_Personne_incapacite_significative = new TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative[p10NumberTP1D_Personne_incapacite_significative];
                }
                // The four blocks use the same non-null and non-empty tests as the count and share
                // index, so filled slots match the allocated size. For example, only Line14 and
                // Line14_2 filled gives two entries, at slots 0 and 1.
                int index = 0;
                if (!LP.IsLine14Null() && LP.Line14.Length != 0)
                {
                    TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative _item = new TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative();
                    if (!LP.IsLine10Null() && LP.Line10.Length != 0) _item.O10 = XL(LP.Line10);
                    if (!LP.IsLine12Null() && LP.Line12.Length != 0) _item.O12 = LP.Line12;
                    _item.O14 = LP.Line14;
                    // O16 is omitted when its line is zero. O18 needs a non-null, 8-character
                    // date.
                    if (LP.Line16 != 0) _item.O16 = Convert.ToString(LP.Line16);
                    if ((!(LP.IsLine18Null())) && (LP.Line18.Length == 8)) _item.O18 = ToQCDate(LP.Line18);

                    DeclarationNode.Formulaire_TP1D.TP1D_Personne_incapacite_significative[index++] = _item;
                }
                if (!LP.IsLine14_1Null() && LP.Line14_1.Length != 0)
                {
                    TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative _item = new TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative();
                    if (!LP.IsLine10_1Null() && LP.Line10_1.Length != 0) _item.O10 = XL(LP.Line10_1);
                    if (!LP.IsLine12_1Null() && LP.Line12_1.Length != 0) _item.O12 = LP.Line12_1;
                    _item.O14 = LP.Line14_1;
                    if (LP.Line16_1 != 0) _item.O16 = Convert.ToString(LP.Line16_1);
                    if ((!(LP.IsLine18_1Null())) && (LP.Line18_1.Length == 8)) _item.O18 = ToQCDate(LP.Line18_1);
                    DeclarationNode.Formulaire_TP1D.TP1D_Personne_incapacite_significative[index++] = _item;
                }
                if (!LP.IsLine14_2Null() && LP.Line14_2.Length != 0)
                {
                    TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative _item = new TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative();
                    if (!LP.IsLine10_2Null() && LP.Line10_2.Length != 0) _item.O10 = XL(LP.Line10_2);
                    if (!LP.IsLine12_2Null() && LP.Line12_2.Length != 0) _item.O12 = LP.Line12_2;
                    _item.O14 = LP.Line14_2;
                    if (LP.Line16_2 != 0) _item.O16 = Convert.ToString(LP.Line16_2);
                    if ((!(LP.IsLine18_2Null())) && (LP.Line18_2.Length == 8)) _item.O18 = ToQCDate(LP.Line18_2);
                    DeclarationNode.Formulaire_TP1D.TP1D_Personne_incapacite_significative[index++] = _item;
                }
                if (!LP.IsLine14_3Null() && LP.Line14_3.Length != 0)
                {
                    TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative _item = new TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative();
                    if (!LP.IsLine10_3Null() && LP.Line10_3.Length != 0) _item.O10 = XL(LP.Line10_3);
                    if (!LP.IsLine12_3Null() && LP.Line12_3.Length != 0) _item.O12 = LP.Line12_3;
                    _item.O14 = LP.Line14_3;
                    if (LP.Line16_3 != 0) _item.O16 = Convert.ToString(LP.Line16_3);
                    if ((!(LP.IsLine18_3Null())) && (LP.Line18_3.Length == 8)) _item.O18 = ToQCDate(LP.Line18_3);
                    DeclarationNode.Formulaire_TP1D.TP1D_Personne_incapacite_significative[index++] = _item;
                }
                #endregion
                #region SetPlurality TP1D_ExConjoint
                p10Number = YZ;
                if (p10Number != 0)
                {
                    DeclarationNode.Formulaire_TP1D.TP1D_ExConjoint = new TP1DDeclarationFormulaire_TP1DTP1D_ExConjoint[p10Number];
                    FZ(DeclarationNode.Formulaire_TP1D.TP1D_ExConjoint);
                }
                #endregion

                // FL receives both the finished form and progress.
                FL(DeclarationNode.Formulaire_TP1D, progress);//do this at the end of collecting info in ImpotNet
                // The full root is serialized to text, and three strings are removed from the text
                // before it is parsed again into doc.
                string xmlString = SerializeObject(TP1DRoot);
                xmlString = xmlString.Replace(A.FI.M(19675), string.Empty);
                xmlString = xmlString.Replace(A.FI.M(19708), string.Empty);
                xmlString = xmlString.Replace(A.FI.M(19733), string.Empty);
                doc = XmlDoc(xmlString);

                // QL runs on the reparsed document, before validation, so its changes are what
                // gets validated and saved.
                QL(doc);

                try
                {
                    this.Validate(doc);
                }
                catch (Exception ex)
                {
                    // A validation failure is rethrown as a plain Exception whose message is a
                    // prefix followed by the original message.
                    throw new Exception(A.FI.M(1960) + ex.Message);
                }

                XmlTextWriter writer = new XmlTextWriter(filePath, System.Text.Encoding.UTF8);
                // Indented formatting with Indentation 0 puts elements on separate lines without
                // leading spaces.
                writer.Formatting = Formatting.Indented;
                writer.Indentation = 0;
                doc.Save(writer);
                writer.Flush();
                // The writer is flushed and closed only after a successful Save.
                writer.Close();
                #endregion
            }
            finally
            {
                // The exclusion list is cleared only for full runs, matching the runs that added
                // exclusions above.
                if (!validateOnly)
                    engMgr.ClearExcludeList();
            }
        }

    }

}
