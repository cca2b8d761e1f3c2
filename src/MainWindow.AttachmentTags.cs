/*
 * Maps an attachment file name to a bracketed type tag by lowercasing the name and testing its
 * extension. The form field iAttachmentTags picks which of four mapping tables applies. The tables
 * share most entries but differ in how .nsf, .ppt, .xls and .xml are tagged, and tables 2 and 3
 * give identical results. An empty string means no tag applies.
 */
using System;
using System.Windows.Forms;

namespace OLMConverterWizard
{

   public partial class MainWindow : Form
   {

        /// <summary>
        /// Determines the file type tag for the specified FileName in the current output mode.
        /// </summary>
        /// <param name="FileName">Name of the file.</param>
        /// <returns>String indicating the file type, or an empty string when the extension is not recognised.</returns>
        private string GetFileTypeTag(string FileName)
        {
            // The empty string is the fallback for unmatched extensions and for any
            // iAttachmentTags value outside 0 to 3, since the switch has no default case. For such
            // values FileName is never read, so a null name only throws inside one of the four
            // branches.
            string result = string.Empty;
            switch (iAttachmentTags)
            {
                case 0:

                    // The comparison ignores case through ToLower, so "Report.PDF" yields
                    // "[file/pdf]". Each test is a suffix check, so ".doc" does not match
                    // "a.docx", and the order within such pairs does not matter. Names such as
                    // "page.htm" or "pic.jpe" fall through unmatched. In this branch ".nsf" keeps
                    // its own tag, ".ppt" gets "[file/ppt]", and ".xls" and ".xml" return empty.
                    if (FileName.ToLower().EndsWith(".nsf")) { result = "[file/nsf]"; }
                    else if (FileName.ToLower().EndsWith(".xlsx")) { result = "[file/xlsx]"; }
                    else if (FileName.ToLower().EndsWith(".ppt")) { result = "[file/ppt]"; }
                    else if (FileName.ToLower().EndsWith(".pptx")) { result = "[file/pptx]"; }
                    else if (FileName.ToLower().EndsWith(".doc") || FileName.ToLower().EndsWith(".docx")) { result = "[file/docx]"; }
                    else if (FileName.ToLower().EndsWith(".txt") || FileName.ToLower().EndsWith(".log")) { result = "[file/txt]"; }
                    else if (FileName.ToLower().EndsWith(".jpg") || FileName.ToLower().EndsWith(".jpeg")) { result = "[file/jpg]"; }
                    else if (FileName.ToLower().EndsWith(".pdf")) { result = "[file/pdf]"; }
                    else if (FileName.ToLower().EndsWith(".html")) { result = "[file/html]"; }

                    break;
                case 1:

                    // Here ".nsf" and ".xls" both map to "[file/xls]" and ".ppt" is folded into
                    // "[file/pptx]". ".xml" is recognised only in this branch.
                    if (FileName.ToLower().EndsWith(".nsf") || FileName.ToLower().EndsWith(".xls")) { result = "[file/xls]"; }
                    else if (FileName.ToLower().EndsWith(".xlsx")) { result = "[file/xlsx]"; }
                    else if (FileName.ToLower().EndsWith(".ppt")) { result = "[file/pptx]"; }
                    else if (FileName.ToLower().EndsWith(".pptx")) { result = "[file/pptx]"; }
                    else if (FileName.ToLower().EndsWith(".doc") || FileName.ToLower().EndsWith(".docx")) { result = "[file/docx]"; }
                    else if (FileName.ToLower().EndsWith(".txt") || FileName.ToLower().EndsWith(".log")) { result = "[file/txt]"; }
                    else if (FileName.ToLower().EndsWith(".jpg") || FileName.ToLower().EndsWith(".jpeg")) { result = "[file/jpg]"; }
                    else if (FileName.ToLower().EndsWith(".pdf")) { result = "[file/pdf]"; }
                    else if (FileName.ToLower().EndsWith(".html")) { result = "[file/html]"; }
                    else if (FileName.ToLower().EndsWith(".xml")) { result = "[file/xml]"; }

                    break;
                case 2:

                    // ".nsf" is tagged "[file/xlsx]" and ".ppt" becomes "[file/pptx]". ".xls" and
                    // ".xml" return empty.
                    if (FileName.ToLower().EndsWith(".nsf")) { result = "[file/xlsx]"; }
                    else if (FileName.ToLower().EndsWith(".xlsx")) { result = "[file/xlsx]"; }
                    else if (FileName.ToLower().EndsWith(".ppt")) { result = "[file/pptx]"; }
                    else if (FileName.ToLower().EndsWith(".pptx")) { result = "[file/pptx]"; }
                    else if (FileName.ToLower().EndsWith(".doc") ||
                             FileName.ToLower().EndsWith(".docx")) { result = "[file/docx]"; }
                    else if (FileName.ToLower().EndsWith(".txt") ||
                             FileName.ToLower().EndsWith(".log")) { result = "[file/txt]"; }
                    else if (FileName.ToLower().EndsWith(".jpg") ||
                             FileName.ToLower().EndsWith(".jpeg")) { result = "[file/jpg]"; }
                    else if (FileName.ToLower().EndsWith(".pdf")) { result = "[file/pdf]"; }
                    else if (FileName.ToLower().EndsWith(".html")) { result = "[file/html]"; }

                    break;
                case 3:

                    // This branch repeats branch 2 entry for entry, but as separate code, so
                    // editing one does not change the other.
                    if (FileName.ToLower().EndsWith(".nsf")) { result = "[file/xlsx]"; }
                    else if (FileName.ToLower().EndsWith(".xlsx")) { result = "[file/xlsx]"; }
                    else if (FileName.ToLower().EndsWith(".ppt")) { result = "[file/pptx]"; }
                    else if (FileName.ToLower().EndsWith(".pptx")) { result = "[file/pptx]"; }
                    else if (FileName.ToLower().EndsWith(".doc") ||
                             FileName.ToLower().EndsWith(".docx")) { result = "[file/docx]"; }
                    else if (FileName.ToLower().EndsWith(".txt") ||
                             FileName.ToLower().EndsWith(".log")) { result = "[file/txt]"; }
                    else if (FileName.ToLower().EndsWith(".jpg") ||
                             FileName.ToLower().EndsWith(".jpeg")) { result = "[file/jpg]"; }
                    else if (FileName.ToLower().EndsWith(".pdf")) { result = "[file/pdf]"; }
                    else if (FileName.ToLower().EndsWith(".html")) { result = "[file/html]"; }

                    break;
            }

            // For example, "build.LOG" gives "[file/txt]" in all four branches, while "data.xml"
            // gives a tag only when iAttachmentTags is 1.
            return result;
        }
   }
}
