// Stand-in for the Lotus Notes / Domino client (a host program that is not rebuilt here).
// A database is a plain XML file at its path, holding one <document> per saved document,
// with its items and the folder it was put in. It is not a real NSF.
using System.Collections.Generic;
using System.Xml.Linq;

namespace Domino
{
    public enum ACLLEVEL { ACLLEVEL_NOACCESS, ACLLEVEL_DEPOSITOR, ACLLEVEL_READER, ACLLEVEL_AUTHOR, ACLLEVEL_EDITOR, ACLLEVEL_DESIGNER, ACLLEVEL_MANAGER }

    public class NotesSession
    {
        public string NotesVersion { get { return "Release 9.0.1"; } }

        public void Initialize(string password)
        {
        }

        public NotesDatabase GetDatabase(string server, string fileName, bool createOnFail)
        {
            return new NotesDatabase(fileName);
        }
    }

    public class NotesSessionClass : NotesSession
    {
    }

    public class NotesDatabase
    {
        private readonly string filePath;
        private readonly XElement database;

        internal NotesDatabase(string filePath)
        {
            this.filePath = filePath;
            database = new XElement("database", new XAttribute("path", filePath));
        }

        public NotesDatabase CreateFromTemplate(string server, string fileName, bool inherit, int maxSize)
        {
            NotesDatabase created = new NotesDatabase(fileName);
            created.database.Add(new XAttribute("template", filePath));
            created.database.Save(fileName);
            return created;
        }

        public void GrantAccess(string name, ACLLEVEL level)
        {
            database.Add(new XElement("acl", new XAttribute("name", name), new XAttribute("level", level)));
        }

        public NotesDocument CreateDocument()
        {
            return new NotesDocument(this);
        }

        internal void Save(XElement document)
        {
            if (document.Parent == null)
                database.Add(document);
            database.Save(filePath);
        }
    }

    public class NotesDocument
    {
        private readonly NotesDatabase database;
        private readonly XElement document = new XElement("document");

        internal NotesDocument(NotesDatabase database)
        {
            this.database = database;
        }

        public void ReplaceItemValue(string name, object value)
        {
            document.SetElementValue(name, value);
        }

        public bool Save(bool force, bool makeResponse)
        {
            database.Save(document);
            return true;
        }

        public void PutInFolder(string folderName)
        {
            document.SetAttributeValue("folder", folderName);
            database.Save(document);
        }
    }
}
