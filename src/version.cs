/*
 * Shows the program name and assembly version in a fixed dialog. A user close hides the form
 * instead of disposing it, so the same instance can be shown again.
 */
using System.Drawing;
using System.Windows.Forms;

namespace wallstat1
{
	/// <summary>
	/// Help > Version: the program's name and assembly version.
	/// </summary>
	public class version : Form
	{
		public version()
		{
			Text = "Version";
			ClientSize = new Size(280, 90);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.TextAlign = ContentAlignment.MiddleCenter;
			label.Text = "wallstat1\nVersion " + typeof(version).Assembly.GetName().Version;
			Controls.Add(label);
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			base.OnFormClosing(e);
			// Other close reasons, such as application exit, close the form normally.
			if (e.CloseReason == CloseReason.UserClosing)
			{
				e.Cancel = true;
				Hide();
			}
		}
	}
}
