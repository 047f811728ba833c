/*
 * Keeps, as static fields of MainForm, every array that the windows share. Per-model settings are
 * indexed 1 to 20, and nodes and springs are indexed from 1. Each step array holds one column per
 * step, and Movie.ShowStep copies the shown column into the matching per-node and per-spring
 * arrays for drawing. The fixed-size tables are allocated here. input.init_array replaces the node
 * and spring arrays with new zeroed ones, so a reference kept from before that call still points
 * at the old arrays.
 */
namespace wallstat1
{
	/// <summary>
	/// The loaded models: static, so that model_view, Movie and Form1 read them as MainForm.X.
	/// Node and spring arrays are allocated by input.init_array, step arrays by the loaders.
	/// </summary>
	public partial class MainForm
	{
		/// <summary>
		/// Program.Main sets these only when the first argument is "1" or "2": the mode, the file,
		/// and the roof file, or "" when that is absent.
		/// </summary>
		public static string args0 = "", args1 = "", args2 = "";
		/// <summary>
		/// Indexed by row k from 1. Program.Main fills rows 1 to trj_number from groups of four
		/// arguments, so the length 21 allows 20 rows and leaves index 0 unused.
		/// </summary>
		public static string[] TrajectoryFiles = new string[21], trj_x = new string[21], trj_y = new string[21], roof = new string[21];
		public static int trj_number;
		public static string start = "1", EndText = "50000";

		/// <summary>
		/// Movie.ShowStep sets now_j and traj to the step shown. Read_Nmax becomes the track bar
		/// maximum, so steps 0 to Read_Nmax can be shown.
		/// </summary>
		public static int EleInc, SprInc, SprInc_old, model_number, Read_Nmax, now_j, traj, direction = 1;
		public static string template;
		public static string[] SplitFields;
		public static int[] SprInc_models = new int[21];
		public static float[] CenterX = new float[21], CenterY = new float[21], CenterZ = new float[21];
		public static double Center_x, Center_y, Center_z;
		public static double Max, tMax_x, tMax_y, tMin_x, tMin_y;
		public static float Max_x, Max_y, Max_z, Min_x, Min_y, Min_z;

		//nodes
		public static int[] UnitID, MemberID, fric;
		/// <summary>
		/// Indexed 1 to EleInc. Movie.ShowStep overwrites the position and force arrays with the
		/// shown step.
		/// </summary>
		public static double[] NodeX, NodeY, NodeZ, NodeDispX, NodeDispY, NodeDispZ, NodeVelX, NodeVelY, NodeVelZ, NodeForceX, NodeForceY, NodeForceZ;
		public static double[] tx, ty, tz, dtx, dty, dtz, vtx, vty, vtz, mx, my, mz, mg, NodeWidth, NodeHeight;
		/// <summary>
		/// Movie.Open takes the bounding box of these to aim the camera.
		/// </summary>
		public static double[] InitNodeX, InitNodeY, InitNodeZ, ax0, ay0, az0, atx0, aty0, atz0;

		//springs
		public static int[] SpringStartIndex, SpringEndIndex, ParmID, SpringType, SpringBreakFlag, p1, p2, SpringFlag, br1, br2;
		public static int[] pf_y1, pf_y2, pf_z1, pf_z2, mf_y1, mf_y2, mf_z1, mf_z2, down_y1, down_y2, down_z1, down_z2;
		public static double[] SpringTime, SpringMaxRatio, SpringUnMax, SpringUnMin, SpringEnMax, SpringFnForce, D0, unMax, unMin, enMax, enMin;
		/// <summary>
		/// Movie.ShowStep overwrites lx0 to nz0 with the shown step, while M_lx0 to M_nz0 keep a
		/// unit-length copy made at the first Open.
		/// </summary>
		public static double[] lx0, mx0, nx0, ly0, my0, ny0, lz0, mz0, nz0, px1, px2, py1, py2, pz1, pz2, mx1, mx2, my1, my2, mz1, mz2;
		public static double[] u1, u2, v1, v2, w1, w2, tx1, tx2, ty1, ty2, tz1, tz2, ry1, ry2, rz1, rz2;
		public static double[] Mpy1_max, Mpy1_min, Mpy2_max, Mpy2_min, Mpz1_max, Mpz1_min, Mpz2_max, Mpz2_min, def, def0;

		//steps: [node or spring, step]
		public static float[,] TrajX, TrajY, TrajZ, TrajForceX, TrajForceY, TrajForceZ;
		/// <summary>
		/// Indexed [spring, step], with the step running from 0 to Read_Nmax.
		/// </summary>
		public static int[,] TrajBreakFlag, t_pf_y1, t_pf_y2, t_pf_z1, t_pf_z2, t_mf_y1, t_mf_y2, t_mf_z1, t_mf_z2;
		public static float[,] t_lx0, t_mx0, t_nx0, t_ly0, t_my0, t_ny0, t_lz0, t_mz0, t_nz0;

		//ground motion
		public static double[] GlobalX = new double[2001], GlobalY = new double[2001], GlobalZ = new double[2001];
		public static double Gx1, Gx2, Gy1, Gy2, Gz1, Gz2, GL_x_start, GL_y_start, GL_z_start;

		//image measurement targets, and the step 0 positions and member axes drawn as the initial position
		public static int M_max, M_line_max;
		/// <summary>
		/// Targets 1 to 100 fit, since index 0 is left out by Movie's loops.
		/// </summary>
		public static double[] M_x0 = new double[101], M_y0 = new double[101], M_z0 = new double[101];
		public static int[] M_line1 = new int[1001], M_line2 = new int[1001];
		/// <summary>
		/// Indexed [target, step], for steps 0 to 5000.
		/// </summary>
		public static double[,] t_M_x = new double[101, 5001], t_M_y = new double[101, 5001], t_M_z = new double[101, 5001];
		/// <summary>
		/// input.init_array reallocates M_x, M_y and M_z to max(nodes + 1, 101), because Movie.Open
		/// writes them for every node.
		/// </summary>
		public static double[] M_x = new double[101], M_y = new double[101], M_z = new double[101];
		public static double[] M_lx0, M_mx0, M_nx0, M_ly0, M_my0, M_ny0, M_lz0, M_mz0, M_nz0;

		//roofs: [roof, corner]
		public static int roof_N;
		/// <summary>
		/// Up to 1000 roofs, each with up to 100 corners in the [roof, corner] tables.
		/// </summary>
		public static int[] roof_number = new int[1001];
		public static float[,] roof_x = new float[1001, 100], roof_y = new float[1001, 100], roof_z = new float[1001, 100];
		public static int[,] roof_EleID = new int[1001, 100], roof_EleID2 = new int[1001, 100];
		public static string[] roof_file = new string[1001];
	}
}
