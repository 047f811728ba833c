using System;
using System.Windows.Forms;

namespace wallstat1
{
	static class Program
	{
		/// <summary>
		/// wallstat1                             the main window
		/// wallstat1 1 trajectory.trj [roof.csv] load and play a trajectory
		/// wallstat1 2 input.csv [roof.csv]      show an input model
		/// wallstat1 (trajectory x y roof)...    load and play several trajectories ("" for no roof)
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			if (args.Length > 1 && (args[0] == "1" || args[0] == "2")) {
				MainForm.args0 = args[0];
				MainForm.args1 = args[1];
				MainForm.args2 = args.Length > 2 ? args[2] : "";
			} else {
				for (int k = 1; 4 * k <= args.Length; k++) {
					MainForm.TrajectoryFiles[k] = args[4 * k - 4];
					MainForm.trj_x[k] = args[4 * k - 3];
					MainForm.trj_y[k] = args[4 * k - 2];
					MainForm.roof[k] = args[4 * k - 1];
					MainForm.trj_number = k;
				}
			}
			Application.Run(new MainForm());
		}
	}
}
