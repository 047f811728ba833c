/*
 * Handles the file-pick buttons for rows 10 through 20 of the form. Each row has a roof button
 * that loads a .csv through func_roof, and rows 11 to 20 also have a trajectory button that loads
 * a .trj through input_func. Every handler opens an OpenFileDialog, writes the chosen path into
 * that row's text box, and passes that path along with three numbers parsed from the StartX,
 * StartY and Angle boxes. Row N reads StartX(N-1), StartY(N-1) and AngleN, so row 10 uses StartX9,
 * StartY9 and Angle10. Trajectory handlers first set the shared model_number to the row number,
 * then store SprInc_old into SprInc_models at index row minus one after the dialog closes.
 */
namespace wallstat1{
	using System;
	using System.Windows.Forms;

	public partial class MainForm : System.Windows.Forms.Form{
		//屋根ファイル
		private void button28_Click(object sender,System.EventArgs e) {
			// Row 10 roof loader: parsing and func_roof happen only after OK, so cancelling leaves
			// RoofFile10 unchanged and nothing is loaded.
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "csv file(*.csv)|*.csv|All file(*.*)|*.*";
			ofd.Title = "Please choose roof file";

			if(ofd.ShowDialog() == DialogResult.OK){
				RoofFile10.Text = ofd.FileName;
				// Double.Parse follows the current culture and throws FormatException on empty or
				// non-numeric text, and no try block here catches it. The path is read back from
				// RoofFile10.Text, which was filled one line above.
				func_roof(Double.Parse(StartX9.Text),Double.Parse(StartY9.Text),Double.Parse(Angle10.Text),RoofFile10.Text);
			}
		}

		private void button29_Click(object sender,System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
			ofd.Title = "軌跡ﾌｧｲﾙを選んでください";
			// model_number is set before the dialog opens, so it already holds 11 while input_func
			// runs, and it stays 11 even if the user cancels.
			model_number = 11;

			if(ofd.ShowDialog() == DialogResult.OK){
				TrajFile11.Text = ofd.FileName;
				// The same offset as the roof rows applies: trajectory row 11 takes its origin
				// from StartX10 and StartY10 but its angle from Angle11.
				input_func(Double.Parse(StartX10.Text),Double.Parse(StartY10.Text),Double.Parse(Angle11.Text),TrajFile11.Text);
			}
			// This sits after the if block, so SprInc_models[10] receives the current SprInc_old
			// even when the dialog is cancelled. Slot 10 is model_number 11 minus one.
			SprInc_models[10] = SprInc_old;
		}

		private void button30_Click(object sender,System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
			ofd.Title = "軌跡ﾌｧｲﾙを選んでください";
			// Row 12 repeats the pattern: model_number 12 pairs with slot 11 below.
			model_number = 12;

			if(ofd.ShowDialog() == DialogResult.OK){
				TrajFile12.Text = ofd.FileName;
				input_func(Double.Parse(StartX11.Text),Double.Parse(StartY11.Text),Double.Parse(Angle12.Text),TrajFile12.Text);
			}
			SprInc_models[11] = SprInc_old;
		}

		private void button31_Click(object sender,System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
			ofd.Title = "軌跡ﾌｧｲﾙを選んでください";
			// Row 13: model_number 13 pairs with slot 12 and with origin boxes StartX12 and
			// StartY12.
			model_number = 13;

			if(ofd.ShowDialog() == DialogResult.OK){
				TrajFile13.Text = ofd.FileName;
				input_func(Double.Parse(StartX12.Text),Double.Parse(StartY12.Text),Double.Parse(Angle13.Text),TrajFile13.Text);
			}
			SprInc_models[12] = SprInc_old;
		}

		private void button32_Click(object sender,System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
			ofd.Title = "軌跡ﾌｧｲﾙを選んでください";
			// Row 14: model_number 14 pairs with slot 13.
			model_number = 14;

			if(ofd.ShowDialog() == DialogResult.OK){
				TrajFile14.Text = ofd.FileName;
				input_func(Double.Parse(StartX13.Text),Double.Parse(StartY13.Text),Double.Parse(Angle14.Text),TrajFile14.Text);
			}
			SprInc_models[13] = SprInc_old;
		}

