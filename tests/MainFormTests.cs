/*
 * Builds a temporary folder holding a JPEG, a QuickTime clip and a plain text file, then opens
 * MainForm on it. Checks the list order and display text, the tag pane after a selection, and that
 * coloring was applied.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BilderSortGui;
using Xunit;

// Mono's Windows Forms and libgdiplus are not thread-safe: the form tests must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MainFormTests
{
    [Fact]
    public void ListsFolderByCaptureTimeAndShowsSelectedTags()
    {
        // A GUID-named folder keeps each run's files apart.
        var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        File.Copy(TagTests.Data("original.jpg"), Path.Combine(folder, "original.jpg"));
        File.Copy(TagTests.Data("clip.mov"), Path.Combine(folder, "clip.mov"));
        // Its 2012 write time puts the text file before both media files.
        TagTests.TextFile(Path.Combine(folder, "notiz.txt"), new DateTime(2012, 1, 2, 3, 4, 5));

        var form = new MainForm(folder);
        var list = form.Controls.OfType<ListBox>().Single();
        var text = form.Controls.OfType<TextBox>().Single();

        // GetItemText applies the form's Format handler, so this checks the sort order and the
        // display text together.
        Assert.Equal(new[] { "2012-01-02 03:04:05  notiz.txt", "2017-08-09 11:12:13  clip.mov", "2019-06-15 10:20:30  original.jpg" },
            list.Items.Cast<object>().Select(list.GetItemText));
        // Index 2 is original.jpg, the latest time in the list.
        list.SelectedIndex = 2;
        Assert.Equal(new TAG(Path.Combine(folder, "original.jpg")).MetaText, text.Text);
        Assert.Equal(Color.FromArgb(20, 20, 20), form.BackColor);
    }
}
