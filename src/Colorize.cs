/*
 * Applies a dark color scheme to a control and then, recursively, to every child control beneath
 * it. Each control first gets a dark gray background and light gray text. A branch chosen by its
 * exact runtime type then changes colors or flat styles for text boxes, combo boxes, list boxes
 * and buttons.
 */
using System.IO;
using System.Windows.Forms;
using MetadataExtractor.Formats.Exif;
using Directory = MetadataExtractor.Directory;

namespace BilderSortGui
{
    internal class Colorize
    {
        public static void ColorizeForm(Control c, bool ClearText = false)
        {
            // These defaults apply to every control. The type branches below only override them,
            // so DataGridView, PropertyGrid and any unmatched type keep these colors.
            c.BackColor = System.Drawing.Color.FromArgb(20, 20, 20);
            c.ForeColor = System.Drawing.Color.FromArgb(180, 180, 180);

            if (c.Parent == null) c.Font = new System.Drawing.Font("Calibri", 10);


            // GetType() comparisons match the exact type only, so a class derived from Button or
            // TextBox skips these branches and keeps the defaults.
            if (c.GetType() == typeof(Form) || c.TopLevelControl == c)
                c.Font = new System.Drawing.Font("Calibri", 10);
            else if (c.GetType() == typeof(DataGridView))
            {
            }
            else if (c.GetType() == typeof(PropertyGrid))
            {
            }
            else if (c.GetType() == typeof(TextBox))
            {
                c.BackColor = System.Drawing.Color.Black;
                c.ForeColor = System.Drawing.Color.WhiteSmoke;
            }

            else if (c.GetType() == typeof(ComboBox))
            {
                (c as ComboBox).FlatStyle = FlatStyle.Flat;
                c.BackColor = System.Drawing.Color.Black;
            }
            else if (c.GetType() == typeof(ListBox))
            {
                (c as ListBox).BorderStyle = BorderStyle.None;
                c.BackColor = System.Drawing.Color.Black;
            }

            else if (c.GetType() == typeof(Button))
            {
                c.BackColor = System.Drawing.Color.FromArgb(40, 40, 40);
                (c as Button).FlatStyle = FlatStyle.Flat;
                (c as Button).FlatAppearance.BorderSize = 1;
                (c as Button).FlatAppearance.BorderColor = System.Drawing.Color.LightBlue;
                c.ForeColor = System.Drawing.Color.LightBlue;
            }

            // Controls enumerates as object, hence the cast. Children are restyled depth-first,
            // and ClearText is left at its default.
            foreach (var p in c.Controls)
                ColorizeForm(p as Control);
        }
    }
}