		private void button43_Click(object sender,System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
			ofd.Title = "軌跡ﾌｧｲﾙを選んでください";
			// Rows 15 to 20 use button43 through button48, so from here on the button number no
			// longer follows the row number.
			model_number = 15;

			if(ofd.ShowDialog() == DialogResult.OK){
				TrajFile15.Text = ofd.FileName;
				input_func(Double.Parse(StartX14.Text),Double.Parse(StartY14.Text),Double.Parse(Angle15.Text),TrajFile15.Text);
			}
			SprInc_models[14] = SprInc_old;
		}

		private void button44_Click(object sender,System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
			ofd.Title = "軌跡ﾌｧｲﾙを選んでください";
			model_number = 16;

			if(ofd.ShowDialog() == DialogResult.OK){
				TrajFile16.Text = ofd.FileName;
				input_func(Double.Parse(StartX15.Text),Double.Parse(StartY15.Text),Double.Parse(Angle16.Text),TrajFile16.Text);
			}
			SprInc_models[15] = SprInc_old;
		}

		private void button45_Click(object sender,System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
			ofd.Title = "軌跡ﾌｧｲﾙを選んでください";
			// Row 17: model_number 17 pairs with slot 16 and with StartX16, StartY16 and Angle17.
			model_number = 17;

			if(ofd.ShowDialog() == DialogResult.OK){
				TrajFile17.Text = ofd.FileName;
				input_func(Double.Parse(StartX16.Text),Double.Parse(StartY16.Text),Double.Parse(Angle17.Text),TrajFile17.Text);
			}
			SprInc_models[16] = SprInc_old;
		}

		private void button46_Click(object sender,System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
			ofd.Title = "軌跡ﾌｧｲﾙを選んでください";
			model_number = 18;

			if(ofd.ShowDialog() == DialogResult.OK){
				TrajFile18.Text = ofd.FileName;
				input_func(Double.Parse(StartX17.Text),Double.Parse(StartY17.Text),Double.Parse(Angle18.Text),TrajFile18.Text);
			}
			SprInc_models[17] = SprInc_old;
		}

		private void button47_Click(object sender,System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
			ofd.Title = "軌跡ﾌｧｲﾙを選んでください";
			model_number = 19;

			if(ofd.ShowDialog() == DialogResult.OK){
				TrajFile19.Text = ofd.FileName;
				input_func(Double.Parse(StartX18.Text),Double.Parse(StartY18.Text),Double.Parse(Angle19.Text),TrajFile19.Text);
			}
			SprInc_models[18] = SprInc_old;
		}

		private void button48_Click(object sender,System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
			ofd.Title = "軌跡ﾌｧｲﾙを選んでください";
			model_number = 20;

			if(ofd.ShowDialog() == DialogResult.OK){
				TrajFile20.Text = ofd.FileName;
				input_func(Double.Parse(StartX19.Text),Double.Parse(StartY19.Text),Double.Parse(Angle20.Text),TrajFile20.Text);
			}
			// Last trajectory slot, index 19 for model_number 20. SprInc_models must hold at least
			// 20 entries, or this assignment throws.
			SprInc_models[19] = SprInc_old;
		}

		//屋根ファイル
		private void button33_Click(object sender,System.EventArgs e) {
			// Roof handlers never touch model_number or SprInc_models, so picking a roof file
			// leaves the trajectory slot state as it was.
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "csv file(*.csv)|*.csv|All file(*.*)|*.*";
			ofd.Title = "Please choose roof file";

			if(ofd.ShowDialog() == DialogResult.OK){
				RoofFile11.Text = ofd.FileName;
				// Roof row 11 uses the same inputs as the row 11 trajectory handler (StartX10,
				// StartY10 and Angle11), so both files for a row are placed with the same numbers.
				func_roof(Double.Parse(StartX10.Text),Double.Parse(StartY10.Text),Double.Parse(Angle11.Text),RoofFile11.Text);
			}
		}

		//屋根ファイル
		private void button34_Click(object sender,System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "csv file(*.csv)|*.csv|All file(*.*)|*.*";
			ofd.Title = "Please choose roof file";

			if(ofd.ShowDialog() == DialogResult.OK){
				RoofFile12.Text = ofd.FileName;
				func_roof(Double.Parse(StartX11.Text),Double.Parse(StartY11.Text),Double.Parse(Angle12.Text),RoofFile12.Text);
			}
		}

