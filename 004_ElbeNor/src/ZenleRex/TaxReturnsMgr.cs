/*
 * Opens tax return database files and starts new returns, picking a province-specific tax
 * processor for each and sending progress and errors through the ITaxReturnsMgr callback given to
 * the constructor. OpenFile checks the path and skips files already in LoadedFiles. It opens the
 * SQLite driver, looping on password prompts when needed, and checks the schema. It loads the
 * first user and any linked spouse through TaxApplication, then builds the UI, lists the returns
 * in the file explorer and writes a backup copy. NewReturn does the same UI and explorer setup for
 * a return already entered in the engine. All engine calls go through
 * TaxApplication.CurrentEngineManager, so what they touch follows each Activate, and
 * CurrentReturnId, FileName and taxProcessor are overwritten as returns are switched.
 */
using System;
using System.IO;
using System.Collections.Specialized;
using System.Collections.Generic;
using ZenleRex.TaxEngine2014;


namespace ZenleRex
{
	public class TaxReturnsMgr
	{
		// Current State Info
		public int CurrentReturnId;
		/// <summary>
		/// Path of the opened file, set by OpenFile only after loading succeeds; null or empty
		/// makes BackupOpenedFile do nothing.
		/// </summary>
		public String FileName;
		/// <summary>
		/// Processor of the return last set up by SetTaxProcessor or NewReturn; replaced each time
		/// another return is activated and rebuilt.
		/// </summary>
		public TaxProcessor taxProcessor;
		/// <summary>
		/// Paths already opened, created on the first OpenFile call and compared by exact string
		/// equality.
		/// </summary>
		public StringCollection LoadedFiles;

		// Callback Mechanisms
		private ITaxReturnsMgr returnsMgrInt;

		/// <summary>
		/// Read on every use rather than cached, so it follows whichever engine TaxApplication
		/// currently holds.
		/// </summary>
		private TaxEngineManager engineManager
		{
			get { return TaxApplication.CurrentEngineManager; }
		}

		/// <summary>
		/// Every error report, cursor change, title and UI step in this class calls through
		/// retMgrInt.
		/// </summary>
		public TaxReturnsMgr (ITaxReturnsMgr retMgrInt)
		{
			returnsMgrInt = retMgrInt;
		}

		/// <summary>
		/// Copies FileName to FileName + ".bak~", deleting an older backup first, so "return.s21"
		/// becomes "return.s21.bak~". With ReportErrors true it first opens and closes the
		/// database, using the engine password when one is set, so an exception there skips the
		/// copy and is reported. With false, as OpenFile passes, every failure is silently ignored.
		/// </summary>
		private void BackupOpenedFile (bool ReportErrors)
		{
			if (FileName == null || FileName.Length == 0) return;

			try
			{
				if (ReportErrors) {
					SQLiteDbDriver dbDriver;

					if (engineManager.Password != null && engineManager.Password.Length != 0) {
						dbDriver = new SQLiteDbDriver (FileName, engineManager.Password);
					} else {
						dbDriver = new SQLiteDbDriver (FileName);
					}

					dbDriver.Open ();
					dbDriver.Close ();
					dbDriver = null;
					GC.Collect ();
				}
				String BackupFile = FileName + ".bak~";
				if (System.IO.File.Exists(BackupFile)) 
				{
					System.IO.File.Delete(BackupFile);
				}
				System.IO.File.Copy(FileName,BackupFile);
			}
			catch (System.Exception e) 
			{
				if (ReportErrors) 
				{
					returnsMgrInt.ReportError("Can not back up file:\n" + e.Message, "Can not back up file:\n" + e.Message, TaxEngineSeverity.ERROR);
				}
			}
		}

