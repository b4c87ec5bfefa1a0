/*
 * Checks TAG's capture time for each kind of input. For a JPEG, Date/Time Original is used, with
 * Date/Time Digitized when it is absent. For a movie, the movie header or metadata creation time
 * is used. For a file without tags, the earliest file-system time is used. Helpers locate the
 * fixture files and write a text file with controlled times.
 */
using System;
using System.IO;
using BilderSortGui;
using Xunit;

public class TagTests
{
    /// <summary>
    /// Fixtures are read from a data folder under the test output directory.
    /// </summary>
    internal static string Data(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);

    /// <summary>Writes a plain text file whose earliest file-system time is the write time.</summary>
    internal static string TextFile(string path, DateTime written)
    {
        File.WriteAllText(path, "kein Bild");
        // Access is set a year after the write time, and creation is the current time, so the
        // write time stays earliest.
        File.SetLastAccessTime(path, written.AddYears(1));
        File.SetLastWriteTime(path, written);
        return path;
    }

    [Fact]
    public void JpegGivesDateTimeOriginalAndListsIt()
    {
        var tag = new TAG(Data("original.jpg"));
        Assert.Equal(new DateTime(2019, 6, 15, 10, 20, 30), tag.Time);
        // MetaText lines pad the directory to 20 characters and the tag name to 30 before the
        // value.
        Assert.Contains("Exif SubIFD".PadRight(20) + "Date/Time Original".PadRight(30) + "2019:06:15 10:20:30",
            tag.MetaText);
    }

    [Fact]
    public void JpegWithOnlyDateTimeDigitizedGivesThatTime() =>
        Assert.Equal(new DateTime(2015, 3, 4, 5, 6, 7), new TAG(Data("digitized.jpg")).Time);

    [Fact]
    public void QuickTimeGivesMovieHeaderCreationTime() =>
        Assert.Equal(new DateTime(2017, 8, 9, 11, 12, 13), new TAG(Data("clip.mov")).Time);

    [Fact]
    public void QuickTimeMetadataHeaderGivesCreationDate()
    {
        var tag = new TAG(Data("creationdate.mov"));
        Assert.Equal(new DateTime(2016, 5, 6, 7, 8, 9), tag.Time);
        Assert.Equal(new DateTime(2016, 5, 6, 7, 8, 9), tag.QuickTimeTime);
        // A movie without a date leaves QuickTimeTime null.
        Assert.Null(new TAG(Data("nodate.mov")).QuickTimeTime);
    }

    [Fact]
    public void TextFileGivesEarliestFileTimeAndPlaceholder()
    {
        var tag = new TAG(TextFile(Path.GetTempFileName(), new DateTime(2012, 1, 2, 3, 4, 5)));
        Assert.False(tag.HasMeta);
        Assert.Equal(new DateTime(2012, 1, 2, 3, 4, 5), tag.Time);
        // The placeholder begins with a space.
        Assert.Equal(" TAGS nicht da", tag.MetaText);
    }
}
