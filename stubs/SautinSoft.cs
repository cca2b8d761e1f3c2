// Stand-in for SautinSoft.UseOffice, which drives Microsoft Word (a host program not rebuilt here).
// The Serial is kept and never checked. InitWord answers that Word is there; ConvertFile turns a
// text file into a document itself: .doc as RTF (which Word and LibreOffice open), .docx as a
// minimal WordprocessingML package.
using System.IO;
using System.Security;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

namespace SautinSoft
{
    public class UseOffice
    {
        public enum eDirection { TXT_to_DOC, TXT_to_DOCX }

        public string Serial { get; set; }

        public int InitWord()
        {
            return 0;
        }

        public void CloseWord()
        {
        }

        public int ConvertFile(string inputFile, string outputFile, eDirection direction)
        {
            string[] lines = File.ReadAllLines(inputFile);
            StringBuilder text = new StringBuilder();
            if (direction == eDirection.TXT_to_DOC)
            {
                text.Append("{\\rtf1\\ansi\\deff0{\\fonttbl{\\f0 Calibri;}}\\f0\\fs22\n");
                foreach (string line in lines)
                {
                    foreach (char c in line)
                        text.Append(c == '\\' || c == '{' || c == '}' ? "\\" + c : c > 127 ? "\\u" + (short)c + "?" : c.ToString());
                    text.Append("\\par\n");
                }
                File.WriteAllText(outputFile, text.Append("}").ToString(), Encoding.ASCII);
                return 0;
            }
            foreach (string line in lines)
                text.Append("<w:p><w:r><w:t xml:space=\"preserve\">" + SecurityElement.Escape(line) + "</w:t></w:r></w:p>");
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(outputFile)))
            {
                Put(zip, "[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/></Types>");
                Put(zip, "_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/></Relationships>");
                Put(zip, "word/document.xml", "<w:document xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\"><w:body>" + text + "</w:body></w:document>");
            }
            return 0;
        }

        private static void Put(ZipOutputStream zip, string name, string xml)
        {
            zip.PutNextEntry(new ZipEntry(name));
            byte[] data = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + xml);
            zip.Write(data, 0, data.Length);
        }
    }
}
