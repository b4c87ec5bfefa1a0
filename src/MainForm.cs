/*
 * Builds a window with a folder button, a file list on the left and a read-only monospaced tag
 * pane. Choosing a folder, or passing one to the constructor, loads each of its files as a TAG
 * sorted by Time. The list draws each item as its time and file name, and selecting one copies its
 * MetaText into the pane. ColorizeForm runs last so that it reaches every control already added.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace BilderSortGui
{
    /// <summary>
    /// Lists the files of a folder by capture time and shows every tag of the selected file.
    /// </summary>
    internal class MainForm : Form
    {
        private readonly ListBox _files = new ListBox { Dock = DockStyle.Left, Width = 350, FormattingEnabled = true };

        private readonly TextBox _tags = new TextBox
        {
            Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, WordWrap = false,
            ScrollBars = ScrollBars.Both, Font = new Font(FontFamily.GenericMonospace, 9)
        };

        public MainForm(string folder = null)
        {
            Text = "BilderSortGui";
            Size = new Size(1100, 700);
            var open = new Button { Text = "Ordner öffnen…", Dock = DockStyle.Top, AutoSize = true };
            open.Click += (s, e) =>
            {
                using (var dialog = new FolderBrowserDialog())
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        ShowFolder(dialog.SelectedPath);
            };
            // Renders an item as, for example, "2019-06-15 10:20:30  original.jpg" using a 24-hour
            // clock.
            _files.Format += (s, e) =>
                e.Value = ((TAG) e.ListItem).Time.ToString("yyyy-MM-dd HH:mm:ss") + "  " +
                          Path.GetFileName(((TAG) e.ListItem).FilePath);
            // With nothing selected, the cast and ?. yield null, which empties the pane.
            _files.SelectedIndexChanged += (s, e) => _tags.Text = (_files.SelectedItem as TAG)?.MetaText;

            // Docking follows reverse add order, so the Fill pane is added first and takes only
            // the space left after the Top button and the Left list.
            Controls.Add(_tags);
            Controls.Add(_files);
            Controls.Add(open);
            if (folder != null) ShowFolder(folder);
            Colorize.ColorizeForm(this);
        }

        private void ShowFolder(string folder)
        {
            _files.Items.Clear();
            // GetFiles reads only the top level, and OrderBy keeps ties in GetFiles order;
            // AddRange needs an object array.
            _files.Items.AddRange(Directory.GetFiles(folder).Select(f => new TAG(f)).OrderBy(t => t.Time).ToArray<object>());
        }
    }
}
