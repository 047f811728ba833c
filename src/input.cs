/*
 * Sizes every node and spring array of MainForm for a model with the given counts. init_array
 * replaces each array with a new zeroed one, so it must run before a loader fills them, and it
 * discards the values of any earlier model. Apart from M_x, M_y and M_z, the fixed-size tables and
 * the step arrays keep their current arrays.
 */
using System;
using static wallstat1.MainForm;

namespace wallstat1
{
	/// <summary>
	/// Allocates the model arrays, and keeps the floors of an input model (mode 2).
	/// </summary>
	public class input
	{
		public static int fl;
		public static double d1, d2, d3, d4, d5, d6, d7, d8;

		/// <summary>Node arrays for indexes 0..elements, spring arrays for 0..springs+3 (model_view reads SpringStartIndex[l+3]).</summary>
		public static void init_array(int elements, int springs)
		{
			// For example, 100 elements and 50 springs give n = 101, covering nodes 0 to 100, and
			// s = 54, covering springs 0 to 53.
			int n = elements + 1, s = springs + 4;
			UnitID = new int[n]; MemberID = new int[n]; fric = new int[n];
			NodeX = new double[n]; NodeY = new double[n]; NodeZ = new double[n];
			NodeDispX = new double[n]; NodeDispY = new double[n]; NodeDispZ = new double[n];
			NodeVelX = new double[n]; NodeVelY = new double[n]; NodeVelZ = new double[n];
			NodeForceX = new double[n]; NodeForceY = new double[n]; NodeForceZ = new double[n];
			tx = new double[n]; ty = new double[n]; tz = new double[n]; dtx = new double[n]; dty = new double[n]; dtz = new double[n];
			vtx = new double[n]; vty = new double[n]; vtz = new double[n]; mx = new double[n]; my = new double[n]; mz = new double[n]; mg = new double[n];
			NodeWidth = new double[n]; NodeHeight = new double[n]; InitNodeX = new double[n]; InitNodeY = new double[n]; InitNodeZ = new double[n];
			ax0 = new double[n]; ay0 = new double[n]; az0 = new double[n]; atx0 = new double[n]; aty0 = new double[n]; atz0 = new double[n];
			// Movie.Open writes M_x for every node, while Movie.ShowStep writes it for targets up
			// to M_max. Taking the larger length covers both: 50 nodes give 101, and 300 nodes
			// give 301.
			int m = Math.Max(n, M_x0.Length);
			M_x = new double[m]; M_y = new double[m]; M_z = new double[m];

			// Sized for indexes up to springs + 3, as the summary notes for SpringStartIndex[l +
			// 3].
			SpringStartIndex = new int[s]; SpringEndIndex = new int[s]; ParmID = new int[s]; SpringType = new int[s]; SpringBreakFlag = new int[s];
			p1 = new int[s]; p2 = new int[s]; SpringFlag = new int[s]; br1 = new int[s]; br2 = new int[s];
			pf_y1 = new int[s]; pf_y2 = new int[s]; pf_z1 = new int[s]; pf_z2 = new int[s]; mf_y1 = new int[s]; mf_y2 = new int[s]; mf_z1 = new int[s]; mf_z2 = new int[s];
			down_y1 = new int[s]; down_y2 = new int[s]; down_z1 = new int[s]; down_z2 = new int[s];
			SpringTime = new double[s]; SpringMaxRatio = new double[s]; SpringUnMax = new double[s]; SpringUnMin = new double[s];
			SpringEnMax = new double[s]; SpringFnForce = new double[s]; D0 = new double[s]; unMax = new double[s]; unMin = new double[s]; enMax = new double[s]; enMin = new double[s];
			lx0 = new double[s]; mx0 = new double[s]; nx0 = new double[s]; ly0 = new double[s]; my0 = new double[s]; ny0 = new double[s]; lz0 = new double[s]; mz0 = new double[s]; nz0 = new double[s];
			px1 = new double[s]; px2 = new double[s]; py1 = new double[s]; py2 = new double[s]; pz1 = new double[s]; pz2 = new double[s];
			mx1 = new double[s]; mx2 = new double[s]; my1 = new double[s]; my2 = new double[s]; mz1 = new double[s]; mz2 = new double[s];
			u1 = new double[s]; u2 = new double[s]; v1 = new double[s]; v2 = new double[s]; w1 = new double[s]; w2 = new double[s];
			tx1 = new double[s]; tx2 = new double[s]; ty1 = new double[s]; ty2 = new double[s]; tz1 = new double[s]; tz2 = new double[s];
			ry1 = new double[s]; ry2 = new double[s]; rz1 = new double[s]; rz2 = new double[s];
			Mpy1_max = new double[s]; Mpy1_min = new double[s]; Mpy2_max = new double[s]; Mpy2_min = new double[s];
			Mpz1_max = new double[s]; Mpz1_min = new double[s]; Mpz2_max = new double[s]; Mpz2_min = new double[s];
			def = new double[s]; def0 = new double[s];
			// Zeroing these makes Movie.Open's nonzero test recompute the unit axes for the new
			// model. Without it, the axes of the previous model would be kept.
			M_lx0 = new double[s]; M_mx0 = new double[s]; M_nx0 = new double[s]; M_ly0 = new double[s]; M_my0 = new double[s]; M_ny0 = new double[s];
			M_lz0 = new double[s]; M_mz0 = new double[s]; M_nz0 = new double[s];
		}
	}
}
