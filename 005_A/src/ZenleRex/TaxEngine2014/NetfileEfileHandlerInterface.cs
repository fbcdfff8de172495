namespace ZenleRex.TaxEngine2014
{
    /// <summary>
    /// This interface enables the Class that executes the Netfile/Efile "things"
    /// to call special methods on the Front End Form which implements this for a particular version
    /// </summary>
    public interface NetfileEfileHandlerInterface
    {
        /// <summary>
        /// Method to actually generate the Netfile xml
        /// </summary>
        /// <param name="fileName">File name where to record the XML</param>
        /// <param name="progress">This is a callback to the running form to provide an indication that the
        /// Netfile XML generation is "not hung"
        /// </param>
        void GenNetFile(string fileName, NetfileProgress progress);
        /// <summary>
        /// Returns the T1135 XML as a string rather than writing it to a file, so the caller
        /// decides where it goes.
        /// </summary>
        string GenT1135XMLNetFile();


        /// <summary>
        /// Quebec counterpart of GenNetFile; forPrint selects output meant for printing instead of
        /// transmission.
        /// </summary>
        void GenQCNetFile(string fileName, NetfileProgress progress, bool forPrint);
        /// <summary>
        /// Hook run after a Netfile file has been generated.
        /// </summary>
        void PostProcessNetfile();

        /// <summary>
        /// Method used to determine if the form is eligible to be Netfiled
        /// </summary>
        /// <returns>A collection of strings that contain the reasons if not eligible</returns>
        System.Collections.Specialized.StringCollection EligibleForNetfile(bool forQC);

        /// <summary>
        /// Method to validate the form for useable data to Netfile (e.g. SIN is valid, etc
        /// </summary>
        /// <returns>A collection of strings that contain the reasons if not valid</returns>
        System.Collections.Specialized.StringCollection ValidateForNetfile();
        /// <summary>
        /// Overload that lets the caller pick the federal or the Quebec rule set; the parameterless
        /// overload gives no such choice.
        /// </summary>
        System.Collections.Specialized.StringCollection ValidateForNetfile(bool forQC);

        /// <summary>
        /// Method to return the Netfile prompts that were captured during Netfile validation
        /// </summary>
        System.Collections.ArrayList GetNetfilePrompts();

        /// <summary>
        /// Method to return the Netfile warnings that were captured during Netfile validation
        /// </summary>
        System.Collections.Specialized.StringCollection GetNetfileWarnings();

        /// <summary>
        /// Processes lines that only take part in Netfile and not in the regular return.
        /// </summary>
        void ProcessNetfileOnlyLines();
    }
}
