/*
 * Reads the metadata of one image or video file once, then derives a single capture time and a
 * flattened tag listing from it. The private accessors pick the first Exif, QuickTime or file
 * directory from _meta. TimeX tries them in a fixed priority before falling back to file-system
 * times. Time and MetaCollection are each built on first access and then cached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;
using MetadataExtractor.Formats.FileSystem;
using MetadataExtractor.Formats.QuickTime;
using Directory = MetadataExtractor.Directory;

namespace BilderSortGui
{
    internal class TAG
    {
        public TAG(string filePath)
        {
            FilePath = filePath;
            // Any read failure is swallowed and leaves _meta null, which HasMeta reports and
            // MetaCollection checks.
            try
            {
                _meta = ImageMetadataReader.ReadMetadata(filePath);
            }
            catch (Exception e)
            {
            }
        }

        public string FilePath { get; private set; }
        public bool HasMeta => _meta != null;
        private IReadOnlyList<Directory> _meta;
        private DateTime? _time;

        public DateTime Time
        {
            get
            {
                // TimeX is evaluated once and cached in _time. The DateTime.Now fallback applies
                // only if it returned null.
                if (!_time.HasValue) _time = TimeX;
                return _time.HasValue ? _time.Value : DateTime.Now;
            }
        }

        // Alle möglichen Zeiten
        public DateTime? TimeX
        {
            get
            {
                // dt is shared by the three QuickTime blocks below. A block whose directory is
                // missing leaves dt unchanged, so the next year check tests the earlier value
                // again.
                DateTime dt = DateTime.MinValue;

                // EXIF
                try
                {
                    // If the constructor read no metadata, _meta is null and this lookup throws.
                    // The catch lets control fall through to the later sources, ending at the
                    // file-system times.
                    if (ExifMeta != null)
                    {
                        // Exif order: DateTimeOriginal first, then DateTime, then DateTimeDigitized.
                        if (ExifTimeOriginal != null)
                            return ExifTimeOriginal;
                        if (ExifTime != null)
                            return ExifTime;
                        if (ExifTimeDigitized != null)
                            return ExifTimeDigitized;
                    }
                }
                catch (Exception)
                {
                }

                // QuickTime
                try
                {
                    if (QuickTimeHeaderMeta != null)
                        dt = QuickTimeHeaderMeta.GetDateTime(QuickTimeMetadataHeaderDirectory.TagCreationDate);
                    // Years up to 1990 count as unset. For example, the DateTime.MinValue start
                    // value has year 1, fails this check, and the next source is tried.
                    if (dt.Year > 1990)
                        return dt;
                }
                catch (Exception)
                {
                }

                try
                {
                    if (QuickTimeMovieMeta != null)
                        dt = QuickTimeMovieMeta.GetDateTime(QuickTimeMovieHeaderDirectory.TagCreated);
                    if (dt.Year > 1990)
                        return dt;
                }
                catch (Exception)
                {
                }

                try
                {
                    if (QuickTimeTrackMeta != null)
                        dt = QuickTimeTrackMeta.GetDateTime(QuickTimeTrackHeaderDirectory.TagCreated);
                    if (dt.Year > 1990)
                        return dt;
                }
                catch (Exception)
                {
                }

                // File 
                try
                {
                    // Unlike the QuickTime dates, the file modified date is returned without any
                    // year check.
                    if (FileMeta != null)
                        return FileMeta.GetDateTime(FileMetadataDirectory.TagFileModifiedDate);
                }
                catch (Exception e)
                {
                }

                // Letzter Ausweg
                try
                {
                    // Picks the earliest of the last-access, creation and last-write times, capped
                    // at now. A time lying in the future never replaces dt, because only smaller
                    // values do.
                    var info = new FileInfo(FilePath);
                    dt = DateTime.Now;
                    if (info.LastAccessTime < dt) 
                        dt = info.LastAccessTime;
                    if (info.CreationTime < dt) 
                        dt = info.CreationTime;
                    if (info.LastWriteTime < dt) 
                        dt = info.LastWriteTime;
                    return dt;
                }
                catch (Exception e)
                {
                    // If FileInfo cannot be read, the current time is used, so TimeX does not
                    // return null.
                    return DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Each accessor reruns the OfType search on every call and yields the first directory of
        /// its type, or null when none is present.
        /// </summary>
        private ExifSubIfdDirectory ExifMeta => _meta.OfType<ExifSubIfdDirectory>().FirstOrDefault();
        private FileMetadataDirectory FileMeta => _meta.OfType<FileMetadataDirectory>().FirstOrDefault();

        private QuickTimeMetadataHeaderDirectory QuickTimeHeaderMeta =>
            _meta.OfType<QuickTimeMetadataHeaderDirectory>().FirstOrDefault();

        private QuickTimeMovieHeaderDirectory QuickTimeMovieMeta =>
            _meta.OfType<QuickTimeMovieHeaderDirectory>().FirstOrDefault();

        private QuickTimeTrackHeaderDirectory QuickTimeTrackMeta =>
            _meta.OfType<QuickTimeTrackHeaderDirectory>().FirstOrDefault();

        /// <summary>
        /// DateTimeOriginal is when the shutter was ACTUALLY released
        /// </summary>
        public DateTime? ExifTimeOriginal => TagDate(ExifMeta, ExifSubIfdDirectory.TagDateTimeOriginal);

        /// <summary>
        /// DateTime is the date and time when the last change was made
        /// </summary>
        public DateTime? ExifTime => TagDate(ExifMeta, ExifSubIfdDirectory.TagDateTime);

        /// <summary>
        /// DateTimeDigitized is the digitization date and time
        /// </summary>
        public DateTime? ExifTimeDigitized => TagDate(ExifMeta, ExifSubIfdDirectory.TagDateTimeDigitized);

        // A missing tag gives null.
        private static DateTime? TagDate(Directory directory, int tag) =>
            directory != null && directory.TryGetDateTime(tag, out var dt) ? dt : (DateTime?) null;


        // QuickTime Meta
        public DateTime? QuickTimeTime => TagDate(QuickTimeHeaderMeta, QuickTimeMetadataHeaderDirectory.TagCreationDate);

        // Meta collection
        public string MetaText
        {
            get
            {
                // Without metadata, a fixed placeholder text is returned instead of an empty
                // string.
                if (MetaCollection == null) return " TAGS nicht da";
                var txt = new System.Text.StringBuilder();
                // Each line is the directory name padded to 20 columns, the tag name padded to 30,
                // then the description. Longer names are not cut, so their columns shift.
                foreach (var d in MetaCollection)
                {
                    foreach (var k in d.Value)
                        txt.AppendLine(d.Key.PadRight(20) + k.Key.PadRight(30) + k.Value);
                }

                return txt.ToString();
            }
        }

        private Dictionary<string, Dictionary<string, string>> _metaCollection;

        public Dictionary<string, Dictionary<string, string>> MetaCollection
        {
            get
            {
                // The dictionary is built on first access and reused afterwards. With no metadata,
                // null is returned and nothing is cached.
                if (_metaCollection != null) return _metaCollection;
                if (_meta == null) return null;
                var collection = new Dictionary<string, Dictionary<string, string>>();
                foreach (var d in _meta)
                {
                    var l = new Dictionary<string, string>();
                    foreach (var t in d.Tags)
                    {
                        try
                        {
                            // A tag name already present in this directory makes Add throw. The
                            // exception is swallowed, so the first description is kept.
                            l.Add(t.Name, t.Description);
                        }
                        catch (Exception) // Doppelt
                        {
                        }
                    }

                    try
                    {
                        // Likewise, a later directory with an already used name is dropped and the
                        // first one stays.
                        collection.Add(d.Name, l);
                    }
                    catch (Exception)
                    {
                    }
                }

                _metaCollection = collection;
                return _metaCollection;
            }
        }
    }
}
