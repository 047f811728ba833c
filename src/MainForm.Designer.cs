using System;
using System.Drawing;
using System.Windows.Forms;

namespace wallstat1
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		private TextBox textBox1, textBox5, textBox6, textBox7, textBox11, textBox14, textBox17, textBox20, textBox23, textBox26;
		private TextBox TrajFile11, TrajFile12, TrajFile13, TrajFile14, TrajFile15, TrajFile16, TrajFile17, TrajFile18, TrajFile19, TrajFile20;
		private TextBox x_0, x1, x2, x3, x4, x5, x6, x7, x8, StartX9, StartX10, StartX11, StartX12, StartX13, StartX14, StartX15, StartX16, StartX17, StartX18, StartX19;
		private TextBox y_0, y1, y2, y3, y4, y5, y6, y7, y8, StartY9, StartY10, StartY11, StartY12, StartY13, StartY14, StartY15, StartY16, StartY17, StartY18, StartY19;
		private TextBox deg1, deg2, deg3, deg4, deg5, deg6, deg7, deg8, deg9, Angle10, Angle11, Angle12, Angle13, Angle14, Angle15, Angle16, Angle17, Angle18, Angle19, Angle20;
		private TextBox r1, r2, r3, r4, r5, r6, r7, r8, r9, RoofFile10, RoofFile11, RoofFile12, RoofFile13, RoofFile14, RoofFile15, RoofFile16, RoofFile17, RoofFile18, RoofFile19, RoofFile20;
		private Button button1, button8, button9, button10, button14, button15, button16, button17, button18, button19, button29, button30, button31, button32, button43, button44, button45, button46, button47, button48;
		private Button button13, button20, button21, button22, button23, button24, button25, button26, button27, button28, button33, button34, button35, button36, button37, button38, button39, button40, button41, button42;
		private TextBox textBox3, textBox4, textBox9, textBox10;
		private Button button7, button11, button12;
		private Label label5;
		private MenuItem menuItem2, menuItem4;

		private Movie Movie;
		private Form1 Form1;
		private version version;

		public MainForm()
		{
			InitializeComponent();
			Movie = new Movie();
			Form1 = new Form1();
			version = new version();
		}

		private void InitializeComponent()
		{
			Text = "wallstat1";
			ClientSize = new Size(790, 640);
			AddLabel("Trajectory (.trj)", 30, 8);
			AddLabel("X", 350, 8);
			AddLabel("Y", 404, 8);
			AddLabel("Angle", 458, 8);
			AddLabel("Roof (.csv)", 520, 8);
			Row(1, out textBox1, out button1, button1_Click, out x_0, out y_0, out deg1, out r1, out button13, button13_Click);
			Row(2, out textBox5, out button8, button8_Click, out x1, out y1, out deg2, out r2, out button20, button20_Click);
			Row(3, out textBox6, out button9, button9_Click, out x2, out y2, out deg3, out r3, out button21, button21_Click);
			Row(4, out textBox7, out button10, button11_Click_1, out x3, out y3, out deg4, out r4, out button22, button22_Click);
			Row(5, out textBox11, out button14, button14_Click, out x4, out y4, out deg5, out r5, out button23, button23_Click);
			Row(6, out textBox14, out button15, button15_Click, out x5, out y5, out deg6, out r6, out button24, button24_Click);
			Row(7, out textBox17, out button16, button16_Click, out x6, out y6, out deg7, out r7, out button25, button25_Click);
			Row(8, out textBox20, out button17, button17_Click, out x7, out y7, out deg8, out r8, out button26, button26_Click);
			Row(9, out textBox23, out button18, button18_Click, out x8, out y8, out deg9, out r9, out button27, button27_Click);
			Row(10, out textBox26, out button19, button19_Click, out StartX9, out StartY9, out Angle10, out RoofFile10, out button28, button28_Click);
			Row(11, out TrajFile11, out button29, button29_Click, out StartX10, out StartY10, out Angle11, out RoofFile11, out button33, button33_Click);
			Row(12, out TrajFile12, out button30, button30_Click, out StartX11, out StartY11, out Angle12, out RoofFile12, out button34, button34_Click);
			Row(13, out TrajFile13, out button31, button31_Click, out StartX12, out StartY12, out Angle13, out RoofFile13, out button35, button35_Click);
			Row(14, out TrajFile14, out button32, button32_Click, out StartX13, out StartY13, out Angle14, out RoofFile14, out button36, button36_Click);
			Row(15, out TrajFile15, out button43, button43_Click, out StartX14, out StartY14, out Angle15, out RoofFile15, out button37, button37_Click);
			Row(16, out TrajFile16, out button44, button44_Click, out StartX15, out StartY15, out Angle16, out RoofFile16, out button38, button38_Click);
			Row(17, out TrajFile17, out button45, button45_Click, out StartX16, out StartY16, out Angle17, out RoofFile17, out button39, button39_Click);
			Row(18, out TrajFile18, out button46, button46_Click, out StartX17, out StartY17, out Angle18, out RoofFile18, out button40, button40_Click);
			Row(19, out TrajFile19, out button47, button47_Click, out StartX18, out StartY18, out Angle19, out RoofFile19, out button41, button41_Click);
			Row(20, out TrajFile20, out button48, button48_Click, out StartX19, out StartY19, out Angle20, out RoofFile20, out button42, button42_Click);

			AddLabel("Result (.csv)", 8, 523);
			textBox3 = AddTextBox(120, 520, 400, "");
			button11 = AddButton(522, 519, "...", button11_Click);
			AddLabel("Measurement", 8, 551);
			textBox4 = AddTextBox(120, 548, 400, "");
			button7 = AddButton(522, 547, "...", button7_Click);
			AddLabel("Start step", 8, 583);
			textBox9 = AddTextBox(120, 580, 70, "1");
			AddLabel("End step", 200, 583);
			textBox10 = AddTextBox(260, 580, 70, "50000");
			AddLabel("Steps read", 350, 583);
			label5 = AddLabel("0", 430, 583);
			button12 = AddButton(560, 576, "Play", button12_Click);
			button12.Size = new Size(120, 28);
			button12.Enabled = false;

			menuItem4 = new MenuItem("Exit", menuItem4_Click);
			menuItem2 = new MenuItem("Version", menuItem2_Click);
			MainMenu mainMenu = new MainMenu(new MenuItem[] { new MenuItem("File", new MenuItem[] { menuItem4 }), new MenuItem("Help", new MenuItem[] { menuItem2 }) });
			Load += mw_Load;
			//the menu is put on after mw_Load: under Mono, a form that closes in its Load must not have one yet
			Load += delegate { if (!IsDisposed) Menu = mainMenu; };
		}

		/// <summary>Row k: trajectory file and its button, X, Y, angle, roof file and its button.</summary>
		private void Row(int k, out TextBox trajectory, out Button loadTrajectory, EventHandler trajectoryClick, out TextBox x, out TextBox y, out TextBox angle, out TextBox roofFile, out Button loadRoof, EventHandler roofClick)
		{
			int top = 30 + 24 * (k - 1);
			AddLabel(k.ToString(), 8, top + 3);
			trajectory = AddTextBox(30, top, 280, "");
			loadTrajectory = AddButton(312, top - 1, "...", trajectoryClick);
			x = AddTextBox(350, top, 50, "0");
			y = AddTextBox(404, top, 50, "0");
			angle = AddTextBox(458, top, 50, "0");
			roofFile = AddTextBox(520, top, 220, "");
			loadRoof = AddButton(742, top - 1, "...", roofClick);
		}

		private TextBox AddTextBox(int left, int top, int width, string text)
		{
			TextBox box = new TextBox();
			box.Location = new Point(left, top);
			box.Width = width;
			box.Text = text;
			Controls.Add(box);
			return box;
		}

		private Button AddButton(int left, int top, string text, EventHandler click)
		{
			Button button = new Button();
			button.Location = new Point(left, top);
			button.Size = new Size(32, 22);
			button.Text = text;
			if (click != null)
				button.Click += click;
			Controls.Add(button);
			return button;
		}

		private Label AddLabel(string text, int left, int top)
		{
			Label label = new Label();
			label.Location = new Point(left, top);
			label.AutoSize = true;
			label.Text = text;
			Controls.Add(label);
			return label;
		}
	}
}
