/*
 * Draws the model held in MainForm's static arrays onto a picture box that fills the window. The
 * paint handler projects every node through Plotter to find the screen bounding box, then sets
 * Plotter's X and Y limits so the model is centred and scaled. Only after that does it draw
 * springs, roof outlines and node markers with the same projection. Plotter's view and limits are
 * static, so each paint sets them before drawing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace wallstat1
{
	/// <summary>
	/// Shows the input model (mode 2) in an oblique view drawn with Plotter:
	/// each spring a line between its nodes, each roof its outline, each node a circle and its number.
	/// </summary>
	public class Form1 : Form
	{
		PictureBox pictureBox1;

		public Form1()
		{
			Text = "Input model";
			ClientSize = new Size(900, 700);
			pictureBox1 = new PictureBox();
			pictureBox1.Dock = DockStyle.Fill;
			pictureBox1.BackColor = Color.White;
			pictureBox1.Paint += pictureBox1_Paint;
			// The scale depends on the box size, so a resize forces a full repaint.
			pictureBox1.Resize += delegate { pictureBox1.Invalidate(); };
			Controls.Add(pictureBox1);
		}

		void pictureBox1_Paint(object sender, PaintEventArgs e)
		{
			int i, l;
			// Bounds start at opposite extremes so the first projected node sets all four.
			double x0 = double.MaxValue, x1 = double.MinValue, y0 = double.MaxValue, y1 = double.MinValue;
			// With no nodes, nothing is drawn and Plotter keeps its previous settings.
			if (MainForm.EleInc == 0)
				return;
			Plotter.PictureBoxWidth = pictureBox1.Width;
			Plotter.PictureBoxHeight = pictureBox1.Height;
			Plotter.thetaC = -Math.PI / 3.0;
			Plotter.phaiC = Math.PI / 8.0;
			Plotter.nearZ = 1.0;
			Plotter.farZ = 1.0;
			Plotter.Xmax = 0.0;
			Plotter.Ymax = 0.0;
			for (i = 1; i <= MainForm.EleInc; i++)
			{
				Plotter.Project3DTo2D(MainForm.NodeX[i], MainForm.NodeY[i], MainForm.NodeZ[i]);
				x0 = Math.Min(x0, Plotter.ScreenX);
				x1 = Math.Max(x1, Plotter.ScreenX);
				y0 = Math.Min(y0, Plotter.ScreenY);
				y1 = Math.Max(y1, Plotter.ScreenY);
			}
			//the model fills 80% of the picture box, centred, the same scale in X and Y
			double s = Math.Max(Math.Max((x1 - x0) / Plotter.PictureBoxWidth, (y1 - y0) / Plotter.PictureBoxHeight), 1e-6) / 0.8;
			// With x0=2, x1=10, width 900 and X the limiting axis, s=8/900/0.8≈0.0111 and
			// s*900=10, so Xmax=(10-8)/2-2=-1 and Xmin=-11, leaving a margin of 1 on each side;
			// the 1e-6 floor keeps s nonzero when every node lands on one point.
			Plotter.Xmax = (s * Plotter.PictureBoxWidth - (x1 - x0)) / 2.0 - x0;
			Plotter.Xmin = Plotter.Xmax - s * Plotter.PictureBoxWidth;
			Plotter.Ymax = (s * Plotter.PictureBoxHeight - (y1 - y0)) / 2.0 - y0;
			Plotter.Ymin = Plotter.Ymax - s * Plotter.PictureBoxHeight;

			for (l = 1; l <= MainForm.SprInc; l++)
			{
				Plotter.Project3DTo2D(MainForm.NodeX[MainForm.SpringStartIndex[l]], MainForm.NodeY[MainForm.SpringStartIndex[l]], MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
				double sx = Plotter.ScreenX, sy = Plotter.ScreenY;
				Plotter.Project3DTo2D(MainForm.NodeX[MainForm.SpringEndIndex[l]], MainForm.NodeY[MainForm.SpringEndIndex[l]], MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
				Plotter.g_line(Pens.Black, e.Graphics, sx, sy, Plotter.ScreenX, Plotter.ScreenY);
			}
			//each roof given on the command line: the closed outline of its corners
			for (int k = 1; k <= MainForm.roof_N; k++)
				for (i = 0; i < MainForm.roof_number[k]; i++)
				{
					// Wrapping the last corner back to corner 0 closes the outline; roof corners
					// are 0-based, unlike nodes and springs.
					int n = (i + 1) % MainForm.roof_number[k];
					Plotter.Project3DTo2D(MainForm.roof_x[k, i], MainForm.roof_y[k, i], MainForm.roof_z[k, i]);
					double sx = Plotter.ScreenX, sy = Plotter.ScreenY;
					Plotter.Project3DTo2D(MainForm.roof_x[k, n], MainForm.roof_y[k, n], MainForm.roof_z[k, n]);
					Plotter.g_line(Pens.Green, e.Graphics, sx, sy, Plotter.ScreenX, Plotter.ScreenY);
				}
			// Nodes are drawn last so their circles and numbers sit on top of the lines.
			for (i = 1; i <= MainForm.EleInc; i++)
			{
				Plotter.Project3DTo2D(MainForm.NodeX[i], MainForm.NodeY[i], MainForm.NodeZ[i]);
				Plotter.g_circle(Pens.Blue, e.Graphics, Plotter.ScreenX, Plotter.ScreenY, 6.0);
				Plotter.g_string(e.Graphics, Brushes.Red, Plotter.ScreenX, Plotter.ScreenY, i, 3.0, 14.0);
			}
		}
	}
}
