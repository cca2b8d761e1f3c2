// Stand-in for Chilkat's Tar component, which no package registry serves.
// UnlockComponent is Chilkat's licence check: this stand-in always refuses it.
// The archive work itself hands on to SharpZipLib's tar and gzip streams.
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;

namespace Chilkat
{
    public class Tar
    {
        private string rootDir;

        public string WriteFormat { get; set; }

        public bool UnlockComponent(string unlockCode)
        {
            return false;
        }

        public bool AddDirRoot(string dirPath)
        {
            rootDir = dirPath;
            return Directory.Exists(dirPath);
        }

        public bool WriteTarGz(string tgzPath)
        {
            using (TarArchive archive = TarArchive.CreateOutputTarArchive(new GZipOutputStream(File.Create(tgzPath))))
            {
                archive.RootPath = Path.GetDirectoryName(rootDir).Replace('\\', '/');
                archive.WriteEntry(TarEntry.CreateEntryFromFile(rootDir), true);
            }
            return true;
        }
    }
}
