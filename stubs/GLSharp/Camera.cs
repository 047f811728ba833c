// Stand-in for the GLSharp library (no registry serves it): camera, light and rendering parameters,
// plain OpenGL calls through OpenTK. Only the members that wallstat1 calls.
using System.Drawing;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
	public enum ProjectionMode { Perspective, Orthogonal }

	/// <summary>Keeps the eye, the point looked at and the up vector, and applies them to the current matrix.</summary>
	public class Camera
	{
		float aspect = 1f;
		Vector3 eye = new Vector3(0f, 0f, 1f), target = Vector3.Zero, up = Vector3.UnitY;

		public ProjectionMode ProjectionMode { get; set; }

		public void SetAspect(Size size)
		{
			aspect = size.Height > 0 ? (float)size.Width / size.Height : 1f;
		}

		/// <summary>Multiplies the projection onto the current matrix.</summary>
		public void ApplyProjection()
		{
			if (ProjectionMode == ProjectionMode.Orthogonal)
				GL.Ortho(-aspect, aspect, -1, 1, -1000, 1000);
			else
				GL.Frustum(-aspect * 0.1, aspect * 0.1, -0.1, 0.1, 0.1, 1000);
		}

		public void LookAt(float eyeX, float eyeY, float eyeZ, float targetX, float targetY, float targetZ, float upX, float upY, float upZ)
		{
			eye = new Vector3(eyeX, eyeY, eyeZ);
			target = new Vector3(targetX, targetY, targetZ);
			up = new Vector3(upX, upY, upZ);
		}

		/// <summary>Multiplies the view of the last LookAt onto the current matrix.</summary>
		public void ApplyView()
		{
			Matrix4 view = Matrix4.LookAt(eye, target, up);
			GL.MultMatrix(ref view);
		}
	}

	public enum LightType { Directional, Point, Spot }

	public class Light
	{
		readonly LightName name;
		readonly LightType type;
		readonly float[] position, direction;

		public Light(LightName name, LightType type, float x, float y, float z, float dx, float dy, float dz)
		{
			this.name = name;
			this.type = type;
			position = new float[] { x, y, z, type == LightType.Directional ? 0f : 1f };
			direction = new float[] { dx, dy, dz };
		}

		public void ON()
		{
			GL.Enable((EnableCap)name);
			GL.Light(name, LightParameter.Position, position);
			if (type == LightType.Spot)
				GL.Light(name, LightParameter.SpotDirection, direction);
		}
	}

	public class EmptyRenderingParams { }
}