		/// <summary>
		/// Rebuilds taxProcessor for CurrentReturnId, so the wanted return must already be
		/// activated and CurrentReturnId set. GenerateInterfaceLog is forwarded as
		/// CreateTaxProcessor's ClearInputFields argument. On success the engine's
		/// PrintMappingTable is taken from the processor, cast to TaxFormProcessor.
		/// </summary>
		private void SetTaxProcessor( bool isNew, bool GenerateInterfaceLog)
		{

			taxProcessor = CreateTaxProcessor(isNew, CurrentReturnId, GenerateInterfaceLog);
			if (taxProcessor != null)
				this.engineManager.PrintMappingTable = ((TaxFormProcessor)taxProcessor).GetProvNetFileTable();
		}


		/// <summary>
		/// Reads the form code stored under RETURN_ID for ReturnId and maps it through the switch
		/// to a province processor; for example "AB2006" gives AlbertaTaxProcessor and "BC2007"
		/// gives BCTaxProcessor. Loading stays true while the processor is built and the tables are
		/// refreshed.
		/// </summary>
		internal TaxProcessor CreateTaxProcessor(bool isNew, int ReturnId, bool ClearInputFields)
		{
			String strTaxFormL;
			TaxProcessor ret = null;

			/* set the Tax Processor object for the current Return Id */
			strTaxFormL = engineManager.GetData(ReturnId, TaxEngineManager.RETURN_ID, EngDataStorage2.DefaultRes).ToString();

			/* This ensures to clear the right form control's values using ChangeForm */
			engineManager.Loading = true;

			/* set the Tax Processor object based on the Tax form language */
			if (strTaxFormL.StartsWith("ON")) strTaxFormL = "ON2003";
			// Runs after the ON rewrite, so ON codes never reach it; any other code containing
			// "FED" becomes "FED2006" and is sent to PEITaxProcessor.
			if (strTaxFormL.Contains("FED")) strTaxFormL = "FED2006";

			if (strTaxFormL != null)
			{
				switch (strTaxFormL)
				{
					case "ON2003":
						ret = new OntarioTaxProcessor(engineManager, ReturnId);
						break;

					case "AB2006":
						ret = new AlbertaTaxProcessor(engineManager, ReturnId);
						break;

					case "BC2006":
					case "BC2007":
						ret = new BCTaxProcessor(engineManager, ReturnId);
						break;

					case "NF2006":
					case "NF2009":
						ret = new NewfoundlandTaxProcessor(engineManager, ReturnId);
						break;

					case "FED2006":
					case "PE2006":
						ret = new PEITaxProcessor(engineManager, ReturnId);
						break;

					case "ON2006":
					case "NS2006":
						ret = new NovascotiaTaxProcessor(engineManager, ReturnId);
						break;

					case "NB2006":
					case "NB2009":
						ret = new NewBrunswickTaxProcessor(engineManager, ReturnId);
						break;

					case "QC2006":
						ret = new QuebecTaxProcessor(engineManager, ReturnId, isNew);
						break;

					case "MN2006":
						ret = new ManitobaTaxProcessor(engineManager, ReturnId);
						break;

					case "SK2006":
						ret = new SaskatchewanTaxProcessor(engineManager, ReturnId);
						break;

					case "NT2006":
					case "NT2009":
						ret = new NWTTaxProcessor(engineManager, ReturnId);
						break;

					case "YT2006":
						ret = new YukonTaxProcessor(engineManager, ReturnId);
						break;

					case "NU2006":
						ret = new NunavutTaxProcessor(engineManager, ReturnId);
						break;
				}
			}

			// A Quebec code ending in "T1-M" matches no switch case, so it gets its
			// QuebecTaxProcessor here.
			if (strTaxFormL.StartsWith("QC") == true)
			{
				if (strTaxFormL.EndsWith("T1-M") == true)
				{
					ret = new QuebecTaxProcessor (engineManager, ReturnId, isNew);
				}
			}

			// ret is null only when no case matched; the error is reported but the refreshes below
			// still run and null is returned.
			if (ret == null)
				returnsMgrInt.ReportError("Unrecognized tax form '" + strTaxFormL + "' can not process returns", "unknown tax form '" + strTaxFormL + "'", TaxEngineSeverity.ERROR);

			if (ClearInputFields && ret != null)
				ret.ClearInputFields();

			TaxApplication.InitListOfdependants (engineManager);

			this.engineManager.RefreshTable("SPOUSE");
			engineManager.RefreshReturn();
			// Refresh the return (table V1) to get data in the right form controls as well.
			engineManager.RefreshTable("V1");
			engineManager.Loading = false;
			return ret;
		}

