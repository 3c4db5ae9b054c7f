// Stand-in for the 7-Zip wrapper library (namespace SevenZip), written from the plug-ins' calls: only the
// members they use. Reading hands the work to SharpCompress, which opens 7z (and zip, tar, ...) archives.
// SharpCompress cannot write 7z, so SevenZipCompressor writes a zip archive; its one reader in the suite,
// SevenZipExtractor, tells the format from the file's content, so what one writes the other reads.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using SharpCompress.Archives;
using SharpCompress.Common;
using SharpCompress.Writers;

namespace SevenZip
{
    public abstract class SevenZipBase
    {
        /// <summary>
        /// The native 7-Zip library the callers found beside them. SharpCompress needs no native
        /// library, so the path is only kept.
        /// </summary>
        public static string LibraryPath { get; private set; }

        public static void SetLibraryPath(string libraryPath)
        {
            LibraryPath = libraryPath;
        }
    }

    public class SevenZipExtractor : SevenZipBase, IDisposable
    {
        private readonly IArchive archive;

        public SevenZipExtractor(string archiveFullName)
        {
            archive = ArchiveFactory.Open(archiveFullName, null);
        }

        private IEnumerable<IArchiveEntry> Files
        {
            get { return archive.Entries.Where(e => !e.IsDirectory); }
        }

        /// <summary>The names of the archived files, as stored (folders joined by '/').</summary>
        public ReadOnlyCollection<string> ArchiveFileNames
        {
            get { return new ReadOnlyCollection<string>(Files.Select(e => e.Key).ToList()); }
        }

        /// <summary>Writes every file of the archive under directory, keeping its folders.</summary>
        public void ExtractArchive(string directory)
        {
            foreach (IArchiveEntry entry in Files)
                Extract(entry, directory);
        }

        /// <summary>Writes the named files under directory, keeping their folders.</summary>
        public void ExtractFiles(string directory, params string[] fileNames)
        {
            foreach (string name in fileNames)
                Extract(Find(name), directory);
        }

        /// <summary>Writes the named file's content to the stream.</summary>
        public void ExtractFile(string fileName, Stream stream)
        {
            Find(fileName).WriteTo(stream, null);
        }

        private IArchiveEntry Find(string fileName)
        {
            IArchiveEntry entry = Files.FirstOrDefault(e => e.Key == fileName);
            if (entry == null)
                throw new ArgumentOutOfRangeException("fileName", fileName, "The archive holds no file of this name.");
            return entry;
        }

        private static void Extract(IArchiveEntry entry, string directory)
        {
            string path = Path.Combine(directory, entry.Key.Replace('\\', '/'));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (FileStream file = new FileStream(path, FileMode.Create))
                entry.WriteTo(file, null);
        }

        public void Dispose()
        {
            archive.Dispose();
        }
    }

    public class SevenZipCompressor : SevenZipBase
    {
        /// <summary>
        /// Packs every file below directory (names relative to it) into a new archive; zip with
        /// deflate, the format SharpCompress writes (see the top of this file).
        /// </summary>
        public void CompressDirectory(string directory, string archiveName)
        {
            using (IWritableArchive zip = ArchiveFactory.Create(ArchiveType.Zip))
            {
                zip.AddAllFromDirectory(directory, "*", SearchOption.AllDirectories);
                zip.SaveTo(archiveName, new WriterOptions(CompressionType.Deflate));
            }
        }
    }
}
