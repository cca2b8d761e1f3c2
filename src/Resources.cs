using System.Collections.Generic;

namespace OLMConverterWizard
{
    /// <summary>The strings that the wizard reads.</summary>
    internal static class Resources
    {
        /// <summary>
        /// An RTF document held in verbatim strings, so the backslashes reach the RTF parser
        /// unchanged. "\par" ends a paragraph, and the braces group formatting.
        /// </summary>
        public const string RTFConverterPageContent = @"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20{\b\fs28 Welcome to the OLM Converter Wizard}\par\par " +
            @"This wizard reads Outlook for Mac archives (.olm) and converts the mail folders you choose to PST, MSG, EML, TXT, DXL, HTML, XML, DOC, DOCX, " +
            @"a TGZ archive, a Lotus Notes NSF, an Office 365 mailbox, MBOX, a backup or a migration folder.\par\par " +
            @"1. Select an OLM file or a folder of OLM files.\par 2. Tick the mail folders to convert.\par 3. Choose the output format and the destination.\par\par " +
            @"Click Next to continue.\par}";
        /// <summary>The registry key name of the edition, each character XOR 10.</summary>
        public const string Licensed = "EFGIed|ox~ox]cpkxn$Fciodio";
        public const string OLM2PST_MessageEXCOLMProperties = "MessageEXCOLMProperties";
        public const string OLNofficeVersion = "OfficeVersion";
        public const string Office2K = "Office2000";
        public const string Office2K3 = "Office2003";
        public const string Office2K7 = "Office2007";
        public const string KernalPathPSTValue = "OLM Converter Wizard - Full Edition";
        public const string KernalPathEMLCalValue = "OLM Converter Wizard - Standard Edition";
        public const string KernalPathEMLBatchValue = "OLM Converter Wizard - Batch Edition";
        public const string KernalPathEMLValue = "OLM Converter Wizard - Basic Edition";
        public const string PSTFileExtension = ".pst";
        public const string Welcome = "Welcome";
        public const string Information = "Source";
        public const string SelectOption = "Select Mail Folders";
        public const string ModePstOutlook = "Next >";
        public const string OLMElite = "Options";
        public const string NEXT = "Convert";
    }

    /// <summary>The strings that the code reads by number.</summary>
    internal static class EncodedStrings
    {
        private static readonly Dictionary<int, string> Strings = new Dictionary<int, string>
        {
            { 1, "." }, { 2302, " " }, { 11407, "gnu" }, { 11589, "Do you want to see the Destination Folder ?" }, { 11837, "explorer" },
            { 11862, "Release " }, { 12048, "mail" }, { 12057, ".ntf" }, { 12066, "-Default-" }, { 12206, "/" }, { 12209, ". The path is in " }
        };

        /// <summary>
        /// An id missing from the table throws KeyNotFoundException. For example, Get(11837) gives
        /// "explorer" and Get(12057) gives ".ntf".
        /// </summary>
        public static string Get(int id)
        {
            return Strings[id];
        }
    }

    public delegate void SetLabelDelegate(int value);
    public delegate void SetNotesLabelDelegate(string value);
    public delegate void MyDelegate();
    public delegate void BackUpButtonsStatsInvoke();

    public class FolderInfoClass
    {
    }
}