		/// <summary>
		///  Open a tax return file. return a boolean to tell whether
		///  it's OK.
		/// </summary>
		public bool OpenFile (string fname)
		{
			// File does not exist.
			if (!File.Exists (fname)) {
				// Reset here because this early return comes before the try/finally that normally
				// resets the cursor.
				returnsMgrInt.SetCursor (false);
				returnsMgrInt.ReportError ("File does not exist:" + fname, "File does not exist" + fname, TaxEngineSeverity.ERROR);
				return false;
			}

			// Build a collection if it does not exists
			if (LoadedFiles == null)
				LoadedFiles = new StringCollection ();

			// Do nothing if the file is already loaded
			foreach (string s in LoadedFiles) {
				// An already loaded file returns false with no message, the same result as a
				// failure.
				if (s.Equals (fname))
					return false;
			}

			// Stays empty unless the prompt loop runs; it is later stored on the engine and reused
			// for the spouse's return.
			string password = String.Empty;
			bool askpass = true;

			try {
				returnsMgrInt.SetCursor (true);

				if (fname != null) {

					try {
						// save actual values and finish up current return
						int prevSIN = this.engineManager.SIN;
						// Set by GetPassword: 0 cancels the open, 2 switches to the path offered
						// in newFile, any other value retries the typed password on the same file.
						int msg;

						// save current return's id
						int currentReturnId = CurrentReturnId;

						// try to open the file.
						if (askpass) {
							// Stays true only while the driver has not opened, telling an Open
							// failure apart from a schema check failure in the catch below.
							Boolean cant_open = true;

							SQLiteDbDriver drv = new SQLiteDbDriver (fname);
							try {
								drv.Open ();
								cant_open = false;
								//20130807 new version schema:
								//Since July 2013, for the Enterprise Version, there are 3 possible schema versions:
								//  The Enterprise web service version, which is older (v.5) and wasn't modified.
								//  The Enterprise desktop version, which is 6.0 and includes a section "Administration".
								//  The regular Desktop version, which is 6.0 too but removed the section "Administration".
								if ((returnsMgrInt.Enterprise) && (!returnsMgrInt.DBServicesEnabled)) { 
									// Enterprise installs without database services accept any of
									// three schemas, tried as Desktop, then EnterpriseDesktop,
									// then EnterpriseWebService; only the last failure propagates.
									try {
										SchemaVersion.VersionCheck(drv, ProductVersionType.Desktop);
									} catch {
										try {
											SchemaVersion.VersionCheck(drv, ProductVersionType.EnterpriseDesktop);
										} catch {
											SchemaVersion.VersionCheck(drv, ProductVersionType.EnterpriseWebService);
										}
									}
								} else {
									SchemaVersion.VersionCheck(drv, ProductVersionType.Desktop);
								}
							} catch (Exception e) {
								bool fileOK = false;

								// Compared in lower case, so "RETURN.S20" also matches; these
								// files get import instructions instead of a password prompt.
								if (fname.ToLower().EndsWith(".s20") || fname.ToLower().EndsWith(".bak~")) {
									returnsMgrInt.SetCursor(false);
									returnsMgrInt.ReportError(
										"It seems that this is an old file. You can import it into ZenleRex by selecting Open then Other Years." +
									"\nIf you wish, you can also import it using the '" + (TaxEngineManager.TAX_YEAR - 1) + " taxes' menu item under the Program's '" + TaxEngineManager.TAX_YEARST + "' welcome screen." + 
									"\nAfter importing it, save it using a different name such as " + (TaxEngineManager.TAX_YEAR - 1) + " return.s21 or a descriptive name which you will recognize later on in " + TaxEngineManager.TAX_YEARST + ".",
										"It seems that this is an old file. You can import it into ZenleRex by selecting Open then Other Years." +
									"\nIf you wish, you can also import it using the '" + (TaxEngineManager.TAX_YEAR - 1) + " taxes' menu item under the Program's '" + TaxEngineManager.TAX_YEARST + "' welcome screen." + 
									"\nAfter importing it, save it using a different name such as " + (TaxEngineManager.TAX_YEAR - 1) + " return.s21 or a descriptive name which you will recognize later on.",
										TaxEngineSeverity.ERROR);
									return false;
								}
								if (fname.ToLower().EndsWith(".s21x"))
								{
									returnsMgrInt.ReportError(
										"It seems that this file is for a different tax year. invalid file.",
										"It seems that this file is for a different tax year. invalid file.",
										TaxEngineSeverity.ERROR);
									return false;
								}

								string emsg = e.Message;
								if (!fileOK)
								{
									// fileOK is always false here, so only an Open failure whose
									// message equals NotADatabase goes on to the password prompt.
									// Any other error, including a schema mismatch after a
									// successful open, is rethrown to the outer catch.
									if (!cant_open || !emsg.Equals(SQLiteDbDriver.NotADatabase))
										throw;
								}
								// ask for pwd
								string passhint = String.Empty;
								string newFile = String.Empty;
								// Repeats while the last attempt failed with NotADatabase; success
								// or a different error ends it, leaving cant_open true in the
								// error case.
								while (emsg.Equals(SQLiteDbDriver.NotADatabase)) {
									emsg = String.Empty;

									try {
										password = returnsMgrInt.GetPassword (passhint, newFile, out msg);
										if (msg == 0) {
											return false;
										}
										// newFile is filled only after a failed attempt found a
										// backup, so option 2 opens fname + ".bak~", and fname
										// keeps that path for the rest of the load.
										if (msg == 2) {
											fname = newFile;
										}

										drv = new SQLiteDbDriver (fname, password);
										drv.Open ();
										cant_open = false;
									} catch (Exception ee) {
										emsg = ee.Message;
										if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH) {
											passhint = "le fichier est encrypté et le mot de passe fourni est invalide";
										} else {
											passhint = "the file is encrypted and the password is invalid";
										}
										// The backup written by BackupOpenedFile sits beside the
										// file; when it exists the hint warns that Cancel opens it
										// and newFile offers it.
										string bakfile = fname + ".bak~";
										if (File.Exists (bakfile)) {
											if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH) {
												passhint += "Attention: En cliquant sur Abandonner, une copie de ce document sera ouverte.";
											} else {
												passhint += "Warning: By pressing 'Cancel', a copy of this document will be opened;";
											}
											newFile = bakfile;
										}
									}
								}
							}
							// Reached when the prompt loop ended on an error other than
							// NotADatabase; tries once more with the last password and checks only
							// the Desktop schema.
							if (cant_open) {
								drv = new SQLiteDbDriver (fname, password);
								drv.Open ();
								SchemaVersion.VersionCheck(drv, ProductVersionType.Desktop);
								cant_open = false;
							}

							// list the returns sin available in that database file
							// currently, it supports only 1 here
							List<UserId> users = drv.ListUsers (null);
							if (users.Count == 0) {
								throw new System.Exception(TaxApplication.taxFormLanguage != TaxFormLanguage.FRENCH ? "This file contains no tax returns" : "Ce fichier ne contient pas de déclarations de revenus");
							}

							if (returnsMgrInt.TaxFileExplorer != null) 
							{
								// A SIN already listed in the file explorer stops the load:
								// MSG_520 is reported and the driver closed.
								if (returnsMgrInt.TaxFileExplorer.SinExists(users[0].SIN))
								{
									returnsMgrInt.SetCursor(false);
									engineManager.ReportError(TaxEngineSeverity.ERROR, MSGID.MSG_520);
									drv.Close();
									return false;
								}
							}
							// Load the current one in the DB
							CurrentReturnId = TaxApplication.Load (drv, users[0]);
							TaxApplication.Activate(users[0].SIN);

							// Save the user/password so that the engine can use it to open the other opened return 
							engineManager.Password = password;

							// If a spouse selected, load it, too
							string m = engineManager.GetString(TaxEngineManager.RETURN_ID, "depSel");
							// depSel holds the spouse's SIN, with empty or "0" meaning none. The
							// spouse is loaded from the same file and each engine is linked to the
							// other's SIN; if no user has that SIN, depSel is cleared and linking
							// turned off.
							if (!String.IsNullOrEmpty(m) && !m.Equals("0")) {
								int spouseSIN = Convert.ToInt32(engineManager.GetData(TaxEngineManager.RETURN_ID, "depSel"));
								UserId spouse = null;
								foreach (UserId s in users) {
									if (s.SIN == spouseSIN) {
										spouse = s;
										break;
									}
								}
								if (spouse != null) {
									int sposid = TaxApplication.Load(drv, spouse);
									TaxEngineManager secondmanager = TaxApplication.EngineForId(sposid);
									secondmanager.Password = password;
									secondmanager.LinkReturns(this.engineManager.SIN);
									this.engineManager.LinkReturns(spouse.SIN);
								} else {
									engineManager.SetData(TaxEngineManager.RETURN_ID, "depSel", "");
									engineManager.IsLinkedReturns = false;
									returnsMgrInt.ReportError("Can not load spouse return!!", "Can not load spouse return!!", TaxEngineSeverity.ERROR);
								}
							}
						}
						// Checked again after loading: if the main SIN or, for linked returns, the
						// spouse SIN from depSel is already listed, the existing entry is
						// selected, the newly loaded engines are closed and false is returned.
						int mySin = Convert.ToInt32(engineManager.GetData(TaxEngineManager.RETURN_ID, "SIN"));
						int spSin = -1;
						if (engineManager.IsLinkedReturns) {
							spSin = Convert.ToInt32(engineManager.GetData(TaxEngineManager.RETURN_ID, "depSel"));
						}

						if (returnsMgrInt.TaxFileExplorer != null) 
						{
							if (returnsMgrInt.TaxFileExplorer.SinExists(mySin) || ((spSin != -1) && (returnsMgrInt.TaxFileExplorer.SinExists(spSin))))
							{
								returnsMgrInt.SetCursor(false);
								engineManager.ReportError(TaxEngineSeverity.ERROR, MSGID.MSG_520);
								returnsMgrInt.ReturnSelected(mySin, taxProcessor);
								// The database stays open only for enterprise installs with
								// database services enabled.
								if (!returnsMgrInt.Enterprise || !returnsMgrInt.DBServicesEnabled) engineManager.CloseDb();
								engineManager.Close();
								if (spSin != -1) {
									TaxEngineManager em = TaxApplication.Engine(spSin);
									em.Close();
								}
								return false;
							} 
						} 
					} 
					catch (Exception e) {
						returnsMgrInt.SetCursor(false);

						// Takes the last four characters as the extension, so "a.s20" gives
						// ".S20".
						string filext = fname.Substring(fname.Length - 4).ToUpper();
						if (filext.Equals(".S20")) {
							returnsMgrInt.ReportError("The system cannot open this File.\nThis file was created with a prior version of ZenleRex and does not contain current fields.\nWhen a new data has been added, the whole File needs to be re-created.\nPlease select <New Return> and re-enter your 2008 tax information.\nYou can also export this file's contents to CSV and import it back\nyou will then be asked if you wish to convert the input to the new locations.", "The system cannot open this File.\nThis file was created with a prior version of ZenleRex and does not contain current fields.\nWhen a new data has been added, the whole File needs to be re-created.\nPlease select <New Return> and re-enter your 2008 tax information.\nYou can also export this file's contents to CSV and import it back\nyou will then be asked if you wish to convert the input to the new locations.", TaxEngineSeverity.ERROR);
						} else {
							// Errors mentioning "malformed" get recovery hints from
							// GetHelpMessages; any other error is reported as corrupt data, with
							// the runtime version added.
							if (e.Message.Contains ("malformed")) {
								returnsMgrInt.ReportError ("The system cannot open " + fname + GetHelpMessages (e), "The system cannot open " + fname + GetHelpMessages (e), TaxEngineSeverity.ERROR);
										
							} else {
								returnsMgrInt.ReportError ("The system cannot open " + fname + " file.\nThe data for this tax file is corrupt.\nPlease select <New Return> and contact our tech support.\n\nThe error message is:\n" + e.Message + "\n .Net Framewrok version:" + Environment.Version, "The system cannot open " + fname + " file.\nThe data for this tax file is corrupt. message:" + e.Message, TaxEngineSeverity.ERROR);
							}
						}
						return false;
					} finally {
						returnsMgrInt.SetCursor (false);
					}


					// set the current file name
					FileName = fname;

					// build the UI
					returnsMgrInt.CreateReturnUI ();

					// change the forms title
					String strName = engineManager.GetData (TaxEngineManager.RETURN_ID, "FirstName") + " " + engineManager.GetData (TaxEngineManager.RETURN_ID, "LastName");
					// Title fields are tab-separated: tax year, full name, file path.
					returnsMgrInt.SetTitle (("\t\t\t\t" + TaxEngineManager.TAX_YEARST + "\t-\t" + strName + "\t-\t" + FileName));

					// Put in list of recently used files
					engineManager.AddFileToHistory (FileName);

					// Now sets controls data	
					int actSIN = Convert.ToInt32(engineManager.GetData(TaxEngineManager.RETURN_ID, "SIN"));

					// check whether this is a linked return. If so then initialize the other return too
					if (engineManager.IsLinkedReturns) {
						// For a linked pair the spouse is activated first, so its processor is
						// built and listed in the explorer before the main return is made current
						// again.
						int spouseReturnId = engineManager.SpouseReturnId; 
						String strNameS = engineManager.GetData (spouseReturnId, TaxEngineManager.RETURN_ID, "FirstName") + " " + engineManager.GetData (spouseReturnId, TaxEngineManager.RETURN_ID, "LastName");
						int spouseSIN = Convert.ToInt32(engineManager.GetData(spouseReturnId, TaxEngineManager.RETURN_ID, "SIN"));

						CurrentReturnId = engineManager.Activate(spouseSIN);
						int myspouseSIN = Convert.ToInt32(engineManager.GetData(TaxEngineManager.RETURN_ID, "depSel"));



						SetTaxProcessor(false, false);

						if (returnsMgrInt.TaxFileExplorer != null) returnsMgrInt.TaxFileExplorer.AddReturn(strNameS, spouseSIN, taxProcessor);
					}
					// Start off with nothing
					CurrentReturnId = engineManager.Activate(actSIN);
					// The main return is activated last so CurrentReturnId, taxProcessor and the
					// UI built next all belong to it.
					SetTaxProcessor(false, false);

					returnsMgrInt.CreateReturnUI();

					if (engineManager.IsLinkedReturns) {
						// Activating the spouse and then actSIN leaves the main return current
						// after the explorer link is made.
						actSIN = engineManager.SIN;
						if (returnsMgrInt.TaxFileExplorer != null)
							returnsMgrInt.TaxFileExplorer.LinkReturn(engineManager.ReturnName, strName, actSIN, taxProcessor);

						int mySIN = Convert.ToInt32(engineManager.GetData(TaxEngineManager.RETURN_ID, "depSel")); 
						int tmp1 = TaxApplication.Activate(mySIN); 
						int tmp2 = TaxApplication.Activate(actSIN); 
					}
					else if (returnsMgrInt.TaxFileExplorer != null)
						returnsMgrInt.TaxFileExplorer.AddReturn(strName, actSIN, taxProcessor);

					// Now update the UI
					returnsMgrInt.ReturnLoaded (false);

					// Backup opened file
					BackupOpenedFile(false);
				}

