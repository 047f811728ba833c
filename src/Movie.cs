/*
 * Shows the loaded trajectories one step at a time. Each time the window becomes visible, Open
 * aims the Plotter camera at the bounding box of the initial node positions, keeps unit-length
 * spring axes, and resets the track bar to step 0. Every change of the track bar value, whether
 * from dragging, Play, or the 50 ms timer, goes through ShowStep. ShowStep copies that step's
 * column of the MainForm step arrays into the arrays model_view draws and invalidates the view.
 * The switch list sets the static bools of on_off and Plotter.walk by name through reflection.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using GLSharp;

namespace wallstat1
{
	/// <summary>
	/// Plays the loaded steps in the 3D view (model_view): a track bar over the steps, Play/Stop,
	/// and the display switches of on_off. Mouse drag and wheel turn and zoom the view.
	/// </summary>
	public class Movie : Form
	{
		/// <summary>Draw the image measurement targets (set by MainForm's measurement button).</summary>
		public static bool Measure;

		RenderingControl view;
		TrackBar trackBar;
		Button play;
		CheckedListBox switches;
		Timer timer;

		public Movie()
		{
			Text = "Movie";
			ClientSize = new Size(1100, 760);
			view = new RenderingControl();
			view.Dock = DockStyle.Fill;
			view.Resize += delegate { SetViewSize(); };
			Controls.Add(view);

			switches = new CheckedListBox();
			switches.Dock = DockStyle.Right;
			switches.Width = 170;
			switches.CheckOnClick = true;
			// Lists each public static bool of on_off under its field name. switches_ItemCheck
			// looks the field up by that same name, so renaming a field renames its item, and
			// non-bool fields such as multi do not appear.
			foreach (FieldInfo f in typeof(on_off).GetFields())
				if (f.FieldType == typeof(bool))
					switches.Items.Add(f.Name, (bool)f.GetValue(null));
			switches.Items.Add("walk", Plotter.walk);
			switches.ItemCheck += switches_ItemCheck;
			Controls.Add(switches);

			Panel bottom = new Panel();
			bottom.Dock = DockStyle.Bottom;
			bottom.Height = 45;
			trackBar = new TrackBar();
			trackBar.Dock = DockStyle.Fill;
			trackBar.TickStyle = TickStyle.None;
			// Open, play_Click and timer_Tick all move the step by setting Value, so they reach
			// ShowStep through this handler. A TrackBar raises ValueChanged only when the value
			// actually changes, which is why Open also calls ShowStep(0) directly.
			trackBar.ValueChanged += delegate { ShowStep(trackBar.Value); };
			play = new Button();
			play.Dock = DockStyle.Right;
			play.Width = 90;
			play.Text = "Play";
			play.Click += play_Click;
			bottom.Controls.Add(trackBar);
			bottom.Controls.Add(play);
			Controls.Add(bottom);

			timer = new Timer();
			// One step per 50 ms is 20 steps a second, so 1000 steps play in 50 seconds.
			timer.Interval = 50;
			timer.Tick += timer_Tick;
			// Stops playback and resets the button label whenever the window closes.
			FormClosing += delegate { Stop(); };
		}

		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible)
				Open();
		}

		/// <summary>Puts the view on the loaded models and keeps their step 0 as the initial position.</summary>
		void Open()
		{
			int i, l;
			double[] min = { double.MaxValue, double.MaxValue, double.MaxValue }, max = { double.MinValue, double.MinValue, double.MinValue };
			for (i = 1; i <= MainForm.EleInc; i++)
			{
				double[] p = { MainForm.InitNodeX[i], MainForm.InitNodeY[i], MainForm.InitNodeZ[i] };
				for (int a = 0; a < 3; a++)
				{
					min[a] = Math.Min(min[a], p[a]);
					max[a] = Math.Max(max[a], p[a]);
				}
				// M_x, M_y and M_z take step 0 for every node, which is why init_array sizes them
				// to at least the node count.
				MainForm.M_x[i] = MainForm.TrajX[i, 0];
				MainForm.M_y[i] = MainForm.TrajY[i, 0];
				MainForm.M_z[i] = MainForm.TrajZ[i, 0];
			}
			for (l = 1; l <= MainForm.SprInc; l++)
			{
				//the axes as loaded stay from the first opening: lx0.. now hold the step shown last
				if (MainForm.M_lx0[l] != 0 || MainForm.M_mx0[l] != 0 || MainForm.M_nx0[l] != 0)
					continue;
				// r, s and t are the lengths of the three axis vectors, and dividing by them gives
				// unit vectors; for example, (3, 0, 4) has length 5 and becomes (0.6, 0, 0.8).
				double r = Math.Sqrt(MainForm.lx0[l] * MainForm.lx0[l] + MainForm.mx0[l] * MainForm.mx0[l] + MainForm.nx0[l] * MainForm.nx0[l]);
				double s = Math.Sqrt(MainForm.ly0[l] * MainForm.ly0[l] + MainForm.my0[l] * MainForm.my0[l] + MainForm.ny0[l] * MainForm.ny0[l]);
				double t = Math.Sqrt(MainForm.lz0[l] * MainForm.lz0[l] + MainForm.mz0[l] * MainForm.mz0[l] + MainForm.nz0[l] * MainForm.nz0[l]);
				MainForm.M_lx0[l] = MainForm.lx0[l] / r;
				MainForm.M_mx0[l] = MainForm.mx0[l] / r;
				MainForm.M_nx0[l] = MainForm.nx0[l] / r;
				MainForm.M_ly0[l] = MainForm.ly0[l] / s;
				MainForm.M_my0[l] = MainForm.my0[l] / s;
				MainForm.M_ny0[l] = MainForm.ny0[l] / s;
				MainForm.M_lz0[l] = MainForm.lz0[l] / t;
				MainForm.M_mz0[l] = MainForm.mz0[l] / t;
				MainForm.M_nz0[l] = MainForm.nz0[l] / t;
			}

			// Must come before fov is computed, because fov uses w_width / w_height.
			SetViewSize();
			double radius = 0.0;
			for (i = 0; i < 3; i++)
			{
				// cnt is the box centre. radius sums the squared half-extents, so its square root
				// is the half-diagonal: a box 10 by 6 by 0 gives half-extents 5, 3 and 0, and √34
				// ≈ 5.83. With an aspect of 2, fov = 1.2 × 5.83 × 2 × 2 + 1 ≈ 29.
				Plotter.cnt[i] = (min[i] + max[i]) / 2.0;
				radius += (max[i] - min[i]) * (max[i] - min[i]) / 4.0;
			}
			Plotter.thetaC = -Math.PI / 3.0;
			Plotter.phaiC = Math.PI / 8.0;
			Plotter.nearZ = 2.0;
			Plotter.farZ = 1000.0;
			Plotter.fov = 1.2 * Math.Sqrt(radius) * Plotter.nearZ * model_view.w_width / model_view.w_height + 1.0;

			// The scene is made only on the first opening, and later openings keep it together
			// with its GL context.
			if (view.Scene == null)
				view.Scene = new model_view();
			// Sets the range so that steps 0 to Read_Nmax are all reachable.
			trackBar.Maximum = MainForm.Read_Nmax;
			trackBar.Value = 0;
			ShowStep(0);
		}

		void SetViewSize()
		{
			// Max with 1 keeps the height used as a divisor in fov nonzero, for example when the
			// window is minimised.
			model_view.w_width = Math.Max(view.ClientSize.Width, 1);
			model_view.w_height = Math.Max(view.ClientSize.Height, 1);
		}

		/// <summary>Copies step j of the trajectories into what model_view draws (step 0 draws member axes from the nodes).</summary>
		void ShowStep(int j)
		{
			int i, l;
			MainForm.now_j = j;
			for (i = 1; i <= MainForm.EleInc; i++)
			{
				MainForm.NodeX[i] = MainForm.TrajX[i, j];
				MainForm.NodeY[i] = MainForm.TrajY[i, j];
				MainForm.NodeZ[i] = MainForm.TrajZ[i, j];
				MainForm.NodeForceX[i] = MainForm.TrajForceX[i, j];
				MainForm.NodeForceY[i] = MainForm.TrajForceY[i, j];
				MainForm.NodeForceZ[i] = MainForm.TrajForceZ[i, j];
			}
			for (l = 1; l <= MainForm.SprInc; l++)
			{
				MainForm.SpringBreakFlag[l] = MainForm.TrajBreakFlag[l, j];
				MainForm.lx0[l] = MainForm.t_lx0[l, j];
				MainForm.mx0[l] = MainForm.t_mx0[l, j];
				MainForm.nx0[l] = MainForm.t_nx0[l, j];
				MainForm.ly0[l] = MainForm.t_ly0[l, j];
				MainForm.my0[l] = MainForm.t_my0[l, j];
				MainForm.ny0[l] = MainForm.t_ny0[l, j];
				MainForm.lz0[l] = MainForm.t_lz0[l, j];
				MainForm.mz0[l] = MainForm.t_mz0[l, j];
				MainForm.nz0[l] = MainForm.t_nz0[l, j];
				MainForm.pf_y1[l] = MainForm.t_pf_y1[l, j];
				MainForm.pf_y2[l] = MainForm.t_pf_y2[l, j];
				MainForm.pf_z1[l] = MainForm.t_pf_z1[l, j];
				MainForm.pf_z2[l] = MainForm.t_pf_z2[l, j];
				MainForm.mf_y1[l] = MainForm.t_mf_y1[l, j];
				MainForm.mf_y2[l] = MainForm.t_mf_y2[l, j];
				MainForm.mf_z1[l] = MainForm.t_mf_z1[l, j];
				MainForm.mf_z2[l] = MainForm.t_mf_z2[l, j];
			}
			// When Measure is off, M_x, M_y and M_z keep the node positions that Open set from
			// step 0.
			if (Measure)
			{
				for (i = 1; i <= MainForm.M_max; i++)
				{
					MainForm.M_x[i] = MainForm.t_M_x[i, j];
					MainForm.M_y[i] = MainForm.t_M_y[i, j];
					MainForm.M_z[i] = MainForm.t_M_z[i, j];
				}
			}
			MainForm.traj = j;
			// For example, the title reads "Movie  step 120 / 5000".
			Text = "Movie  step " + j + " / " + MainForm.Read_Nmax;
			view.Invalidate();
		}

		void play_Click(object sender, EventArgs e)
		{
			// The same button starts and stops playback.
			if (timer.Enabled)
			{
				Stop();
				return;
			}
			// Pressing Play at the last step restarts from step 0, and the ValueChanged handler
			// then shows that step.
			if (trackBar.Value == trackBar.Maximum)
				trackBar.Value = 0;
			timer.Start();
			play.Text = "Stop";
		}

		void timer_Tick(object sender, EventArgs e)
		{
			// Advances one step per tick, and the tick that finds the bar at its maximum stops
			// playback.
			if (trackBar.Value < trackBar.Maximum)
				trackBar.Value++;
			else
				Stop();
		}

		void Stop()
		{
			timer.Stop();
			play.Text = "Play";
		}

		void switches_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// Every item other than "walk" came from an on_off bool field, so GetField finds it by
			// its label.
			string name = (string)switches.Items[e.Index];
			// ItemCheck fires before the checked state changes, so the new state has to be read
			// from NewValue.
			bool on = e.NewValue == CheckState.Checked;
			if (name == "walk")
				Plotter.walk = on;
			else
				typeof(on_off).GetField(name).SetValue(null, on);
			view.Invalidate();
		}
	}
}
