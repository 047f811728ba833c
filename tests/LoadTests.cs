/*
 * Each test runs on a fresh STA thread through Ui.Sta and loads a model by clicking a MainForm
 * button, with Ui.Click answering its file dialogs with files from the data folder. It then reads
 * the result back from MainForm's static arrays. Those arrays are shared by every test, and Sta
 * clears only the counters, so each test loads everything it checks.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static wallstat1.Tests.Ui;

namespace wallstat1.Tests
{
	/// <summary>Loading models, roofs and results in the main window.</summary>
	public class LoadTests
	{
		/// <summary>
		/// box.trj fills steps 0 to 3, so TrajX[6,0] and TrajX[6,3] both hold values, while the
		/// ground motion starts at index 1. Gx1 and GL_x_start match GlobalX at steps 3 and 1.
		/// </summary>
		[Fact]
		public void Row1_LoadsTheModelItsStepsAndTheGroundMotion()
		{
			Sta(() => {
				MainForm form = Open();
				Click(form, "button1", Data("box.trj"));
				Assert.Equal(8, MainForm.EleInc);
				Assert.Equal(10, MainForm.SprInc);
				Assert.Equal(3, MainForm.Read_Nmax);
				Assert.Equal("3", Get<Label>(form, "label5").Text);
				Assert.Equal(2.2f, MainForm.TrajX[6, 3], 4);
				Assert.Equal(2.0f, MainForm.TrajX[6, 0], 4);
				Assert.Equal(new[] { 0.01, 0.02, 0.03 }, new[] { MainForm.GlobalX[1], MainForm.GlobalX[2], MainForm.GlobalX[3] });
				Assert.Equal(-0.06, MainForm.GlobalY[3], 6);
				Assert.Equal(0.03, MainForm.Gx1, 6);
				Assert.Equal(0.01, MainForm.GL_x_start, 6);
				Assert.True(Get<Button>(form, "button12").Enabled);
			});
		}

		/// <summary>
		/// The steps read are renumbered from 1: GlobalX[1] holds the 0.02 that a full load keeps
		/// at index 2, and TrajX[6,2] holds the 2.2 of step 3.
		/// </summary>
		[Fact]
		public void Row1_StartAndEndStepsLimitTheStepsRead()
		{
			Sta(() => {
				MainForm form = Open();
				Type(form, "textBox9", "2");
				Type(form, "textBox10", "3");
				Click(form, "button1", Data("box.trj"));
				Assert.Equal(2, MainForm.Read_Nmax);
				Assert.Equal(2.1f, MainForm.TrajX[6, 1], 4);
				Assert.Equal(2.2f, MainForm.TrajX[6, 2], 4);
				Assert.Equal(0.02, MainForm.GlobalX[1], 6);
			});
		}

		/// <summary>
		/// Row 2's nodes and springs are appended after row 1's 8 and 10, so its node n lands at
		/// index 8+n, and SprInc_models[1] keeps the first model's spring count.
		/// </summary>
		[Fact]
		public void Row2_IsPlacedAfterRow1ByItsXYAndAngle()
		{
			Sta(() => {
				MainForm form = Open();
				Click(form, "button1", Data("box.trj"));
				Type(form, "x1", "10");
				Type(form, "y1", "5");
				Type(form, "deg2", (Math.PI / 2).ToString("R"));
				Click(form, "button8", Data("box.trj"));
				Assert.Equal(16, MainForm.EleInc);
				Assert.Equal(20, MainForm.SprInc);
				Assert.Equal(10, MainForm.SprInc_models[1]);
				//node 2 (2,0,0) turned by 90 degrees and moved by (10,5)
				Assert.Equal(10.0, MainForm.NodeX[10], 6);
				Assert.Equal(7.0, MainForm.NodeY[10], 6);
				Assert.Equal(7.0, MainForm.InitNodeY[10], 6);
				//node 6 at step 3: (2.2,0,2.8) turned and moved
				Assert.Equal(10.0f, MainForm.TrajX[14, 3], 4);
				Assert.Equal(7.2f, MainForm.TrajY[14, 3], 4);
				//spring 1 (node 1 to 5) of the second model joins its own nodes
				Assert.Equal(9, MainForm.SpringStartIndex[11]);
				Assert.Equal(13, MainForm.SpringEndIndex[11]);
				//beam 5 to 6 along X now runs along Y, in the file's axes and in its steps
				Assert.Equal(0.0, MainForm.lx0[15], 6);
				Assert.Equal(1.0, MainForm.mx0[15], 6);
				Assert.Equal(1.0f, MainForm.t_mx0[15, 2], 4);
				//the first model is where it was
				Assert.Equal(2.0, MainForm.NodeX[2], 6);
				Assert.Equal(1, MainForm.SpringStartIndex[1]);
			});
		}

		/// <summary>
		/// Row 1, the command line with a position, and mode 1 must each show exactly one message
		/// and keep 2000 steps; in mode 1 the track bar's maximum must reach step 2000.
		/// </summary>
		[Fact]
		public void LongTrajectories_KeepTheFirst2000StepsWithAMessage()
		{
			//box.trj's header, then its first step 2001 times
			string file = Copy("box.trj", "long.trj", lines => lines.Take(19).Concat(Enumerable.Repeat(lines.Skip(19).Take(19), 2001).SelectMany(step => step)));
			Sta(() => {
				MainForm form = Open();
				Assert.Equal(1, Messages(() => Click(form, "button1", file)));
				Assert.Equal(2000, MainForm.Read_Nmax);
				Assert.Equal(2.05f, MainForm.TrajX[6, 2000], 4);
				form.Dispose();
				// An empty WhenShown closes the started program's Movie so that Start returns.
				WhenShown<Movie>(movie => { });
				Assert.Equal(1, Messages(() => Start(file, "0", "0", "")));
				Assert.Equal(2000, MainForm.Read_Nmax);
				Assert.Equal(0.01, MainForm.GlobalX[2000], 6);
				int last = -1;
				WhenShown<Movie>(movie => {
					Get<TrackBar>(movie, "trackBar").Value = Get<TrackBar>(movie, "trackBar").Maximum;
					last = MainForm.now_j;
				});
				Assert.Equal(1, Messages(() => Start("1", file)));
				Assert.Equal(2000, last);
			});
		}

		/// <summary>
		/// Row 1 is moved 10 along x before its roof is read, so the roof's points follow it (9.7)
		/// and stay tied to its nodes, 5 and 7 here.
		/// </summary>
		[Fact]
		public void PolygonRoof_IsPlacedWithItsModelAndTiedToTheNearestNodes()
		{
			Sta(() => {
				MainForm form = Open();
				Type(form, "x_0", "10");
				Click(form, "button1", Data("box.trj"));
				Click(form, "button13", Data("roof_polygon.csv"));
				Assert.Equal(2, MainForm.roof_N);
				Assert.Equal(4, MainForm.roof_number[1]);
				Assert.Equal(9.7f, MainForm.roof_x[1, 0], 4);
				Assert.Equal(3.4f, MainForm.roof_z[1, 2], 4);
				Assert.Equal(5, MainForm.roof_EleID[1, 0]);
				Assert.Equal(7, MainForm.roof_EleID[2, 2]);
				//row 1's roof button starts the roofs again
				Click(form, "button13", Data("roof_polygon.csv"));
				Assert.Equal(2, MainForm.roof_N);
			});
		}

		[Fact]
		public void QuadRoof_TakesNodeIdsAndTextureOrTheNearestNode()
		{
			Sta(() => {
				MainForm form = Open();
				Click(form, "button1", Data("box.trj"));
				Click(form, "button13", Data("roof_quad.csv"));
				Assert.Equal(2, MainForm.roof_N);
				Assert.Equal(4, MainForm.roof_number[2]);
				Assert.Equal(5, MainForm.roof_EleID[1, 0]);
				Assert.Equal(5, MainForm.roof_EleID2[1, 0]);
				Assert.Equal(6, MainForm.roof_EleID[1, 1]);
				Assert.Equal(8, MainForm.roof_EleID[2, 0]);
				Assert.Equal(5, MainForm.roof_EleID2[2, 0]);
				Assert.Equal(7, MainForm.roof_EleID2[2, 2]);
				Assert.Equal("white.png", MainForm.roof_file[2]);
				Assert.Null(MainForm.roof_file[1]);
			});
		}

		/// <summary>
		/// The result CSV fills per-step arrays such as TrajForceZ and t_nx0 but no ground motion;
		/// setting the track bar to 2 must copy step 2 into NodeX.
		/// </summary>
		[Fact]
		public void ResultCsv_LoadsOneModelWithStepsWithoutGroundMotion()
		{
			Sta(() => {
				MainForm form = Open();
				Click(form, "button11", Data("box_result.csv"));
				Assert.Equal(Data("box_result.csv"), Get<TextBox>(form, "textBox3").Text);
				Assert.Equal(8, MainForm.EleInc);
				Assert.Equal(3, MainForm.Read_Nmax);
				Assert.Equal(2.1f, MainForm.TrajX[6, 2], 4);
				Assert.Equal(3.0f, MainForm.TrajForceZ[6, 2], 4);
				Assert.Equal(1.0f, MainForm.t_nx0[1, 0], 4);
				WhenShown<Movie>(movie => {
					Get<TrackBar>(movie, "trackBar").Value = 2;
					Assert.Equal(2.1, MainForm.NodeX[6], 6);
				});
				Click(form, "button12");
			});
		}

		/// <summary>
		/// button7 asks for the .ini and then the .csv; Click throws if a file is still left when
		/// the button returns.
		/// </summary>
		[Fact]
		public void Measurement_ReadsTargetsLinesAndEveryTenthRow()
		{
			Sta(() => {
				MainForm form = Open();
				Click(form, "button7", Data("measure.ini"), Data("measure.csv"));
				Assert.True(Movie.Measure);
				Assert.Equal(2, MainForm.M_max);
				Assert.Equal(2.0, MainForm.M_x0[2], 6);
				Assert.Equal(1, MainForm.M_line_max);
				Assert.Equal(2, MainForm.M_line2[1]);
				//rows 10, 20 and 30 are steps 1, 2 and 3, in metres
				Assert.Equal(0.1, MainForm.t_M_x[1, 1], 6);
				Assert.Equal(0.3, MainForm.t_M_y[2, 3], 6);
			});
		}
	}
}
