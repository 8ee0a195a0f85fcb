/*
 * Builds a fixed-size about dialog entirely in code. The title and text use the executing
 * assembly's product attribute, or a fixed name when that attribute is absent, and the version
 * shows only its major and minor numbers.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace HydroMeshSetup
{
    /// <summary>
    /// Shows the product name and the version as Major.Minor.
    /// </summary>
    public class AboutBox : Form
    {
        public AboutBox()
        {
            var assembly = Assembly.GetExecutingAssembly();
            var product = assembly.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? "HydroMeshSetup";
            var version = assembly.GetName().Version;

            Text = "About " + product;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(320, 130);

            var label = new Label
            {
                Text = string.Format("{0}\nVersion {1}.{2}\n\nFree-surface mesh setup for hydrodynamic analysis.", product, version.Major, version.Minor),
                Location = new Point(16, 16),
                Size = new Size(288, 70)
            };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(229, 92) };
            Controls.Add(label);
            Controls.Add(ok);
            // The single button is both accept and cancel, so under ShowDialog both Enter and
            // Escape close the dialog with DialogResult.OK.
            AcceptButton = CancelButton = ok;
        }
    }
}
