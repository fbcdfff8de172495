/*
 * Opens tax return files, builds the form object that computes the selected return, runs
 * computations and keeps a backup copy of the current file. Q loads a file, handling password
 * prompts, format fallbacks and locked forms. It then sets U to the selected return's index and M
 * to the path, and calls LoadTaxForm, which goes through W to pick the form type and store it in
 * A. R recomputes through W and LoadTaxForm, and for an amended return it first computes the
 * return being amended so that its amount can be carried over. All of these methods act on the
 * shared JRM.IY return through ActiveReturn, so U must point at the intended return before a form
 * is built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Collections.Specialized;

namespace A
{
    /**
    <summary>
    This class is a wrapper that supports opening and computing tax return files.  It maintains a list of the
    tax return files passed into it, as well as which is the current tax return being worked on.  All other
    methods use this current selected return to perform their computations.
    </summary>
    **/

    public class UK {

        // Public declarations:

        /** The return number of the current tax return being examined/worked on. **/
        public int U;
        /** The filename of the currently loaded file. **/
        public string M; 

         /** A TO representing the tax form.  All tax computations are done through this type object. **/
        public TO A;

        /** Declare a stringcollection to store references to the files that have been passed into this class
         *  as currently opened files. **/
        public StringCollection S;

        /** The host that shows messages, the busy state and the window title. **/
        private CA host;

        // Private declarations:

         /** Our constructor takes the host object, to get at its methods for customization. **/
        public UK(CA U) {
            // The host is held for the life of the object, and every message, title change and
            // lock check below goes through it.
            this.host = U;
        }

        /** We shorten the call to JRM.IY.  **/
        private HRM ActiveReturn {
            // Each read goes through JRM.IY again, so whichever return JRM holds at that moment is
            // the one every method here reads and writes.
            get { return JRM.IY;
            }
        }     

        /** Rewrites the current file if asked and copies it to a backup file. **/
	 
	private void SaveBackup(bool rewrite) {	    
	  // With no current file there is nothing to rewrite or copy, so a null or empty M ends the
	  // call quietly.
	  if (M == null || M.Length == 0) {
  	    return;
	  }
	  try {
            // When rewriting, the file is reopened with the password that Q stored on the return,
            // if there is one.
            if (rewrite) {
		GLM file;
		if ((this.ActiveReturn.VM != null)&&(this.ActiveReturn.VM.Length > 0))
                	file = new GLM(M, this.ActiveReturn.VM);
		else
			file = new GLM(M);

                // YE and AE are the same pair Q uses to load a file and, for a locked form, to
                // close it; both run before the copy below reads M.
                file.YE();
                file.AE();
                // The reference is dropped and a collection is forced before File.Copy reads M.
                file = null;
                System.GC.Collect();
            }
            // The backup sits beside the file, under the same name plus a fixed suffix; Q looks
            // for this same name when it offers a backup at the password prompt.
            string backupFile = M + DO.M(26295);
            // File.Copy without overwrite fails if the target already exists, so an old backup is
            // deleted first.
            if (File.Exists(backupFile)) {
                File.Delete(backupFile);
            }
            File.Copy(M, backupFile);
        }
        catch (Exception error) {
	    // Failures are reported only for a rewrite; when only copying, as after an open, the error
	    // is dropped without a message.
	    if (rewrite) {
            	this.host.JM(DO.M(26310) + error.Message, DO.M(26310) + error.Message, RBY.Error);
	    }
        }
    }

    /// <summary>
    /// Builds the form for the return at index U without reset, keeps it in A and stores A.MUE() on
    /// the return in ZA; callers must set U first.
    /// </summary>
    private void LoadTaxForm(bool compute, bool reset) {
        A = W(compute, this.U, reset);
        ActiveReturn.ZA = A.MUE();
    }

    /** This method creates the tax form object that matches the form of the given return. **/
    internal TO W(bool compute, int returnIndex, bool reset) {
        // The form name is read from the return at returnIndex rather than from U, so R can build
        // a form for the return being amended while another one is selected.
        string formName = ActiveReturn.HA(returnIndex, DO.M(26), DO.M(25516)).ToString();
        // YP is set while the form is built and the return is processed below, and it is cleared
        // just before the form is returned.
        ActiveReturn.YP = true;
        TO form = null;

	// Two kinds of names are folded into canonical ones before matching: a name with one prefix
	// becomes a name that YFY takes, and a name containing another string becomes one that SFY
	// takes.
	if(formName.StartsWith(DO.M(231927))) {
		formName = DO.M(25819);
	}

	if(formName.Contains(DO.M(231946))) {
		formName = DO.M(25735);
	}

        // Each name, or pair of names, maps to one form type and the first match wins; only YH
        // receives the compute flag.
        if (formName == DO.M(25533)) { form = new AFY(ActiveReturn, returnIndex); }
        else if (formName == DO.M(25548)) { form = new TBY(ActiveReturn, returnIndex); }
        else if (formName == DO.M(25563) || formName == DO.M(25596)) { form = new BBY(ActiveReturn, returnIndex); }
        else if (formName == DO.M(25637) || formName == DO.M(25688)) { form = new EFY(ActiveReturn, returnIndex); }
        else if (formName == DO.M(25735) || formName == DO.M(231973)) { form = new SFY(ActiveReturn, returnIndex); }
        else if (formName == DO.M(25819) || formName == DO.M(232012)) { form = new YFY(ActiveReturn, returnIndex); }
        else if (formName == DO.M(25873) || formName == DO.M(25900)) { form = new UFY(ActiveReturn, returnIndex); }
        else if (formName == DO.M(232041)) { form = new YH(ActiveReturn, returnIndex, compute); }
        else if (formName == DO.M(25948)) { form = new FBY(ActiveReturn, returnIndex); }
        else if (formName == DO.M(25965)) { form = new LLM(ActiveReturn, returnIndex); }
        else if (formName == DO.M(25990) || formName == DO.M(26033)) { form = new PFY(ActiveReturn, returnIndex); }
        else if (formName == DO.M(26084)) { form = new RLM(ActiveReturn, returnIndex); }
        else if (formName == DO.M(26095)) { form = new MFY(ActiveReturn, returnIndex); }

        // A name that matched nothing above but starts and ends with two fixed strings still gets
        // a YH form.
        if (form == null && (formName.StartsWith(DO.M(232052))) && (formName.EndsWith(DO.M(232057)))) {
            form = new YH(ActiveReturn, returnIndex, compute);
        }

        // No form can show the return: the open or compute ends here, and its caller shows why.
        if (form == null) {
            // JRM.C chooses the language of the message, and both texts include the unmatched form
            // name.
            throw new Exception(JRM.C == BLM.M ? DO.M(26110) + formName + DO.M(26155) : DO.M(26192) + formName + DO.M(26239));
        }

        // With reset set, DG runs on the new form before the return is processed; LoadTaxForm
        // never asks for this.
        if (reset) {
            form.DG();
        }

        // The return is handed to JRM, and then GP runs between two DP calls on different
        // sections, in this fixed order, before the form is returned.
        JRM.BY(ActiveReturn);
        ActiveReturn.DP(DO.M(26274));
        ActiveReturn.GP();
        ActiveReturn.DP(DO.M(17849));
        ActiveReturn.YP = false;

        return form;
    }

    /** This is the main method used to open a tax return file.  It loads the file, asking for a password
    when one is needed, stores a reference to it in a StringCollection, and makes it the current tax return.
    If the return amends another return of the file, that return is loaded too. **/
    public bool Q(string U) {
        // A missing file is reported through the host with two texts, and nothing is opened.
        if (File.Exists(U) == false) {
            this.host.VM(false);
            this.host.JM(DO.M(232064) + U, DO.M(232105) + U, RBY.Error);
            return false;
        }

        // S is created on the first call, so it stays null until a first open is attempted.
        if (this.S == null) {
            this.S = new StringCollection();
        }

        // A path already in S is refused with false and no message, and the current return is left
        // as it is; the match is an exact, case-sensitive comparison.
        foreach (string openedFile in this.S) {
            if (openedFile.Equals(U)) {
                return false;
            }
        }

        // The password stays empty unless the loop below sets it; it is later stored on the return
        // and on the original return.
        string password = "";
        bool loadFile = true;

        try {
            this.host.VM(true);
            if (U != null) {
                try {
                    if (loadFile) {
                        bool notLoaded = true;
                        GLM file = new GLM(U);
                        try {
                            file.YE();
                            notLoaded = false;

                            // TLM.A falls back from Current to Previous to Legacy only when
                            // host.XM is set and host.KM is not; otherwise only Current is tried,
                            // and a failure goes to the catch below.
                            if (this.host.XM && !this.host.KM) {
                                try {
                                    TLM.A(file, FLM.Current);
                                } catch {
                                    try {
                                        TLM.A(file, FLM.Previous);
                                    } catch {
                                        TLM.A(file, FLM.Legacy);
                                    }
                                }

                            }
                            else {
                                TLM.A(file, FLM.Current);
                            }
                        }
                        catch (Exception openError) {

                            bool skipRethrow = false;

                            // Two file extensions are refused with a message built from HRM.M - 1
                            // and HRM.A, so with HRM.M at 5 the text shows 4; the open ends with
                            // false.
                            if (U.ToLower().EndsWith(DO.M(232186)) || U.ToLower().EndsWith(DO.M(32150))) {
                                this.host.VM(false);                                
                                this.host.JM(DO.M(232195) + (HRM.M - 1) + DO.M(232232) + HRM.A + DO.M(232265) + (HRM.M - 1) + DO.M(232324) + HRM.A + DO.M(232343),
                                    DO.M(232404) + (HRM.M - 1) + DO.M(232479) + HRM.A + DO.M(232514) + (HRM.M - 1) + DO.M(232583), RBY.Error);
                                return false;
                            }

        		    // A third extension gets its own message and also ends the open with false.
        		    if (U.ToLower().EndsWith(DO.M(232664))) {
                		this.host.JM(DO.M(232673), DO.M(233083), RBY.Error);
				return false;                                
			    }

                            string errorMessage = openError.Message;
                        
                            if (!skipRethrow) {
                                // Only a failure of YE itself with the password-required message
                                // goes on to the prompt; if YE succeeded and TLM.A failed, or any
                                // other message came back, the exception goes to the outer catch.
                                if (!notLoaded || !errorMessage.Equals(DO.M(233573))) {
                                    throw;
                                }
                            }

                            // Asking for a password for this file.

                            string prompt = "";
                            string alternateFile = "";

                           // The loop runs while the last error is the password-required message;
                           // errorMessage is cleared first, so a successful open ends the loop.
                           while (errorMessage.Equals(DO.M(233573))) {
                                errorMessage = "";
                                try {
                                    int choice;
                                    // Choice 0 cancels the open with false. Choice 2 switches U to
                                    // the backup path offered in alternateFile, so from then on
                                    // the backup is what gets opened and, on success, what becomes
                                    // M and is added to S.
                                    password = this.host.IM(prompt, alternateFile, out choice); // show password form
                                    if (choice == 0) { return false; }
                                    if (choice == 2) { U = alternateFile; }
                                    file = new GLM(U, password);
                                    file.YE();
                                    notLoaded = false;
                                }
                                catch (Exception retryError) {
                                    // A failed try sets the retry prompt in French or in the other
                                    // language. If a backup of the file exists, a hint is appended
                                    // to the prompt and the backup is offered at the next prompt.
                                    errorMessage = retryError.Message;

                                        if (JRM.C == BLM.French) { prompt = DO.M(233590); }
                                        else { prompt = DO.M(233912); } // incorrect password
                                        string backupFile = U + DO.M(26295);
                                        if (File.Exists(backupFile)) {

                                            if (JRM.C == BLM.French) { prompt += DO.M(234178); }
                                            else { prompt += DO.M(234310); }

                                            alternateFile = backupFile;
                                        }
                                    }
                            }
                        }

                        // This is reached with notLoaded still true only when the loop ended on a
                        // different error; reopening with the last password then either succeeds
                        // or throws into the outer handler.
                        if (notLoaded) {
                            file = new GLM(U, password);
                            file.YE();
                            TLM.A(file, FLM.Current);
                            notLoaded = false;
                        }

			// SE(null) gives the file's pages; an empty list is an error, and from here on
			// pages[0] is taken as the main return.
			List<HLM> pages = file.SE(null);
			if (pages.Count == 0) throw new Exception((JRM.C == BLM.French) ? DO.M(234604) : DO.M(234444));

                       // check if the form of the main return is locked
                       if (this.host.SM != null && this.host.SM.DoesTaxReturnExists(pages[0].C)) {
                            // When the first page's code is locked in host.SM, the error is
                            // recorded on the return and the file is closed with AE before false
                            // is returned.
                            this.host.VM(false);
	                    this.ActiveReturn.VS(RBY.Error, DBY.FormLocked);
                            file.AE();
                            return false;
                       }
                
                        // ZY gives the index of the main return within JRM, and that index becomes
                        // U, the current return.
                        this.U = JRM.ZY(file, pages[0]);

                        // get the form code of the main return
                        int mainFormCode = JRM.OY(pages[0].C);

                        // The password is kept on the return so that SaveBackup can reopen the
                        // file with it.
                        this.ActiveReturn.VM = password;

                        string amendedFlag = this.ActiveReturn.GA(DO.M(26), DO.M(19303));

                        // When the amended flag is set, the first page whose code matches the
                        // return's original-code field is looked up.
                        if (amendedFlag.Equals(DO.M(6381))) {

                            int originalCode = Convert.ToInt32(this.ActiveReturn.HA(DO.M(26), DO.M(19328)));

                            HLM originalPage = null;

                            // get the page of the return that is amended

                            foreach (HLM page in pages) {
                                if (page.C == originalCode) {
                                    originalPage = page;
                                    break;
                                }
                            }

                            // When that page is found, the two returns are linked both ways: the
                            // original gets the amended return's GE and the same password, and the
                            // amended return gets the original page's code.
                            if (originalPage != null) {
                                int originalIndex = JRM.ZY(file, originalPage);
                                HRM originalReturn = JRM.DY(originalIndex);
                                originalReturn.VM = password;
                                originalReturn.UM(ActiveReturn.GE);
                                this.ActiveReturn.UM(originalPage.C);
                            }
                            else {
                                // When the page is missing, the flag is reset and TY is cleared,
                                // so the return is treated as not amended; the user is told and
                                // the open goes on.
                                this.ActiveReturn.HP(DO.M(26), DO.M(19303), DO.M(19347));
                                this.ActiveReturn.TY = false;
                                this.host.JM(DO.M(234792), DO.M(234928), RBY.Error);
                            }
                        }
                    }

                    // This lock check covers the return's own number and, for an amended return,
                    // the return it amends; if either is locked, the open ends with false after
                    // the host and both returns are told through LM and ZM.
                    int returnCode = Convert.ToInt32(this.ActiveReturn.HA(DO.M(26), DO.M(19147)));
                    int originalReturnCode = -1;

                    if (this.ActiveReturn.TY) {
                        originalReturnCode = Convert.ToInt32(this.ActiveReturn.HA(DO.M(26), DO.M(19328)));
                    }

                    if (this.host.SM != null) {
                        if (this.host.SM.DoesTaxReturnExists(returnCode) || (originalReturnCode != -1 && this.host.SM.DoesTaxReturnExists(originalReturnCode))) {
                            
                            this.host.VM(false);                            
		            this.ActiveReturn.VS(RBY.Error, DBY.FormLocked);
                            this.host.LM(returnCode, this.A);
                            // ActiveReturn.LM is skipped only when both host.XM and host.KM are
                            // set.
                            if (!this.host.XM || !this.host.KM) {
                                this.ActiveReturn.LM();
                            }
                            this.ActiveReturn.ZM();

                            if (originalReturnCode != -1) {
                                HRM originalReturn = JRM.GY(originalReturnCode);
                                originalReturn.ZM();
                            }
                            return false;                   
                        }
                    }
		}
		catch (Exception loadError) {
                    this.host.VM(false);

                    // The last four characters of the path, upper-cased, pick the message, and one
                    // extension has its own text.
                    string extension = U.Substring((U.Length - 4)).ToUpper();

                    if (extension.Equals(DO.M(30593))) {
                        this.host.JM(DO.M(235062), DO.M(235470), RBY.Error);
                    }

                    else if (loadError.Message.Contains(DO.M(19416))) {
                        // Errors whose message contains a fixed text are worded by L; all other
                        // errors show their message and, in one of the two texts, the runtime
                        // version.
                        this.host.JM(DO.M(235958) + U + L(loadError), DO.M(235989) + U + L(loadError), RBY.Error);
                    }
                    else {
                        this.host.JM(DO.M(235958) + U + DO.M(236042) + loadError.Message + DO.M(236077) + System.Environment.Version.ToString(), DO.M(235989) + U + DO.M(236118) + loadError.Message, RBY.Error);

                    }

                    return false;
                }
                finally {
                    // This inner finally clears host.VM before the forms are built below, and the
                    // outer finally clears it again on every exit.
                    this.host.VM(false);
                }

                // If the backup was chosen at the password prompt, U now holds the backup's path,
                // so that path becomes M and is the one added to S.
                M = U;
                host.NM();

                string returnTitle = this.ActiveReturn.HA(DO.M(26), DO.M(43)) + DO.M(62) + this.ActiveReturn.HA(DO.M(26), DO.M(65));

		// The window title joins a fixed text, HRM.A, the return's title and the path, separated
		// by the same fixed text.
		this.host.WM(DO.M(15070) + HRM.A + DO.M(19227) + returnTitle + DO.M(19227) + M);

                // UY is given the path that now belongs to the return.
                this.ActiveReturn.UY(M);

                int returnNumber = Convert.ToInt32(this.ActiveReturn.HA(DO.M(26), DO.M(19147)));

                // load the return that this amended return changes first
		if (this.ActiveReturn.TY) {
                    // For an amended return, the original is selected through BY and FM and its
                    // form is built first, without computing, and registered with host.SM; the
                    // amended return is built after it, so A ends up holding the amended return's
                    // form.
                    int originalIndex = this.ActiveReturn.BY;
                    string originalTitle = this.ActiveReturn.HA(originalIndex, DO.M(26), DO.M(43)) + DO.M(62) + this.ActiveReturn.HA(originalIndex, DO.M(26), DO.M(65));
                    int originalNumber = Convert.ToInt32(this.ActiveReturn.HA(originalIndex, DO.M(26), DO.M(19147)));

                    this.U = this.ActiveReturn.FM(originalNumber);
                    int originalCode = Convert.ToInt32(this.ActiveReturn.HA(DO.M(26), DO.M(19328)));

                    LoadTaxForm(false, false);

                    if (host.SM != null) {
                        host.SM.AddVerfiedForm(originalTitle, originalNumber, A);
                    }
                }

                // FM turns the return number back into an index; U is set again here because
                // loading the original changed it.
                this.U = ActiveReturn.FM(returnNumber);
                LoadTaxForm(false, false);
                host.NM();
                
                if (this.ActiveReturn.TY) {

                    // For an amended return the number registered is GE, the same value given to
                    // the original return as its link during the load above.
                    returnNumber = this.ActiveReturn.GE;

                    if (host.SM != null) {
                        host.SM.AddVerifiedForm(ActiveReturn.YY, returnTitle, returnNumber, A);
                    }

                    int originalCode = Convert.ToInt32(this.ActiveReturn.HA(DO.M(26), DO.M(19328)));

                    JRM.OY(originalCode);
                    JRM.OY(returnNumber);
                }

                else if (host.SM != null) {
                    host.SM.AddVerfiedForm(returnTitle, returnNumber, A);
                }

                host.QM(false);

                // The backup is only copied here, not rewritten, and a failed copy is not
                // reported.
                SaveBackup(false);
            }
            // The path is recorded only after a successful open, so a failed open can be tried
            // again with the same path.
            S.Add(U);

            host.RM();

            return true;
        }
        finally {
            host.VM(false);
        }
    }

    /// <summary>
    /// English messages add the runtime version after the error text; other languages get only a
    /// prefix and the text.
    /// </summary>
    internal static string L(Exception error)
    {
        if (JRM.C != BLM.English)
        {
            return DO.M(236163) + error.Message;
        }
        else
        {
            return DO.M(236609) + error.Message + DO.M(236077) + System.Environment.Version.ToString();
        }
    }

    /** This method performs computations on the current tax return held in the memory buffer using the corresponding
     * computational class methods. **/
    public void R() {

        // Don't compute if no return number is entered
        int returnNumber = Convert.ToInt32(this.ActiveReturn.HA(DO.M(26), DO.M(19147)));

        // Nothing is computed when either title field is empty or the return number is 0.
        if ((this.ActiveReturn.HA(DO.M(26), DO.M(43))).ToString().Length == 0 ||
            ((this.ActiveReturn.HA(DO.M(26), DO.M(65))).ToString().Length == 0 || returnNumber == 0)) {
            return;
        }

        try {
            // VM is set for the whole computation and cleared by the finally, including when W
            // throws for an unknown form.
            host.VM(true);
            host.NM();

            // originalAmount stays 0 unless the return is amended and BY is not -1.
            double originalAmount = 0;

            // For an amended return, the original is computed first so that its amount can be
            // carried into the amended one.
            if (this.ActiveReturn.TY) {
                int originalIndex = this.ActiveReturn.BY;
                if (originalIndex != -1) {
                    string originalTitle = this.ActiveReturn.HA(originalIndex, DO.M(26), DO.M(43)) + DO.M(62) + this.ActiveReturn.HA(originalIndex, DO.M(26), DO.M(65));
                    int originalNumber = Convert.ToInt32(this.ActiveReturn.HA(originalIndex, DO.M(26), DO.M(19147)));

                    int selectedOriginal = this.ActiveReturn.FM(originalNumber);

                    int originalCode = Convert.ToInt32(this.ActiveReturn.HA(DO.M(26), DO.M(19328)));

                    // A zero original-code field is filled with the return number.
                    if (originalCode == 0) {
                        this.ActiveReturn.HP(DO.M(26), DO.M(19328), returnNumber);
                    }

                    // W with compute set computes the original at its own index, so A briefly
                    // holds the original's form.
                    this.A = W(true, originalIndex, false);

                    if (host.SM != null) host.SM.AddVerfiedForm(originalTitle, originalNumber, A);

		    originalAmount = this.ActiveReturn.WA(DO.M(19154), DO.M(19181));

                    A.NG(true);

                }

                else {
                    // With BY at -1, no original is computed; EM runs instead and originalAmount
                    // stays 0.
                    this.ActiveReturn.EM();
                }
            }

            int selectedReturn = this.ActiveReturn.FM(returnNumber);

            if (this.ActiveReturn.TY) {
                // The original's amount is written into the amended return before the computation
                // below runs.
                this.ActiveReturn.HP(DO.M(26), DO.M(19196), originalAmount);
            }

            // Computes the current return: W builds its form with compute set, and A now holds
            // that form.
            LoadTaxForm(true, false);

	    string returnTitle = this.ActiveReturn.HA(DO.M(26), DO.M(43)) + DO.M(62) + this.ActiveReturn.HA(DO.M(26), DO.M(65));

            // With host.XM set, the title leaves out the return's title.
            this.host.WM(this.host.XM ? DO.M(18904) + HRM.A + DO.M(19227) : DO.M(15070) + HRM.A + DO.M(19227) + returnTitle);

            this.ActiveReturn.EY();

            if (this.ActiveReturn.TY) {
                // An amended return also runs EY on FY and is registered with YY.
                this.ActiveReturn.FY.EY();
		if (host.SM != null) host.SM.AddVerifiedForm(this.ActiveReturn.YY, returnTitle, returnNumber, A);
            } else if (host.SM != null) host.SM.AddVerfiedForm(returnTitle, returnNumber, A);

	        // IG(true) runs only when A.IF is not already set.
	        if (!A.IF) A.IG(true);
            
            this.host.QM(true);

            if (this.ActiveReturn.TY) {
                // The original amount is first written to the original return's field, and then
                // the amounts are compared: with 1200 before and 1500 now NG(true) runs, but with
                // 1200 and 1000 it does not.
                double amendedAmount = this.ActiveReturn.WA(DO.M(19154), DO.M(19181));

                this.ActiveReturn.HP(this.ActiveReturn.BY, DO.M(26), DO.M(19196), originalAmount);

                if (amendedAmount > originalAmount) {
                    A.NG(true);
                }
            }

            // DP runs for a section only when one of its amounts is above 0.
            if (this.ActiveReturn.YS(DO.M(19234), DO.M(19249)) > 0 || this.ActiveReturn.YS(DO.M(19234), DO.M(19262)) > 0) {
                this.ActiveReturn.DP(DO.M(19234));
            }

            if (this.ActiveReturn.WA(DO.M(19275), DO.M(19290)) > 0) {
            	this.ActiveReturn.DP(DO.M(19275));
            }
            
            // RM is reached only when the computation finished without an exception.
            this.host.RM();
        }
        finally {
            this.host.VM(false);
        }
    }
}
}