				//Remember that the file has been loaded aready
				int i = LoadedFiles.Add(fname);
				returnsMgrInt.InitT183();

				return true;
			}
			finally 
			{
				returnsMgrInt.SetCursor (false);
			}
		}

		/// <summary>
		/// Builds the recovery text appended after the file name for a "malformed" error. It is
		/// English when the form language is ENGLISH and French for any other language. Both end
		/// with the exception message, and only the English one adds the runtime version.
		/// </summary>
		internal static String GetHelpMessages(Exception e)
		{
			if (TaxApplication.taxFormLanguage == TaxFormLanguage.ENGLISH)
				return
					".\nThis file may have been damaged because of a computer crash or a computer shutdown" +
						" performed while this file was opened.\nStudio Tax has automatically restored a backup copy of this file." +
						" Please try opening this file again.\nIf this does not work, you can try importing this file (New,Open) from an earlier version that we provide as\n {filename.bak~}, such as in folder C:\\ProgramData\\ZenleRex 2013\\Taxes" +
						"\nor import it to a CSV file, then print the CSV file to fill in your forms manually.\nThe error message is: " + e.Message + "\n .Net Framewrok version:" + Environment.Version;
			return 
					".\nCe fichier a pu être endommagé suite à un crash d'ordinateur ou à un arrêt d'ordinateur alors que celui-ci était ouvert." +
					" ZenleRex a automatiquement restauré une copie de ce fichier.\nAssurez-vous de l'intégrité physique de votre disque dur (ext. C) et re-essayez d'ouvrir le fichier." +
					" Si ceci ne fonctionne pas vous pouvez tenter d'ouvrir le fichier (nouvelles, ouvrir) depuis une version antérieure que nous mettons à la disposition comme\n {nomdufichier.bak~}," +
					" sous le dossier C:\\ProgramData\\ZenleRex 2012\\Taxes   \nou bien l'exporter vers un fichier CSV en imprimant les résultats sur papier et remplir vous-même les feuillets pour les imprimer au coût normal." +
					"\nLe message d'erreur est : " + e.Message;
		}

		/// <summary>
		/// Sets up a return already entered in the current engine and returns silently unless first
		/// name, last name and a non-zero SIN are set. For a linked pair the spouse's processor is
		/// built and its credits claimed before the new return is activated.
		/// </summary>
		public void NewReturn ()
		{
			int sin = Convert.ToInt32(engineManager.GetData(TaxEngineManager.RETURN_ID, "SIN"));

			// Check that the SIN has been set
			if (engineManager.GetData(TaxEngineManager.RETURN_ID, "FirstName").ToString().Length == 0 || engineManager.GetData(TaxEngineManager.RETURN_ID, "LastName").ToString().Length == 0 || sin == 0) 
			{
				return;
			}

			// New Clear the cursor handling
			try {
				returnsMgrInt.SetCursor (true);

				// Now need to create the corresponding UI and tax processor
				returnsMgrInt.CreateReturnUI();
				double properSC = 0;
				// handle return link
				if (engineManager.IsLinkedReturns) {
					int reid = engineManager.SpouseReturnId;
					// A SpouseReturnId of -1 means no spouse return exists, so the link is
					// dropped.
					if (reid != -1) {
						String strNameS = engineManager.GetData (reid, TaxEngineManager.RETURN_ID, "FirstName") + " " + engineManager.GetData (reid, TaxEngineManager.RETURN_ID, "LastName");
						int spouseSIN = Convert.ToInt32(engineManager.GetData(reid, TaxEngineManager.RETURN_ID, "SIN"));
						engineManager.Activate(spouseSIN);
						int targetSIN = Convert.ToInt32(engineManager.GetData(TaxEngineManager.RETURN_ID, "depSel"));
						// An unset depSel (0) on the spouse is pointed back at the new return's
						// SIN.
						if (targetSIN == 0) engineManager.SetData(TaxEngineManager.RETURN_ID, "depSel", sin);
						taxProcessor = CreateTaxProcessor(true, reid, false);
						returnsMgrInt.TaxFileExplorer.AddReturn(strNameS, spouseSIN, taxProcessor);
						// Read after the spouse is activated and before its credits are claimed;
						// this V12 "100" value is later written into field 19099 of both returns.
						properSC = engineManager.GetValue("V12", "100");
						taxProcessor.ClaimCredits(true);
					} else {
						engineManager.UnlinkReturns();
					}
				}


				// Switches back to the new return before its processor is built, so
				// SetTaxProcessor works on it.
				engineManager.Activate(sin);
				if (engineManager.IsLinkedReturns == true) {
					engineManager.SetData(TaxEngineManager.RETURN_ID, "19099", properSC);
				}
				SetTaxProcessor(true, false);

				String strName = engineManager.GetData(TaxEngineManager.RETURN_ID, "FirstName") + " " + engineManager.GetData(TaxEngineManager.RETURN_ID, "LastName");
				returnsMgrInt.SetTitle (!returnsMgrInt.Enterprise ? "\t\t\t\t" + TaxEngineManager.TAX_YEARST + "\t-\t" + strName
					: "\t\t\t\tEnterprise\t" + TaxEngineManager.TAX_YEARST + "\t-\t");
				engineManager.RemoveFileFromHistory();
				if (engineManager.IsLinkedReturns) {
					engineManager.SpouseEngineMgr.RemoveFileFromHistory();
					returnsMgrInt.TaxFileExplorer.LinkReturn(engineManager.ReturnName, strName, sin, taxProcessor);
				} else {
					returnsMgrInt.TaxFileExplorer.AddReturn(strName, sin, taxProcessor);
				}

				// Provincial credits are claimed here only when the processor reports the return
				// as not married.
				if (!((TaxFormProcessor)taxProcessor).IsMaried)
					taxProcessor.ClaimProvincialCredits(true);
				returnsMgrInt.ReturnLoaded(true);

				// If linked returns then we need to reset the 19099 (Family tax credit / SC)
				if (engineManager.IsLinkedReturns) {
					// SC is read with the new return active; the spouse's 19099 gets the saved
					// value, and credits are claimed again when SC is larger, so SC 500 against
					// properSC 300 runs ClaimCredits(true).
					double SC = engineManager.GetValue("V12","100");
					engineManager.SetData(engineManager.SpouseReturnId, TaxEngineManager.RETURN_ID, "19099", properSC);
					if (SC > properSC) taxProcessor.ClaimCredits(true);
				}

				// See if handicap deducitons and provincial credits need to be refreshed
				if (engineManager.GetMultiValue("L13", "152") > 0 || engineManager.GetMultiValue("L13", "171") > 0)
				{
					// L13 and L19 are refreshed only when one of their checked fields is above
					// zero.
					engineManager.RefreshTable("L13");
				}
				if (engineManager.GetValue("L19", "179") > 0)
				{
					engineManager.RefreshTable("L19");
				}
				// Finally intialize lists as they may contain control data from the previous tax file.
				returnsMgrInt.InitT183();
			} finally {
				returnsMgrInt.SetCursor (false);
			}
		}
	}	// end TaxReturnsMgr
}// end namespace ZenleRex
