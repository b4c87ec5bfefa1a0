/*
 * Checks that ColorizeForm recurses through a nested panel as well as restyling the form itself.
 */
using System.Drawing;
using System.Windows.Forms;
using BilderSortGui;
using Xunit;

public class ColorizeTests
{
    [Fact]
    public void ColorizeFormDarkensNestedControls()
    {
        var button = new Button();
        var box = new TextBox();
        var panel = new Panel();
        // Putting the button and box inside a panel, not directly on the form, is what tests the
        // recursion.
        panel.Controls.Add(button);
        panel.Controls.Add(box);
        var form = new Form();
        form.Controls.Add(panel);

        Colorize.ColorizeForm(form);

        Assert.Equal(Color.FromArgb(20, 20, 20), form.BackColor);
        // The border color only takes effect with a Flat style, so both are asserted.
        Assert.Equal(FlatStyle.Flat, button.FlatStyle);
        Assert.Equal(Color.LightBlue, button.ForeColor);
        Assert.Equal(Color.LightBlue, button.FlatAppearance.BorderColor);
        Assert.Equal(Color.Black, box.BackColor);
        Assert.Equal(Color.WhiteSmoke, box.ForeColor);
    }
}
