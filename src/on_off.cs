namespace wallstat1
{
	/// <summary>
	/// Display switches and numbers that model_view reads; the Movie window turns the switches on and off.
	/// </summary>
	public class on_off
	{
		public static bool Surface = true, Line = true, Panel = true, Truss = true, Roof = true;
		public static bool Texture, Wave, EleNo, SprNo, ShowForce, Broken, LineFrame, Plastic, Skelton, Smooth, Angle, IniDef;
		public static bool Initialpos, JumpUp, Relative, JointDisp, JointForce, SprAxial, material_trans;
		public static bool SprMoment, SprMoment2, SprMoment3, SprMomentV, SprMomentV2, SprMomentV3;
		public static bool SprShear, SprShear2, SprShear3, SprShearV, SprShearV2, SprShearV3;
		public static double multi = 1.0, multi2 = 1.0, multi4 = 1.0, multi5 = 1.0;	//force, height, moment, shear scale
		public static double d1 = 1.0 / 120.0, d2 = 1.0 / 30.0;	//drift angles: yellow, then orange
		public static double trans = 1.0;
		public static float light_x = 5f, light_y = -10f, light_z = 10f;
		public static int mesh_x = 30, mesh_y = 30;
	}
}