		//屋根ファイル
		private void button35_Click(object sender,System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "csv file(*.csv)|*.csv|All file(*.*)|*.*";
			ofd.Title = "Please choose roof file";

			if(ofd.ShowDialog() == DialogResult.OK){
				RoofFile13.Text = ofd.FileName;
				// Row 13 roof: the origin comes from row 12's StartX12 and StartY12, the angle
				// from Angle13.
				func_roof(Double.Parse(StartX12.Text),Double.Parse(StartY12.Text),Double.Parse(Angle13.Text),RoofFile13.Text);
			}
		}

		//屋根ファイル
		private void button36_Click(object sender,System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "csv file(*.csv)|*.csv|All file(*.*)|*.*";
			ofd.Title = "Please choose roof file";

			if(ofd.ShowDialog() == DialogResult.OK){
				RoofFile14.Text = ofd.FileName;
				func_roof(Double.Parse(StartX13.Text),Double.Parse(StartY13.Text),Double.Parse(Angle14.Text),RoofFile14.Text);
			}
		}

		//屋根ファイル
		private void button37_Click(object sender,System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "csv file(*.csv)|*.csv|All file(*.*)|*.*";
			ofd.Title = "Please choose roof file";

			if(ofd.ShowDialog() == DialogResult.OK){
				RoofFile15.Text = ofd.FileName;
				// Row 15 roof pairs with trajectory button43 through the same StartX14, StartY14
				// and Angle15 values.
				func_roof(Double.Parse(StartX14.Text),Double.Parse(StartY14.Text),Double.Parse(Angle15.Text),RoofFile15.Text);
			}
		}

		//屋根ファイル
		private void button38_Click(object sender,System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "csv file(*.csv)|*.csv|All file(*.*)|*.*";
			ofd.Title = "Please choose roof file";

			if(ofd.ShowDialog() == DialogResult.OK){
				RoofFile16.Text = ofd.FileName;
				func_roof(Double.Parse(StartX15.Text),Double.Parse(StartY15.Text),Double.Parse(Angle16.Text),RoofFile16.Text);
			}
		}

		//屋根ファイル
		private void button39_Click(object sender,System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "csv file(*.csv)|*.csv|All file(*.*)|*.*";
			ofd.Title = "Please choose roof file";

			if(ofd.ShowDialog() == DialogResult.OK){
				RoofFile17.Text = ofd.FileName;
				// Row 17 roof: changing StartX16, StartY16 or Angle17 after loading does not move
				// anything already loaded, because the values are parsed only at click time.
				func_roof(Double.Parse(StartX16.Text),Double.Parse(StartY16.Text),Double.Parse(Angle17.Text),RoofFile17.Text);
			}
		}

		//屋根ファイル
		private void button40_Click(object sender,System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "csv file(*.csv)|*.csv|All file(*.*)|*.*";
			ofd.Title = "Please choose roof file";

			if(ofd.ShowDialog() == DialogResult.OK){
				RoofFile18.Text = ofd.FileName;
				func_roof(Double.Parse(StartX17.Text),Double.Parse(StartY17.Text),Double.Parse(Angle18.Text),RoofFile18.Text);
			}
		}

		//屋根ファイル
		private void button41_Click(object sender,System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "csv file(*.csv)|*.csv|All file(*.*)|*.*";
			ofd.Title = "Please choose roof file";

			if(ofd.ShowDialog() == DialogResult.OK){
				RoofFile19.Text = ofd.FileName;
				func_roof(Double.Parse(StartX18.Text),Double.Parse(StartY18.Text),Double.Parse(Angle19.Text),RoofFile19.Text);
			}
		}

		//屋根ファイル
		private void button42_Click(object sender,System.EventArgs e) {
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "csv file(*.csv)|*.csv|All file(*.*)|*.*";
			ofd.Title = "Please choose roof file";

			if(ofd.ShowDialog() == DialogResult.OK){
				RoofFile20.Text = ofd.FileName;
				// Row 20 roof, paired with button48. If parsing fails here, the exception is
				// thrown before func_roof runs, while RoofFile20 already shows the new path.
				func_roof(Double.Parse(StartX19.Text),Double.Parse(StartY19.Text),Double.Parse(Angle20.Text),RoofFile20.Text);
			}
		}
	}
}
