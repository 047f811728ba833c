/*
 * The tests start the program through its entry point with the arguments of modes 1 and 2 or of
 * several trajectories, or open the Movie from the main window's button12, and check both the
 * static model arrays and the pictures drawn. Ui.Picture, Drawn and Differ count changed pixels,
 * so the assertions ask only for a change above a threshold, not for exact images. Window checks
 * run inside WhenShown, which has to be set up before the click or start that shows the window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GLSharp;
using Xunit;
using static wallstat1.Tests.Ui;

namespace wallstat1.Tests
{
	/// <summary>Starting the program, the Movie's 3D view and the input model's 2D view.</summary>
	public class ViewTests
	{
		/// <summary>
		/// Drawn counts pixels against this colour; mode 1 requires more than 1000 pixels that
		/// differ from it.
		/// </summary>
		static readonly Color Clear = Color.White;

		/// <summary>
		/// Mode 1 takes the trajectory and a roof file; the Movie is pictured once inside
		/// WhenShown, and closing it lets Start return.
		/// </summary>
		[Fact]
		public void Mode1_LoadsTheTrajectoryAndItsRoofThenPlaysAndEnds()
		{
			Sta(() => {
				int drawn = 0;
				WhenShown<Movie>(movie => drawn = Drawn(Picture(Get<RenderingControl>(movie, "view")), Clear));
				Start("1", Data("box.trj"), Data("roof_polygon.csv"));
				Assert.Equal(8, MainForm.EleInc);
				Assert.Equal(3, MainForm.Read_Nmax);
				Assert.Equal(2.2f, MainForm.TrajX[6, 3], 4);
				Assert.Equal(0.02, MainForm.GlobalX[2], 6);
				Assert.Equal(2, MainForm.roof_N);
				Assert.True(drawn > 1000, "the view shows the model, not only the clear colour");
			});
		}

		/// <summary>
		/// The second box is placed 10 along x, so its node 6 at step 3 is 2.2+10=12.2 at index
		/// 8+6=14, and the roof's first point, at x 9.7, ties to its node 5 at index 8+5=13.
		/// </summary>
		[Fact]
		public void SeveralTrajectories_AreLoadedSideBySideAndPlayed()
		{
			Sta(() => {
				WhenShown<Movie>(movie => { });
				Start(Data("box.trj"), "0", "0", "", Data("box.trj"), "10", "0", Data("roof_polygon.csv"));
				Assert.Equal(2, MainForm.trj_number);
				Assert.Equal(16, MainForm.EleInc);
				Assert.Equal(12.2f, MainForm.TrajX[14, 3], 4);
				Assert.Equal(0.03, MainForm.GlobalX[3], 6);
				Assert.Equal(9.7f, MainForm.roof_x[1, 0], 4);
				Assert.Equal(13, MainForm.roof_EleID[1, 0]);
			});
		}

		/// <summary>
		/// traj is 0 until the track bar moves; step 2 must be copied into every NodeX and into the
		/// measured targets, and step 3 must change more than 20 pixels.
		/// </summary>
		[Fact]
		public void Movie_ShowsTheStepOfTheTrackBarAndTheMeasuredTargets()
		{
			Sta(() => {
				MainForm form = Open();
				Click(form, "button1", Data("box.trj"));
				Click(form, "button7", Data("measure.ini"), Data("measure.csv"));
				WhenShown<Movie>(movie => {
					Assert.Equal(0, MainForm.traj);
					Assert.Equal(2.8, MainForm.M_z[6], 6);
					Assert.Equal(3, Get<TrackBar>(movie, "trackBar").Maximum);
					Get<TrackBar>(movie, "trackBar").Value = 2;
					Assert.Equal(2, MainForm.now_j);
					Assert.NotEqual(0, MainForm.traj);
					for (int i = 1; i <= MainForm.EleInc; i++)
						Assert.Equal(MainForm.TrajX[i, 2], MainForm.NodeX[i], 6);
					Assert.Equal(2.0, MainForm.NodeForceY[6], 6);
					Assert.Equal(0.2, MainForm.M_x[1], 6);
					Assert.Equal(0.2, MainForm.M_y[2], 6);
					Bitmap step2 = Picture(Get<RenderingControl>(movie, "view"));
					Get<TrackBar>(movie, "trackBar").Value = 3;
					Assert.True(Differ(step2, Picture(Get<RenderingControl>(movie, "view"))) > 20, "the building moves");
				});
				Click(form, "button12");
				//closed at step 0, whose member axes the row's loader leaves empty: the initial position keeps those loaded
				WhenShown<Movie>(movie => { });
				Click(form, "button12");
				WhenShown<Movie>(movie => Assert.Equal(1.0, MainForm.M_nx0[1], 6));
				Click(form, "button12");
			});
		}

		[Fact]
		public void MovieView_JumpUpKeepsTheModelAndWallPanelsTakeTheirDrift()
		{
			//node 1 rests at 0.15 at step 0; the second spring of the wall panel runs from node 5 down to node 2
			string file = Copy("box.trj", "leaning.trj", lines => {
				lines[1] = lines[1].Replace("1,1,0,0,0,", "1,1,0,0,0.15,");
				lines[18] = "5,2" + lines[18].Substring(3);
				return lines;
			});
			Sta(() => {
				MainForm form = Open();
				Click(form, "button1", file);
				WhenShown<Movie>(movie => {
					CheckedListBox switches = Get<CheckedListBox>(movie, "switches");
					// JumpUp is drawn at step 2 and then switched off, after which NodeZ must
					// match the trajectory, so the jump leaves no lasting shift.
					switches.SetItemChecked(switches.Items.IndexOf("JumpUp"), true);
					Get<TrackBar>(movie, "trackBar").Value = 2;
					Picture(Get<RenderingControl>(movie, "view"));
					switches.SetItemChecked(switches.Items.IndexOf("JumpUp"), false);
					Assert.Equal(MainForm.TrajZ[1, 2], MainForm.NodeZ[1], 6);
					//the wall leans 0.1 over its height of 2.8 at step 2
					Assert.Equal(-Math.Atan(0.1 / 2.8), MainForm.def[9], 6);
				});
				Click(form, "button12");
			});
		}

		/// <summary>
		/// With Surface off, each switch is set on alone against the plain picture: its on_off
		/// field of the same name must be true and at least 11 pixels must change.
		/// </summary>
		[Fact]
		public void MovieSwitches_ChangeTheDrawing()
		{
			Sta(() => {
				MainForm form = Open();
				Click(form, "button1", Data("box.trj"));
				Click(form, "button13", Data("roof_quad.csv"));
				WhenShown<Movie>(movie => {
					RenderingControl view = Get<RenderingControl>(movie, "view");
					CheckedListBox switches = Get<CheckedListBox>(movie, "switches");
					Get<TrackBar>(movie, "trackBar").Value = 3;
					//the line model: the numbers stand at the nodes, inside the members' surfaces
					switches.SetItemChecked(switches.Items.IndexOf("Surface"), false);
					Bitmap plain = Picture(view);
					foreach (string name in new[] { "EleNo", "SprNo", "Wave", "ShowForce", "Texture", "Initialpos" }) {
						int index = switches.Items.IndexOf(name);
						switches.SetItemChecked(index, true);
						Assert.True((bool)typeof(on_off).GetField(name).GetValue(null));
						Assert.True(Differ(plain, Picture(view)) > 10, name + " changes the drawing");
						switches.SetItemChecked(index, false);
					}
					view.Scene = null;
				});
				Click(form, "button12");
			});
		}

		/// <summary>
		/// Mode 2 reads an input CSV and a roof into a Form1, whose pictureBox1 is pictured once.
		/// </summary>
		[Fact]
		public void Mode2_ShowsTheInputModelsMembersNodesAndRoof()
		{
			Sta(() => {
				Bitmap picture = null;
				WhenShown<Form1>(window => picture = Picture(Get<PictureBox>(window, "pictureBox1")));
				Start("2", Data("box_input.csv"), Data("roof_polygon.csv"));
				Assert.Equal(1, input.fl);
				Assert.Equal(2.8, input.d2, 6);
				// line projects a point with Plotter, scales the screen coordinates by
				// PictureBoxWidth and PictureBoxHeight over the view's span, and reports whether
				// that pixel or its left or right neighbour is below half brightness; the range
				// checks keep those neighbours inside the picture.
				Func<double, double, double, bool> line = (X, Y, Z) => {
					Plotter.Project3DTo2D(X, Y, Z);
					int x = (int)(Plotter.ScreenX / (Plotter.Xmax - Plotter.Xmin) * Plotter.PictureBoxWidth);
					int y = (int)(Plotter.ScreenY / (Plotter.Ymax - Plotter.Ymin) * Plotter.PictureBoxHeight);
					Assert.InRange(x, 1, picture.Width - 2);
					Assert.InRange(y, 1, picture.Height - 2);
					bool dark = false;
					for (int dx = -1; dx <= 1; dx++)
						dark |= picture.GetPixel(x + dx, y).GetBrightness() < 0.5f;
					return dark;
				};
				Assert.True(line(0, 0, 1.4), "the middle of column 1 to 5");
				Assert.True(line(1.0, 0.5, 3.4), "the middle of the roof's ridge, above every member");
				Assert.True(Drawn(picture, Color.White) < picture.Width * picture.Height / 8, "lines, not a filled picture");
			});
		}

		[Fact]
		public void Project3DTo2D_TurnsByThetaAndTiltsByPhai()
		{
			// Only Plotter's static fields are set, so no window or Sta is needed. near/far is
			// 1/2, which scales each coordinate by 0.5: ScreenX is 10-1.5=8.5 and ScreenY is
			// 20+2=22.
			Plotter.thetaC = Math.PI / 2;
			Plotter.phaiC = 1.57;
			Plotter.nearZ = 1;
			Plotter.farZ = 2;
			Plotter.Xmax = 10;
			Plotter.Ymax = 20;
			//a plan view turned by 90 degrees: X runs to the left and Y down the screen, both at near/far
			Plotter.Project3DTo2D(3, 4, 5);
			Assert.Equal(10 - 0.5 * 3, Plotter.ScreenX, 6);
			Assert.Equal(20 + 0.5 * 4, Plotter.ScreenY, 6);
		}

		[Fact]
		public void Menu_ShowsTheVersionAndExits()
		{
			Sta(() => {
				MainForm form = Open();
				Form versionWindow = Get<Form>(form, "version");
				// The same version window must show again after it has been closed.
				Get<MenuItem>(form, "menuItem2").PerformClick();
				Assert.True(versionWindow.Visible);
				versionWindow.Close();
				Get<MenuItem>(form, "menuItem2").PerformClick();
				Assert.True(versionWindow.Visible);
				form.Dispose();
				//Application.Exit ends every window of its domain: exit in a domain of its own
				AppDomainSetup setup = new AppDomainSetup();
				// The new domain looks for the program's assemblies in the test assembly's folder.
				setup.ApplicationBase = System.IO.Path.GetDirectoryName(typeof(ViewTests).Assembly.Location);
				AppDomain domain = AppDomain.CreateDomain("exit", null, setup);
				domain.DoCallBack(ExitFromMenu);
				Assert.Equal(true, domain.GetData("closed"));
				AppDomain.Unload(domain);
			});
		}

		/// <summary>
		/// Runs inside the exit domain: it opens a main window, clicks exit, and stores whether the
		/// window was disposed as the domain data "closed".
		/// </summary>
		static void ExitFromMenu()
		{
			MainForm form = Open();
			Get<MenuItem>(form, "menuItem4").PerformClick();
			AppDomain.CurrentDomain.SetData("closed", form.IsDisposed);
		}
	}
}
