/*
 * Renders a structural model held in MainForm's static arrays as an OpenGL scene on a GLSharp
 * rendering control, and lets the mouse steer the camera. Mouse handlers change the camera angles,
 * eye, target and clip distances kept in Plotter and the static view array, then invalidate the
 * control. Each repaint runs RenderScene, which calls InitGL to rebuild the frustum and look-at
 * from those values, then Draw, then Draw2D if it is switched on. Draw walks every spring once and
 * picks a drawing style from its SpringType and the on_off display switches, then draws jump
 * boxes, measurement markers, the ground grid, node forces and roofs. Draw also writes shared
 * state: panel angle baselines and first-exceed steps in MainForm, the colour arrays
 * mat_diffuse_d0 to d2, wall_begin and roof_begin, and node 0's coordinates.
 * OnSetToRenderingControl must run before the first frame, because it creates light0 and sets
 * initial.
 */
using System;
using System.Windows.Forms;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using System.Drawing;
using System.Drawing.Imaging;
using GLSharp;

namespace wallstat1
	{
	/// <summary>
	/// For rendering the openGL
	/// </summary>
	public class model_view : GLSharp.Scene
		{
		/// <summary>
		/// The camera.
		/// </summary>
		Camera cam;
		/// <summary>
		/// The light0.
		/// </summary>
		Light light0;
		
		/// <summary>
		/// Glyph cache shared by every label, built on the first Draw from the control's device
		/// context; bitmapTextLabel holds the label being drawn and bitmapFont the font picked for
		/// it.
		/// </summary>
		BitmapGlyphDictionary bitmapGlyphDictionary ;
		BitmapTextLabel bitmapTextLabel ;
		BitmapGlyphFont bitmapFont ;
		//the label fonts, made once: a font made for each label and frame runs out of GDI handles
		BitmapGlyphFont numberFont = new BitmapGlyphFont(new System.Drawing.Font("Times New Roman",	8, FontStyle.Regular), AntiAliasFormat.GrayScale, System.Drawing.Color.Red);
		BitmapGlyphFont navyFont = new BitmapGlyphFont(new System.Drawing.Font("Arial",8),AntiAliasFormat.GrayScale,System.Drawing.Color.Navy);
		BitmapGlyphFont redFont = new BitmapGlyphFont(new System.Drawing.Font("Arial",8),AntiAliasFormat.GrayScale,System.Drawing.Color.Red);
		BitmapGlyphFont blueFont = new BitmapGlyphFont(new System.Drawing.Font("Arial",8),AntiAliasFormat.GrayScale,System.Drawing.Color.Blue);
		/// <summary>
		/// Larger 15-point font, used only for the panel angle labels.
		/// </summary>
		BitmapGlyphFont angleFont = new BitmapGlyphFont(new System.Drawing.Font("Arial",15 ),AntiAliasFormat.GrayScale,System.Drawing.Color.Navy);
		
		/// <summary>
		/// The rendering parameters.
		/// </summary>
		EmptyRenderingParams renderingParams;
		/// <summary>
		/// The color of the clear.
		/// </summary>
		float[] clearColor= new float[] { 0f, 0.3f, 0.6f, 1f};
		
		/// <summary>
		/// Set to 1 in OnSetToRenderingControl and not changed anywhere else in this class; while
		/// it is 1, Draw resets wall_begin and roof_begin to zero at the start of every frame.
		/// </summary>
		int initial;
		
		Bitmap bmp;
		
		/// <summary>
		/// The w_width.
		/// </summary>
		public static int w_width=1024, w_height=768;				// Window width/height
		/// <summary>
		/// The norm.
		/// </summary>
		public static double norm;
		/// <summary>
		/// The view.
		/// </summary>
		public static double[] view= new double[3],UpVector= new double[3];	// View/up vector
		/// <summary>
		/// The aspect ratio.
		/// </summary>
		public static double aspectRatio;				// Window aspect ratio
		/// <summary>
		/// The wall_begin.
		/// </summary>
		public static int wall_begin,roof_begin,start=0;					// Object display state

		on_off on_off;	//on_off function
		
		/// <summary>
		/// RGBA material colours, filled in the constructor. The alpha of the wall and roof colours
		/// is on_off.trans as it was at construction. Draw declares local arrays with several of
		/// these names, so the current trans is read each frame.
		/// </summary>
		float[] mat_specular ;
		float[] mat_shininess  ;
		float[] light_position  ;
		float[] mat_diffuse_line  ;
		float[] mat_diffuse_gray;
		float[] mat_diffuse_blue  ;
		float[] mat_diffuse_green  ;
		float[] mat_diffuse_yellow  ;
		float[] mat_diffuse_red  ;
		float[] mat_diffuse_orange  ;
		float[] mat_diffuse_broken  ;
		float[] mat_diffuse  ;
		float[] mat_diffuse_trans  ;
		float[] mat_diffuse_trans2  ;
		float[] mat_diffuse_wall ;
		float[] mat_diffuse_roof ;
		/// <summary>
		/// Shared colour steps for panel deformation: d0 grey, d1 yellow, d2 orange, d3 red, each
		/// with alpha from on_off.trans when the class is first initialized. Smooth display mode
		/// overwrites the red, green and blue of d0 to d2 in place; with Plastic off, d0 is set
		/// back to grey.
		/// </summary>
		public static float[] mat_diffuse_d0=new float[]{0xaa/255f, 0xaa/255f, 0xaa/255f, (float)wallstat1.on_off.trans};
		public static float[] mat_diffuse_d1=new float[]{0xff/255f, 0xff/255f, 0x00/255f, (float)wallstat1.on_off.trans};
		public static float[] mat_diffuse_d2=new float[]{0xff/255f, 0x7a/255f, 0x19/255f, (float)wallstat1.on_off.trans};
		public static float[] mat_diffuse_d3=new float[]{0xff/255f, 0x00/255f, 0x00/255f, (float)wallstat1.on_off.trans};
		/// <summary>
		/// The same four steps as 0 to 255 integers. Smooth mode uses them as the end points of its
		/// colour interpolation.
		/// </summary>
		public static int StressRed0=0xaa,StressGreen0=0xaa,StressBlue0=0xaa;		//Color setting of deformation
		public static int StressRed1=0xff,StressGreen1=0xff,StressBlue1=0x00;		//Color setting of deformation
		public static int StressRed2=0xff,StressGreen2=0x7a,StressBlue2=0x19;		//Color setting of deformation
		public static int StressRed3=0xff,StressGreen3=0x00,StressBlue3=0x00;		//Color setting of deformation
		
		
		///light
		/// <summary>
		/// The light diffuse0.
		/// </summary>
		float[] lightDiffuse0;
		/// <summary>
		/// The light specular0.
		/// </summary>
		float[] lightSpecular0;
		/// <summary>
		/// The light ambient0.
		/// </summary>
		float[] lightAmbient0 ;
		
		/// <summary>
		/// Local axes of the member being drawn. (lx, mx, nx) runs along the member; (ly, my, ny)
		/// and (lz, mz, nz) are the two cross-section axes. These are fields, so a spring whose
		/// case sets none of them reuses the values left by the previous spring or frame.
		/// </summary>
		double lx , mx , nx , ly , my , ny , lz , mz , nz ;
		
		/// <summary>
		/// Half the section width and height of the member being drawn, from NodeWidth and
		/// NodeHeight of its start node. Box corners sit at plus or minus b along local y and plus
		/// or minus h along local z.
		/// </summary>
		double b , h ;
		
		/// <summary>
		/// Mesh for textured roof quads; the textured roof path replaces it with a new mesh for
		/// each quad and disposes it after drawing.
		/// </summary>
		GLSharp.Mesh quad;
		
		
		/// <summary>
		/// The material of each roof.
		/// </summary>
		Material[] roofMaterial ;
		
		/// <summary>
		/// Creates the camera, the light and the material colours.
		/// </summary>
		public model_view()
			{
			// Builds only the camera and the colour arrays; GL objects such as light0 are made
			// later in OnSetToRenderingControl, once the control's context exists.
			cam = new Camera();
			lightAmbient0 = new float[]{1.0f, 1.0f, 1.0f, 1.0f};
			lightDiffuse0 = new float[]{0.8f, 0.8f, 0.8f, 1.0f};
			lightSpecular0 = new float[]{0.3f, 0.3f, 0.3f, 1.0f};
			mat_specular = new float[]{0.2f, 0.2f, 0.2f, 1.0f};
			mat_shininess = new float[]{20.0f};
			mat_diffuse_line = new float[]{0.1f, 0.1f, 0.1f, 1.0f};
			mat_diffuse_gray = new float[]{0.5f, 0.5f, 0.5f, 1.0f};
			mat_diffuse_blue = new float[]{0.0f, 0.0f, 1.0f, 1.0f};
			mat_diffuse_green = new float[]{0.0f, 1.0f, 0.0f, 1.0f};
			mat_diffuse_yellow = new float[]{1.0f, 1.0f, 0.0f, 1.0f};
			mat_diffuse_red = new float[]{1.0f, 0.0f, 0.0f, 1.0f};
			mat_diffuse_orange = new float[]{1.0f, 0.5f, 0.1f, 1.0f};
			mat_diffuse_broken = new float[]{0.8f, 0.0f, 0.8f, 1.0f};
			mat_diffuse = new float[]{0xC8/255.0f, 0xA4/255.0f, 0x6E/255.0f, 1.0f};
			mat_diffuse_trans = new float[]{0.5f, 0.5f, 0.5f, 0.5f};
			mat_diffuse_trans2 = new float[]{0.5f, 0.5f, 0.5f, 0.2f};
			mat_diffuse_wall = new float[]{0xC8/255.0f, 0xA4/255.0f, 0x6E/255.0f, (float)wallstat1.on_off.trans};
			mat_diffuse_roof = new float[]{0x64/255.0f, 0x64/255.0f, 0x64/255.0f, (float)wallstat1.on_off.trans};
			// Sized from MainForm.roof_number, so that array must be set before the view is
			// constructed; the textured roof loop indexes this array up to roof_N + 1.
			roofMaterial = new Material[MainForm.roof_number.Length + 1];
			quad = new GLSharp.Mesh();
			}
		
		/// <summary>
		/// Called when [client size changed].
		/// </summary>
		public override void OnClientSizeChanged()
			{
			// Recomputes viewport and camera aspect from the new client size; InitGL still sets
			// its own viewport and frustum on every frame.
			SetProjection();
			}


			/// <summary>
			/// Cursor position from the previous mouse event. Drag deltas are measured from it, and
			/// it is updated at the end of every move.
			/// </summary>
			System.Drawing.Point lastPos;
		/// <summary>
		/// Handles MouseDown Event
		/// </summary>
		public override void OnMouseDown(MouseEventArgs e)
			{
			// Starts the drag at the press point, so the first move event gives a small delta.
			lastPos = e.Location;
			}

		/// <summary>
		/// Handles MouseMOve Event
		/// </summary>
		public override void OnMouseMove(MouseEventArgs e)
			{
			// Both deltas are in pixels since the last event; dy is positive when the cursor moves
			// down.
			float dx = e.X - lastPos.X;
			float dy = -lastPos.Y + e.Y;

			switch (e.Button)
				{
			// Right drag in walk mode moves the eye along the line to the target by dx/1000 of the
			// remaining distance: 100 pixels to the right moves it 10% closer, 100 to the left 10%
			// farther. Otherwise horizontal drag shifts the near plane and vertical drag the far
			// plane, one unit per 300 pixels.
			case MouseButtons.Right: //Right Click Move around the view
				if(Plotter.walk)
					{
					view[0]+=(Plotter.cnt[0]-view[0])*(dx/1000);
					view[1]+=(Plotter.cnt[1]-view[1])*(dx/1000);
					view[2]+=(Plotter.cnt[2]-view[2])*(dx/1000);
					}
					else
					{
					Plotter.nearZ+=(dx/300);
					Plotter.farZ+=(dy/300);
					}
					// Invalidating schedules a repaint, which runs RenderScene and so InitGL with
					// the new values.
					RenderingControl.Invalidate();
				break;
			// Left drag turns the angles by 1/500 radian per pixel, so 50 pixels change thetaC by
			// 0.1. In walk mode the eye stays fixed and the target swings; in orbit mode the signs
			// are reversed and InitGL moves the eye around the fixed target.
			case MouseButtons.Left: //Left Click Rotate the object
				if(Plotter.walk)
					{
					Plotter.thetaC+= dx/ 500;
					Plotter.phaiC-=dy/ 500 ;
					}
				else
					{
					Plotter.thetaC+= -dx/ 500;
					Plotter.phaiC+= dy/ 500 ;
					
					}
				RenderingControl.Invalidate();
				break;
			// Both buttons held: walk mode moves the clip planes. Otherwise the angles turn at
			// half the left-drag rate, and the target is moved so that the eye in view stays put,
			// using the spherical formula InitGL applies in walk mode.
			case MouseButtons.Left | MouseButtons.Right: //Left&Right Click Move toward far away or closer
				if(Plotter.walk)
					{
					Plotter.nearZ+=(dx/300);
					Plotter.farZ+=(dy/300);
					}
				else
					{
					
					Plotter.thetaC+= dx/1000;
					Plotter.phaiC-=dy/1000 ;
					// Target = eye minus fov times the unit direction (cos theta cos phi, sin
					// theta cos phi, sin phi).
					Plotter.cnt[0]=view[0]-Plotter.fov*Math.Cos(Plotter.thetaC)*Math.Cos(Plotter.phaiC);
					Plotter.cnt[1]=view[1]-Plotter.fov*Math.Sin(Plotter.thetaC)*Math.Cos(Plotter.phaiC);
					Plotter.cnt[2]=view[2]-Plotter.fov*Math.Sin(Plotter.phaiC);
					}
				RenderingControl.Invalidate();
				break;
			}
		
			// Updated after every move whichever buttons are held, so deltas never build up across
			// events.
			lastPos =e.Location;
			}

		/// <summary>
		/// Handles MouseWheel
		/// </summary>
		public override void OnMouseWheel(MouseEventArgs e)
			{

			// In walk mode the eye moves toward the target by Delta/1000 of the distance; a
			// standard notch of 120 moves it 12% of the way.
			if(Plotter.walk)
				{
				view[0]+=(Plotter.cnt[0]-view[0])*e.Delta/1000.0;
				view[1]+=(Plotter.cnt[1]-view[1])*e.Delta/1000.0;
				view[2]+=(Plotter.cnt[2]-view[2])*e.Delta/1000.0;
				}
				else
				{
				// Integer division: a notch of 120 shifts both planes by 1 unit, -120 by -1, and
				// any Delta smaller than 100 in size shifts them by 0.
				Plotter.nearZ+=(e.Delta/100);
				Plotter.farZ+=(e.Delta/100);
				}
			RenderingControl.Invalidate();
			}
		
	
		/// <summary>
		/// For opengl initialization
		/// </summary>
		protected override void OnSetToRenderingControl(EventArgs e)
			{
			// Sets the GLSharp camera to orthogonal projection; InitGL still loads its own frustum
			// into the projection matrix every frame.
			cam.ProjectionMode = ProjectionMode.Orthogonal;
			
			bmp = new Bitmap(640,480);
			
			// Sets MainForm.traj to 0, so members are first drawn with axis-aligned local frames
			// rather than the trajectory frames.
			MainForm.traj=0;
			
			
			initial=1;
			
			// The context must be current before light0 and the GL state below are created.
			Context.MakeCurrent ();
			
			// Spot light at (0, 0, 7) pointing along (-0.3, -0.3, -1). Draw sets Light0's position
			// and colours directly through GL on every frame.
			light0 = new Light(LightName.Light0, LightType.Spot, 0.0f, 0.0f, 7.0f, 
			                            -0.3f, -0.3f, -1f);
			renderingParams = new EmptyRenderingParams();
			
			// RenderScene sets the clear colour to white before each clear, which replaces this
			// value.
			GL.ClearColor(clearColor[0], clearColor[1], clearColor[2], clearColor[3]);
			
			GL.Enable(EnableCap.DepthTest );
			// LEQUAL lets a surface drawn again at the same depth, such as an outline over a
			// filled face, pass the depth test.
			GL.DepthFunc(DepthFunction.Lequal);
			
			
			}
		/// <summary>
		/// Called when [pre removed from rendering control].
		/// </summary>
		protected override void OnPreRemovedFromRenderingControl(EventArgs e)
			{
			// Releases the roof mesh held in quad when the scene leaves its control.
			quad.Dispose();
			}
		
		
		/// <summary>
		/// Sets the projection.
		/// </summary>
		public void SetProjection()
			{
			// Rebuilds the projection for the current client rectangle; it runs only on resize.
			GL.MatrixMode(MatrixMode.Projection);
			GL.LoadIdentity();

			GL.Viewport(0, 0, RenderingControl.ClientRectangle.Width, RenderingControl.ClientRectangle.Height);
			cam.SetAspect(RenderingControl.ClientSize);
			cam.ApplyProjection();
			}

			/// <summary>
			/// Renders the scene.
			/// </summary>
			protected override void RenderScene()
			{
			// Lighting is enabled and light0.ON called before the clear and InitGL; Draw then sets
			// the light's position and colours after the camera view is applied.
			GL.Enable(EnableCap.Lighting);
			light0.ON();
			GL.ClearColor(1f,1f,1f,1f);
			
			GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);	

			
			// Recomputes frustum, eye, target and up vector from the Plotter values every frame,
			// so mouse changes show on the next repaint.
			InitGL();
			//形状の描画
			GL.Enable(EnableCap.PolygonSmooth); 
			// Polygon offset fill pushes filled faces back in depth so the outlines drawn over
			// them stay visible; the offset amount is set where member boxes are drawn.
			GL.Enable(EnableCap.PolygonOffsetFill);
			GL.Enable(EnableCap.Blend);
			
			// Standard alpha blending: colours whose alpha is on_off.trans or 0.3 mix with what is
			// already drawn.
			GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
			Draw();
			if(on_off.Wave)
				{
				// The 2D history inset is drawn after the model.
				Draw2D();
				}
			
			// Finish blocks until GL has completed all the commands issued above.
			GL.Flush();
			GL.Finish();
			}
		
		/// <summary>
		/// Draw the deformation of the structure
		/// </summary>
		private void Draw()
			{
			int i,j,l;
			
			// Applies the camera view whose look-at InitGL has just set; every position drawn
			// below is in model coordinates.
			cam.ApplyView();
			
			// Light position and colours are set again every frame, so changes to the on_off light
			// coordinates apply at once.
			float[] glPos={ on_off.light_x, on_off.light_y, on_off.light_z };
			GL.Light(LightName.Light0, LightParameter.Position, glPos);
			GL.Light(LightName.Light0, LightParameter.Ambient,  lightAmbient0);
			GL.Light(LightName.Light0, LightParameter.Diffuse,  lightDiffuse0);
			GL.Light(LightName.Light0, LightParameter.Specular, lightSpecular0);
			
			
			GL.Enable(EnableCap.Lighting);
			GL.Enable(EnableCap.Light0);
			
			// Clears colour and depth again after the light is set, so the frame starts from an
			// empty buffer.
			GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit); //Delete the previous image
		    GL.Enable(EnableCap.DepthTest); //Enable the Depth Buffer = Z Axis i.e. 3D 
			
			GL.ShadeModel(ShadingModel.Smooth);
	
			// Per-frame colour arrays. Those named like fields take their place inside Draw, so
			// their alphas follow the current on_off.trans; mat_diffuse_wall2 has a fixed 0.3
			// alpha for the initial-position ghost.
			float[] mat_diffuse_blue_opaque={0x00/255.0f,0x00/255.0f,0xff/255.0f,1.0f};
			float[] mat_diffuse_green={0x00/255.0f,0xff/255.0f,0x00/255.0f,1.0f};
			
			float[] mat_diffuse_yellow={0xff/255.0f,0xff/255.0f,0x00/255.0f,(float)wallstat1.on_off.trans};
			float[] mat_diffuse_red_trans={0xff/255.0f,0x00/255.0f,0x00/255.0f,(float)wallstat1.on_off.trans};
			
			float[] mat_diffuse_orange={1.0f,0.5f,0.1f,(float)wallstat1.on_off.trans};
			
			float[] mat_diffuse_wall={0xC8/255.0f,0xA4/255.0f,0x6E/255.0f,(float)wallstat1.on_off.trans};
			float[] mat_diffuse_wall2={0xC8/255.0f,0xA4/255.0f,0x6E/255.0f,0.3f};
			
			float[] mat_diffuse_roof={0x64/255.0f,0x64/255.0f,0x64/255.0f,(float)wallstat1.on_off.trans};
			float[] mat_diffuse_green_trans={0x00/255.0f,0xff/255.0f,0x00/255.0f,(float)wallstat1.on_off.trans};
			
			// The glyph cache needs the control's device context, so it is made on the first frame
			// rather than in the constructor.
			if(bitmapGlyphDictionary==null)
				bitmapGlyphDictionary = new BitmapGlyphDictionary(Context.HDC);
			// Number labels start in the red Times font; later sections switch bitmapFont before
			// their labels.
			bitmapFont = numberFont;
			
			bool overlap=false;
			bool[] check_overlap;
			bool[] check_overlap2;
			bool[] check_overlap3;
			bool[] check_overlap4;
			
			// Flags for labels lifted to avoid overlap: check_overlap for spring numbers,
			// check_overlap2 for node numbers, check_overlap3 and check_overlap4 for force and
			// displacement labels. Indices run from 1 to the spring or node count, so those counts
			// must stay below 100000.
			check_overlap = new bool[100000];
			check_overlap2 = new bool[100000];
			check_overlap3 = new bool[100000];
			check_overlap4 = new bool[100000];
			
			// New bool arrays are already false; these loops set the used indices to false again.
			for(i=1;i<=MainForm.EleInc;i++)
				check_overlap2[i]=false;
			for(i=1;i<=MainForm.SprInc;i++)
				{
				check_overlap[i]=false;
				check_overlap3[i]=false;	//要素ラベル用
				check_overlap4[i]=false;	//部材ラベル用
				}
			
			// Spring number at each spring's midpoint. A midpoint within about 0.0316 of an
			// earlier spring's midpoint (squared distance below 0.001) is lifted 0.1 in Z, or 0.2
			// if that earlier spring's label was itself lifted.
			if(wallstat1.on_off.SprNo)	//部材番号
				{
				for(i=1;i<=MainForm.SprInc;i++)
					{
					overlap=false;
					bitmapTextLabel = new BitmapTextLabel (i.ToString(), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
					for(j=1;j<i;j++)
						{ 
						// Squared distance between the midpoints of springs i and j. The loop
						// stops at the first earlier j that matches, so j still names that spring
						// below.
						if((((MainForm.NodeX[MainForm.SpringStartIndex[i]]+MainForm.NodeX[MainForm.SpringEndIndex[i]])/2.0-(MainForm.NodeX[MainForm.SpringStartIndex[j]]+MainForm.NodeX[MainForm.SpringEndIndex[j]])/2.0)*((MainForm.NodeX[MainForm.SpringStartIndex[i]]+MainForm.NodeX[MainForm.SpringEndIndex[i]])/2.0-(MainForm.NodeX[MainForm.SpringStartIndex[j]]+MainForm.NodeX[MainForm.SpringEndIndex[j]])/2.0)
						  +((MainForm.NodeY[MainForm.SpringStartIndex[i]]+MainForm.NodeY[MainForm.SpringEndIndex[i]])/2.0-(MainForm.NodeY[MainForm.SpringStartIndex[j]]+MainForm.NodeY[MainForm.SpringEndIndex[j]])/2.0)*((MainForm.NodeY[MainForm.SpringStartIndex[i]]+MainForm.NodeY[MainForm.SpringEndIndex[i]])/2.0-(MainForm.NodeY[MainForm.SpringStartIndex[j]]+MainForm.NodeY[MainForm.SpringEndIndex[j]])/2.0)
						  +((MainForm.NodeZ[MainForm.SpringStartIndex[i]]+MainForm.NodeZ[MainForm.SpringEndIndex[i]])/2.0-(MainForm.NodeZ[MainForm.SpringStartIndex[j]]+MainForm.NodeZ[MainForm.SpringEndIndex[j]])/2.0)*((MainForm.NodeZ[MainForm.SpringStartIndex[i]]+MainForm.NodeZ[MainForm.SpringEndIndex[i]])/2.0-(MainForm.NodeZ[MainForm.SpringStartIndex[j]]+MainForm.NodeZ[MainForm.SpringEndIndex[j]])/2.0))<0.001)
							{
							overlap=true;
							check_overlap[i]=true;
							break;
							}
						}
					if(overlap==true)
						{
						// Example: springs 3 and 7 share a midpoint and spring 3 is not flagged,
						// so label 7 goes 0.1 above it and spring 7 is flagged.
						if(check_overlap[j]==true)
							GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[i]]+MainForm.NodeX[MainForm.SpringEndIndex[i]])/2.0, (MainForm.NodeY[MainForm.SpringStartIndex[i]]+MainForm.NodeY[MainForm.SpringEndIndex[i]])/2.0,(MainForm.NodeZ[MainForm.SpringStartIndex[i]]+MainForm.NodeZ[MainForm.SpringEndIndex[i]])/2.0+0.2);
						else
							GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[i]]+MainForm.NodeX[MainForm.SpringEndIndex[i]])/2.0, (MainForm.NodeY[MainForm.SpringStartIndex[i]]+MainForm.NodeY[MainForm.SpringEndIndex[i]])/2.0,(MainForm.NodeZ[MainForm.SpringStartIndex[i]]+MainForm.NodeZ[MainForm.SpringEndIndex[i]])/2.0+0.1);
						}
					else
						GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[i]]+MainForm.NodeX[MainForm.SpringEndIndex[i]])/2.0, (MainForm.NodeY[MainForm.SpringStartIndex[i]]+MainForm.NodeY[MainForm.SpringEndIndex[i]])/2.0,(MainForm.NodeZ[MainForm.SpringStartIndex[i]]+MainForm.NodeZ[MainForm.SpringEndIndex[i]])/2.0);
					
					bitmapTextLabel.Draw();
					}
				}
			
			
			// Node numbers use the same test on node positions, with check_overlap2 as the lifted
			// flags.
			if(wallstat1.on_off.EleNo)	//節点番号
				{
				for(i=1;i<=MainForm.EleInc;i++)
					{
					overlap=false;
					bitmapTextLabel = new BitmapTextLabel (i.ToString(), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
					for(j=1;j<i;j++)
						{ 
						if(((MainForm.NodeX[i]-MainForm.NodeX[j])*(MainForm.NodeX[i]-MainForm.NodeX[j])
						   +(MainForm.NodeY[i]-MainForm.NodeY[j])*(MainForm.NodeY[i]-MainForm.NodeY[j])
						   +(MainForm.NodeZ[i]-MainForm.NodeZ[j])*(MainForm.NodeZ[i]-MainForm.NodeZ[j]))<0.001)
							{
							overlap=true;
							check_overlap2[i]=true;
							break;
							}
						}
					if(overlap==true)
						{
						if(check_overlap2[j]==true)
							GL.RasterPos3(MainForm.NodeX[i], MainForm.NodeY[i],MainForm.NodeZ[i]+0.2);
						else
							GL.RasterPos3(MainForm.NodeX[i], MainForm.NodeY[i], MainForm.NodeZ[i]+0.1);
						}
					else
						GL.RasterPos3(MainForm.NodeX[i], MainForm.NodeY[i], MainForm.NodeZ[i]);
					
					bitmapTextLabel.Draw();
					}
				}
			
			
			// wall_begin and roof_begin restart at zero, so the first wall and roof springs of
			// this frame set them again.
			if(initial==1)
				{
				wall_begin=0;
				roof_begin=0;
				}
			
			// Caps hinge spheres at 30 per frame, counted over both ends of all springs.
			int hinge_count=0;
			// Main loop over springs 1 to SprInc. Types 1, 10 and 599 are drawn as boxed members
			// with force diagrams, and the else-if chain after them handles the other types. A
			// separate test after the chain draws the initial position of type 1 members.
			for(l=1;l<=MainForm.SprInc;l++)
				{
				if(MainForm.SpringType[l]==1 || MainForm.SpringType[l]==10 || MainForm.SpringType[l]==599)
					{
					// With traj 0 the local frame is axis-aligned, chosen by the first coordinate
					// in which the ends differ: X (tolerance 1e-7), then Y, then Z (1e-6). If the
					// ends coincide, no case applies and the previous frame values stay.
					if(MainForm.traj==0)
						{
						if(Math.Abs(MainForm.NodeX[MainForm.SpringEndIndex[l]]-MainForm.NodeX[MainForm.SpringStartIndex[l]])>0.0000001)
							{
							// Member along X: local x = X, y = Y, z = Z.
							lx = 1;
							mx = 0;
							nx = 0;
							ly = 0;
							my = 1;
							ny = 0;
							lz = 0;
							mz = 0;
							nz = 1;
							b = MainForm.NodeWidth[MainForm.SpringStartIndex[l]]/2.0;
							h = MainForm.NodeHeight[MainForm.SpringStartIndex[l]]/2.0;
							}
						else if(Math.Abs(MainForm.NodeY[MainForm.SpringEndIndex[l]]-MainForm.NodeY[MainForm.SpringStartIndex[l]])>0.000001)
							{
							// Member along Y: local x = Y, y = X, z = Z.
							lx = 0;
							mx = 1;
							nx = 0;
							ly = 1;
							my = 0;
							ny = 0;
							lz = 0;
							mz = 0;
							nz = 1;
							b = MainForm.NodeWidth[MainForm.SpringStartIndex[l]]/2.0;
							h = MainForm.NodeHeight[MainForm.SpringStartIndex[l]]/2.0;
							}
						else if(Math.Abs(MainForm.NodeZ[MainForm.SpringEndIndex[l]]-MainForm.NodeZ[MainForm.SpringStartIndex[l]])>0.000001)
							{
							// Member along Z: local x = Z, y = X, z = Y.
							lx = 0;
							mx = 0;
							nx = 1;
							ly = 1;
							my = 0;
							ny = 0;
							lz = 0;
							mz = 1;
							nz = 0;
							b = MainForm.NodeWidth[MainForm.SpringStartIndex[l]]/2.0;
							h = MainForm.NodeHeight[MainForm.SpringStartIndex[l]]/2.0;
							}
						}
					else
						{
						// Otherwise the frame comes from MainForm's lx0 to nz0 rows for this
						// spring, each scaled to unit length; a row (3, 4, 0) becomes (0.6, 0.8,
						// 0).
						var r=Math.Sqrt(MainForm.lx0[l]*MainForm.lx0[l]+MainForm.mx0[l]*MainForm.mx0[l]+MainForm.nx0[l]*MainForm.nx0[l]);
						var s=Math.Sqrt(MainForm.ly0[l]*MainForm.ly0[l]+MainForm.my0[l]*MainForm.my0[l]+MainForm.ny0[l]*MainForm.ny0[l]);
						var t=Math.Sqrt(MainForm.lz0[l]*MainForm.lz0[l]+MainForm.mz0[l]*MainForm.mz0[l]+MainForm.nz0[l]*MainForm.nz0[l]);
						lx=MainForm.lx0[l]/r;
						mx=MainForm.mx0[l]/r;
						nx=MainForm.nx0[l]/r;
						ly=MainForm.ly0[l]/s;
						my=MainForm.my0[l]/s;
						ny=MainForm.ny0[l]/s;
						lz=MainForm.lz0[l]/t;
						mz=MainForm.mz0[l]/t;
						nz=MainForm.nz0[l]/t;
						b=MainForm.NodeWidth[MainForm.SpringStartIndex[l]]/2.0;
						h=MainForm.NodeHeight[MainForm.SpringStartIndex[l]]/2.0;
						}
					// Solid box made of six quads: the end and start caps and four long faces.
					// Each corner is a node plus or minus b along local y and plus or minus h
					// along local z. With end node (1, 0, 0), frame along X, b = 0.05 and h =
					// 0.06, the first corner is (1, 0.05, 0.06).
					if(wallstat1.on_off.Surface)
						{
						GL.PolygonMode(MaterialFace.Front,PolygonMode.Fill);
						GL.PolygonMode(MaterialFace.Back,PolygonMode.Fill);
						// Offsets the filled faces in depth so the edge lines drawn next are not
						// hidden by them.
						GL.PolygonOffset(1.0f, 1.0f);
						GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
						GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
						// Wall colour carries the current trans alpha; otherwise the same tan
						// colour is drawn opaque.
						if(wallstat1.on_off.material_trans==true)
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_wall);
						else
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse);
						
						GL.Begin(BeginMode.Quads);
						GL.Normal3(lx, mx, nx);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+b*ly+h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]+b*my+h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+b*ny+h*nz);//1
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+b*ly-h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]+b*my-h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+b*ny-h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]-b*ly-h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]-b*my-h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]-b*ny-h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]-b*ly+h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]-b*my+h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]-b*ny+h*nz);
						GL.Normal3(-lx, -mx, -nx);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]+b*ly+h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]+b*my+h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]+b*ny+h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]+b*ly-h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]+b*my-h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]+b*ny-h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]-b*ly-h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]-b*my-h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]-b*ny-h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]-b*ly+h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]-b*my+h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]-b*ny+h*nz);
						GL.Normal3(ly, my, ny);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+b*ly+h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]+b*my+h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+b*ny+h*nz);//1
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+b*ly-h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]+b*my-h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+b*ny-h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]+b*ly-h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]+b*my-h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]+b*ny-h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]+b*ly+h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]+b*my+h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]+b*ny+h*nz);
						GL.Normal3(-ly, -my, -ny);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]-b*ly-h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]-b*my-h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]-b*ny-h*nz);//1
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]-b*ly+h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]-b*my+h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]-b*ny+h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]-b*ly+h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]-b*my+h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]-b*ny+h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]-b*ly-h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]-b*my-h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]-b*ny-h*nz);
						GL.Normal3(lz, mz, nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+b*ly+h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]+b*my+h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+b*ny+h*nz);//1
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]-b*ly+h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]-b*my+h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]-b*ny+h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]-b*ly+h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]-b*my+h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]-b*ny+h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]+b*ly+h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]+b*my+h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]+b*ny+h*nz);
						GL.Normal3(-lz, -mz, -nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+b*ly-h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]+b*my-h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+b*ny-h*nz);//1
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]-b*ly-h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]-b*my-h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]-b*ny-h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]-b*ly-h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]-b*my-h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]-b*ny-h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]+b*ly-h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]+b*my-h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]+b*ny-h*nz);
						GL.End();
						}
					// Outline: the two end rectangles as line loops, then the four long edges as
					// separate segments, all from the same corner formulas as the box.
					if(wallstat1.on_off.Line)
						{
						GL.PolygonMode(MaterialFace.Front,PolygonMode.Line);
						GL.PolygonMode(MaterialFace.Back,PolygonMode.Line);
						GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
						GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_line);
						GL.LineWidth(0.5f);
						
						GL.Begin(BeginMode.LineLoop);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+b*ly+h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]+b*my+h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+b*ny+h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+b*ly-h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]+b*my-h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+b*ny-h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]-b*ly-h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]-b*my-h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]-b*ny-h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]-b*ly+h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]-b*my+h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]-b*ny+h*nz);
						GL.End();
						
						GL.Begin(BeginMode.LineLoop);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]+b*ly+h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]+b*my+h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]+b*ny+h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]+b*ly-h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]+b*my-h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]+b*ny-h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]-b*ly-h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]-b*my-h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]-b*ny-h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]-b*ly+h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]-b*my+h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]-b*ny+h*nz);
						GL.End();
						
						GL.Begin(BeginMode.Lines);
						
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+b*ly-h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]+b*my-h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+b*ny-h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]+b*ly-h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]+b*my-h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]+b*ny-h*nz);
						
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]-b*ly+h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]-b*my+h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]-b*ny+h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]-b*ly+h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]-b*my+h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]-b*ny+h*nz);
						
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+b*ly+h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]+b*my+h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+b*ny+h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]+b*ly+h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]+b*my+h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]+b*ny+h*nz);
						
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]-b*ly-h*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]-b*my-h*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]-b*ny-h*nz);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]-b*ly-h*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]-b*my-h*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]-b*ny-h*nz);
						
						GL.End();
						}
					// The force diagrams below are drawn as 2-pixel blue lines.
					GL.PolygonMode(MaterialFace.Front,PolygonMode.Line);
					GL.PolygonMode(MaterialFace.Back,PolygonMode.Line);
					GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_blue_opaque);
					GL.LineWidth(2.0f);
					// Moment diagram. A member whose ends start at the same height (initial Z
					// within 0.01) is taken as horizontal: the strip runs from the start node out
					// by -my1*multi4 along local z, across to the end node offset by +my2*multi4,
					// and back to the end node. Otherwise mz1 and mz2 are used along local y.
					if(wallstat1.on_off.SprMoment==true)
						{
						if(Math.Abs(MainForm.InitNodeZ[MainForm.SpringEndIndex[l]]-MainForm.InitNodeZ[MainForm.SpringStartIndex[l]])<0.01)
							{
							GL.Begin(BeginMode.LineStrip);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]], MainForm.NodeY[MainForm.SpringStartIndex[l]], MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]-MainForm.my1[l]*wallstat1.on_off.multi4*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]-MainForm.my1[l]*wallstat1.on_off.multi4*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]-MainForm.my1[l]*wallstat1.on_off.multi4*nz);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+MainForm.my2[l]*wallstat1.on_off.multi4*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]+MainForm.my2[l]*wallstat1.on_off.multi4*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+MainForm.my2[l]*wallstat1.on_off.multi4*nz);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]], MainForm.NodeY[MainForm.SpringEndIndex[l]], MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
							GL.End();
							}
						else
							{
							GL.Begin(BeginMode.LineStrip);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]], MainForm.NodeY[MainForm.SpringStartIndex[l]], MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]-MainForm.mz1[l]*wallstat1.on_off.multi4*ly, MainForm.NodeY[MainForm.SpringStartIndex[l]]-MainForm.mz1[l]*wallstat1.on_off.multi4*my, MainForm.NodeZ[MainForm.SpringStartIndex[l]]-MainForm.mz1[l]*wallstat1.on_off.multi4*ny);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+MainForm.mz2[l]*wallstat1.on_off.multi4*ly, MainForm.NodeY[MainForm.SpringEndIndex[l]]+MainForm.mz2[l]*wallstat1.on_off.multi4*my, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+MainForm.mz2[l]*wallstat1.on_off.multi4*ny);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]], MainForm.NodeY[MainForm.SpringEndIndex[l]], MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
							GL.End();
							}
						}
					
					// Second moment switch: draws my1 and my2 along local z for horizontal and
					// other members alike.
					if(wallstat1.on_off.SprMoment2==true)
						{
						if(Math.Abs(MainForm.InitNodeZ[MainForm.SpringEndIndex[l]]-MainForm.InitNodeZ[MainForm.SpringStartIndex[l]])<0.01)
							{
							GL.Begin(BeginMode.LineStrip);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]], MainForm.NodeY[MainForm.SpringStartIndex[l]], MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]-MainForm.my1[l]*wallstat1.on_off.multi4*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]-MainForm.my1[l]*wallstat1.on_off.multi4*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]-MainForm.my1[l]*wallstat1.on_off.multi4*nz);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+MainForm.my2[l]*wallstat1.on_off.multi4*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]+MainForm.my2[l]*wallstat1.on_off.multi4*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+MainForm.my2[l]*wallstat1.on_off.multi4*nz);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]], MainForm.NodeY[MainForm.SpringEndIndex[l]], MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
							GL.End();
							}
						else
							{
							GL.Begin(BeginMode.LineStrip);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]], MainForm.NodeY[MainForm.SpringStartIndex[l]], MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]-MainForm.my1[l]*wallstat1.on_off.multi4*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]-MainForm.my1[l]*wallstat1.on_off.multi4*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]-MainForm.my1[l]*wallstat1.on_off.multi4*nz);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+MainForm.my2[l]*wallstat1.on_off.multi4*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]+MainForm.my2[l]*wallstat1.on_off.multi4*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+MainForm.my2[l]*wallstat1.on_off.multi4*nz);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]], MainForm.NodeY[MainForm.SpringEndIndex[l]], MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
							GL.End();
							}
						}
					// Third moment switch: draws the mz1 and mz2 diagram along local y, for
					// horizontal members only.
					if(wallstat1.on_off.SprMoment3==true && Math.Abs(MainForm.InitNodeZ[MainForm.SpringEndIndex[l]]-MainForm.InitNodeZ[MainForm.SpringStartIndex[l]])<0.01)
						{
						GL.Begin(BeginMode.LineStrip);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]], MainForm.NodeY[MainForm.SpringStartIndex[l]], MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]-MainForm.mz1[l]*wallstat1.on_off.multi4*ly, MainForm.NodeY[MainForm.SpringStartIndex[l]]-MainForm.mz1[l]*wallstat1.on_off.multi4*my, MainForm.NodeZ[MainForm.SpringStartIndex[l]]-MainForm.mz1[l]*wallstat1.on_off.multi4*ny);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+MainForm.mz2[l]*wallstat1.on_off.multi4*ly, MainForm.NodeY[MainForm.SpringEndIndex[l]]+MainForm.mz2[l]*wallstat1.on_off.multi4*my, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+MainForm.mz2[l]*wallstat1.on_off.multi4*ny);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]], MainForm.NodeY[MainForm.SpringEndIndex[l]], MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
						GL.End();
						}
					
					// Moment values as labels. Each end's label sits 20% of the way along the
					// member from its own end, at (1.6*near + 0.4*far)/2, and 0.8 of the way out
					// to the diagram; the end value is shown negated. With ends at X 0 and 5, the
					// start label is at X 1.0 and the end label at X 4.0.
					if(wallstat1.on_off.SprMomentV==true)
						{
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_blue);
						bitmapFont = navyFont;
						
						if(Math.Abs(MainForm.InitNodeZ[MainForm.SpringEndIndex[l]]-MainForm.InitNodeZ[MainForm.SpringStartIndex[l]])<0.01)
							{
							bitmapTextLabel=new BitmapTextLabel (MainForm.my1[l].ToString("F2"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
							GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]*1.6+MainForm.NodeX[MainForm.SpringEndIndex[l]]*0.4)/2.0-MainForm.my1[l]*wallstat1.on_off.multi4*lz*0.8, (MainForm.NodeY[MainForm.SpringStartIndex[l]]*1.6+MainForm.NodeY[MainForm.SpringEndIndex[l]]*0.4)/2.0-MainForm.my1[l]*wallstat1.on_off.multi4*mz*0.8,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]*1.6+MainForm.NodeZ[MainForm.SpringEndIndex[l]]*0.4)/2.0-MainForm.my1[l]*wallstat1.on_off.multi4*nz*0.8);
							bitmapTextLabel.Draw();
							bitmapTextLabel=new BitmapTextLabel ((-MainForm.my2[l]).ToString("F2"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
							GL.RasterPos3((MainForm.NodeX[MainForm.SpringEndIndex[l]]*1.6+MainForm.NodeX[MainForm.SpringStartIndex[l]]*0.4)/2.0+MainForm.my2[l]*wallstat1.on_off.multi4*lz*0.8, (MainForm.NodeY[MainForm.SpringEndIndex[l]]*1.6+MainForm.NodeY[MainForm.SpringStartIndex[l]]*0.4)/2.0+MainForm.my2[l]*wallstat1.on_off.multi4*mz*0.8,(MainForm.NodeZ[MainForm.SpringEndIndex[l]]*1.6+MainForm.NodeZ[MainForm.SpringStartIndex[l]]*0.4)/2.0+MainForm.my2[l]*wallstat1.on_off.multi4*nz*0.8);
							bitmapTextLabel.Draw();
							}
						else
							{
							bitmapTextLabel=new BitmapTextLabel (MainForm.mz1[l].ToString("F2"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
							GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]*1.6+MainForm.NodeX[MainForm.SpringEndIndex[l]]*0.4)/2.0-MainForm.mz1[l]*wallstat1.on_off.multi4*ly*0.8, (MainForm.NodeY[MainForm.SpringStartIndex[l]]*1.6+MainForm.NodeY[MainForm.SpringEndIndex[l]]*0.4)/2.0-MainForm.mz1[l]*wallstat1.on_off.multi4*my*0.8,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]*1.6+MainForm.NodeZ[MainForm.SpringEndIndex[l]]*0.4)/2.0-MainForm.mz1[l]*wallstat1.on_off.multi4*ny*0.8);
							bitmapTextLabel.Draw();
							bitmapTextLabel=new BitmapTextLabel ((-MainForm.mz2[l]).ToString("F2"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
							GL.RasterPos3((MainForm.NodeX[MainForm.SpringEndIndex[l]]*1.6+MainForm.NodeX[MainForm.SpringStartIndex[l]]*0.4)/2.0+MainForm.mz2[l]*wallstat1.on_off.multi4*ly*0.8, (MainForm.NodeY[MainForm.SpringEndIndex[l]]*1.6+MainForm.NodeY[MainForm.SpringStartIndex[l]]*0.4)/2.0+MainForm.mz2[l]*wallstat1.on_off.multi4*my*0.8,(MainForm.NodeZ[MainForm.SpringEndIndex[l]]*1.6+MainForm.NodeZ[MainForm.SpringStartIndex[l]]*0.4)/2.0+MainForm.mz2[l]*wallstat1.on_off.multi4*ny*0.8);
							bitmapTextLabel.Draw();
							}
						
						}
					
					// Second label switch: shows my1 and -my2 at the local z offsets for every
					// member.
					if(wallstat1.on_off.SprMomentV2==true)
						{
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_blue);
						bitmapFont = navyFont;
						
						if(Math.Abs(MainForm.InitNodeZ[MainForm.SpringEndIndex[l]]-MainForm.InitNodeZ[MainForm.SpringStartIndex[l]])<0.01)
							{
							bitmapTextLabel=new BitmapTextLabel (MainForm.my1[l].ToString("F2"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
							GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]*1.6+MainForm.NodeX[MainForm.SpringEndIndex[l]]*0.4)/2.0-MainForm.my1[l]*wallstat1.on_off.multi4*lz*0.8, (MainForm.NodeY[MainForm.SpringStartIndex[l]]*1.6+MainForm.NodeY[MainForm.SpringEndIndex[l]]*0.4)/2.0-MainForm.my1[l]*wallstat1.on_off.multi4*mz*0.8,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]*1.6+MainForm.NodeZ[MainForm.SpringEndIndex[l]]*0.4)/2.0-MainForm.my1[l]*wallstat1.on_off.multi4*nz*0.8);
							bitmapTextLabel.Draw();
							bitmapTextLabel=new BitmapTextLabel ((-MainForm.my2[l]).ToString("F2"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
							GL.RasterPos3((MainForm.NodeX[MainForm.SpringEndIndex[l]]*1.6+MainForm.NodeX[MainForm.SpringStartIndex[l]]*0.4)/2.0+MainForm.my2[l]*wallstat1.on_off.multi4*lz*0.8, (MainForm.NodeY[MainForm.SpringEndIndex[l]]*1.6+MainForm.NodeY[MainForm.SpringStartIndex[l]]*0.4)/2.0+MainForm.my2[l]*wallstat1.on_off.multi4*mz*0.8,(MainForm.NodeZ[MainForm.SpringEndIndex[l]]*1.6+MainForm.NodeZ[MainForm.SpringStartIndex[l]]*0.4)/2.0+MainForm.my2[l]*wallstat1.on_off.multi4*nz*0.8);
							bitmapTextLabel.Draw();
							}
						else
							{
							bitmapTextLabel=new BitmapTextLabel (MainForm.my1[l].ToString("F2"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
							GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]*1.6+MainForm.NodeX[MainForm.SpringEndIndex[l]]*0.4)/2.0-MainForm.my1[l]*wallstat1.on_off.multi4*lz*0.8, (MainForm.NodeY[MainForm.SpringStartIndex[l]]*1.6+MainForm.NodeY[MainForm.SpringEndIndex[l]]*0.4)/2.0-MainForm.my1[l]*wallstat1.on_off.multi4*mz*0.8,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]*1.6+MainForm.NodeZ[MainForm.SpringEndIndex[l]]*0.4)/2.0-MainForm.my1[l]*wallstat1.on_off.multi4*nz*0.8);
							bitmapTextLabel.Draw();
							bitmapTextLabel=new BitmapTextLabel ((-MainForm.my2[l]).ToString("F2"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
							GL.RasterPos3((MainForm.NodeX[MainForm.SpringEndIndex[l]]*1.6+MainForm.NodeX[MainForm.SpringStartIndex[l]]*0.4)/2.0+MainForm.my2[l]*wallstat1.on_off.multi4*lz*0.8, (MainForm.NodeY[MainForm.SpringEndIndex[l]]*1.6+MainForm.NodeY[MainForm.SpringStartIndex[l]]*0.4)/2.0+MainForm.my2[l]*wallstat1.on_off.multi4*mz*0.8,(MainForm.NodeZ[MainForm.SpringEndIndex[l]]*1.6+MainForm.NodeZ[MainForm.SpringStartIndex[l]]*0.4)/2.0+MainForm.my2[l]*wallstat1.on_off.multi4*nz*0.8);
							bitmapTextLabel.Draw();
							}
						
						}
					
					// Third label switch: shows mz1 and -mz2 at the local y offsets, for
					// horizontal members only.
					if(wallstat1.on_off.SprMomentV3==true)
						{
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_blue);
						bitmapFont = navyFont;
						if(Math.Abs(MainForm.InitNodeZ[MainForm.SpringEndIndex[l]]-MainForm.InitNodeZ[MainForm.SpringStartIndex[l]])<0.01)
							{
							bitmapTextLabel=new BitmapTextLabel (MainForm.mz1[l].ToString("F2"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
							GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]*1.6+MainForm.NodeX[MainForm.SpringEndIndex[l]]*0.4)/2.0-MainForm.mz1[l]*wallstat1.on_off.multi4*ly*0.8, (MainForm.NodeY[MainForm.SpringStartIndex[l]]*1.6+MainForm.NodeY[MainForm.SpringEndIndex[l]]*0.4)/2.0-MainForm.mz1[l]*wallstat1.on_off.multi4*my*0.8,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]*1.6+MainForm.NodeZ[MainForm.SpringEndIndex[l]]*0.4)/2.0-MainForm.mz1[l]*wallstat1.on_off.multi4*ny*0.8);
							bitmapTextLabel.Draw();
							bitmapTextLabel=new BitmapTextLabel ((-MainForm.mz2[l]).ToString("F2"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
							GL.RasterPos3((MainForm.NodeX[MainForm.SpringEndIndex[l]]*1.6+MainForm.NodeX[MainForm.SpringStartIndex[l]]*0.4)/2.0+MainForm.mz2[l]*wallstat1.on_off.multi4*ly*0.8, (MainForm.NodeY[MainForm.SpringEndIndex[l]]*1.6+MainForm.NodeY[MainForm.SpringStartIndex[l]]*0.4)/2.0+MainForm.mz2[l]*wallstat1.on_off.multi4*my*0.8,(MainForm.NodeZ[MainForm.SpringEndIndex[l]]*1.6+MainForm.NodeZ[MainForm.SpringStartIndex[l]]*0.4)/2.0+MainForm.mz2[l]*wallstat1.on_off.multi4*nz*0.8);
							bitmapTextLabel.Draw();
							}
						}
					//Moment end
					
					
					//wireframe
					GL.PolygonMode(MaterialFace.Front,PolygonMode.Line);
					GL.PolygonMode(MaterialFace.Back,PolygonMode.Line);
					// Shear diagrams use the transparent red colour and the multi5 scale.
					GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_red_trans);
					GL.LineWidth(2.0f);
					
					// Shear diagram: both ends are offset by the same value, pz1 along local z for
					// horizontal members and py1 along local y otherwise, giving a band of
					// constant height.
					if(wallstat1.on_off.SprShear==true)
						{
						if(Math.Abs(MainForm.InitNodeZ[MainForm.SpringEndIndex[l]]-MainForm.InitNodeZ[MainForm.SpringStartIndex[l]])<0.01)
							{
							GL.Begin(BeginMode.LineStrip);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]], MainForm.NodeY[MainForm.SpringStartIndex[l]], MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]+MainForm.pz1[l]*wallstat1.on_off.multi5*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]+MainForm.pz1[l]*wallstat1.on_off.multi5*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]+MainForm.pz1[l]*wallstat1.on_off.multi5*nz);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+MainForm.pz1[l]*wallstat1.on_off.multi5*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]+MainForm.pz1[l]*wallstat1.on_off.multi5*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+MainForm.pz1[l]*wallstat1.on_off.multi5*nz);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]], MainForm.NodeY[MainForm.SpringEndIndex[l]], MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
							GL.End();
							}
						else
							{
							GL.Begin(BeginMode.LineStrip);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]], MainForm.NodeY[MainForm.SpringStartIndex[l]], MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]+MainForm.py1[l]*wallstat1.on_off.multi5*ly, MainForm.NodeY[MainForm.SpringStartIndex[l]]+MainForm.py1[l]*wallstat1.on_off.multi5*my, MainForm.NodeZ[MainForm.SpringStartIndex[l]]+MainForm.py1[l]*wallstat1.on_off.multi5*ny);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+MainForm.py1[l]*wallstat1.on_off.multi5*ly, MainForm.NodeY[MainForm.SpringEndIndex[l]]+MainForm.py1[l]*wallstat1.on_off.multi5*my, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+MainForm.py1[l]*wallstat1.on_off.multi5*ny);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]], MainForm.NodeY[MainForm.SpringEndIndex[l]], MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
							GL.End();
							}
						}
					
					// Second shear switch: draws pz1 along local z in both cases.
					if(wallstat1.on_off.SprShear2==true)
						{
						if(Math.Abs(MainForm.InitNodeZ[MainForm.SpringEndIndex[l]]-MainForm.InitNodeZ[MainForm.SpringStartIndex[l]])<0.01)
							{
							GL.Begin(BeginMode.LineStrip);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]], MainForm.NodeY[MainForm.SpringStartIndex[l]], MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]+MainForm.pz1[l]*wallstat1.on_off.multi5*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]+MainForm.pz1[l]*wallstat1.on_off.multi5*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]+MainForm.pz1[l]*wallstat1.on_off.multi5*nz);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+MainForm.pz1[l]*wallstat1.on_off.multi5*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]+MainForm.pz1[l]*wallstat1.on_off.multi5*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+MainForm.pz1[l]*wallstat1.on_off.multi5*nz);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]], MainForm.NodeY[MainForm.SpringEndIndex[l]], MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
							GL.End();
							}
						else
							{
							GL.Begin(BeginMode.LineStrip);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]], MainForm.NodeY[MainForm.SpringStartIndex[l]], MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]+MainForm.pz1[l]*wallstat1.on_off.multi5*lz, MainForm.NodeY[MainForm.SpringStartIndex[l]]+MainForm.pz1[l]*wallstat1.on_off.multi5*mz, MainForm.NodeZ[MainForm.SpringStartIndex[l]]+MainForm.pz1[l]*wallstat1.on_off.multi5*nz);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+MainForm.pz1[l]*wallstat1.on_off.multi5*lz, MainForm.NodeY[MainForm.SpringEndIndex[l]]+MainForm.pz1[l]*wallstat1.on_off.multi5*mz, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+MainForm.pz1[l]*wallstat1.on_off.multi5*nz);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]], MainForm.NodeY[MainForm.SpringEndIndex[l]], MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
							GL.End();
							}
						
						}
					// Third shear switch: draws py1 along local y, for horizontal members only.
					if(wallstat1.on_off.SprShear3 && Math.Abs(MainForm.InitNodeZ[MainForm.SpringEndIndex[l]]-MainForm.InitNodeZ[MainForm.SpringStartIndex[l]])<0.01)
						{
						GL.Begin(BeginMode.LineStrip);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]], MainForm.NodeY[MainForm.SpringStartIndex[l]], MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]+MainForm.py1[l]*wallstat1.on_off.multi5*ly, MainForm.NodeY[MainForm.SpringStartIndex[l]]+MainForm.py1[l]*wallstat1.on_off.multi5*my, MainForm.NodeZ[MainForm.SpringStartIndex[l]]+MainForm.py1[l]*wallstat1.on_off.multi5*ny);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]+MainForm.py1[l]*wallstat1.on_off.multi5*ly, MainForm.NodeY[MainForm.SpringEndIndex[l]]+MainForm.py1[l]*wallstat1.on_off.multi5*my, MainForm.NodeZ[MainForm.SpringEndIndex[l]]+MainForm.py1[l]*wallstat1.on_off.multi5*ny);
						GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]], MainForm.NodeY[MainForm.SpringEndIndex[l]], MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
						GL.End();
						}
					
					// Shear value labels. pz1 is placed 60% of the way from start to end, at
					// (0.8*start + 1.2*end)/2, at the diagram offset; py1 is placed at the
					// midpoint.
					if(wallstat1.on_off.SprShearV==true)
						{
						if(Math.Abs(MainForm.InitNodeZ[MainForm.SpringEndIndex[l]]-MainForm.InitNodeZ[MainForm.SpringStartIndex[l]])<0.01)
							{
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_red);
							bitmapFont = redFont;
							bitmapTextLabel=new BitmapTextLabel (MainForm.pz1[l].ToString("F2"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
							GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]*0.8+MainForm.NodeX[MainForm.SpringEndIndex[l]]*1.20)/2.0+MainForm.pz1[l]*wallstat1.on_off.multi5*lz, (MainForm.NodeY[MainForm.SpringStartIndex[l]]*0.8+MainForm.NodeY[MainForm.SpringEndIndex[l]]*1.20)/2.0+MainForm.pz1[l]*wallstat1.on_off.multi5*mz,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]*0.8+MainForm.NodeZ[MainForm.SpringEndIndex[l]]*1.20)/2.0+MainForm.pz1[l]*wallstat1.on_off.multi5*nz);
							bitmapTextLabel.Draw();
							}
						else
							{
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_red);
							bitmapFont = redFont;
							bitmapTextLabel=new BitmapTextLabel (MainForm.py1[l].ToString("F2"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
							GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]*1.0+MainForm.NodeX[MainForm.SpringEndIndex[l]]*1.0)/2.0+MainForm.py1[l]*wallstat1.on_off.multi5*ly, (MainForm.NodeY[MainForm.SpringStartIndex[l]]*1.0+MainForm.NodeY[MainForm.SpringEndIndex[l]]*1.0)/2.0+MainForm.py1[l]*wallstat1.on_off.multi5*my,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]*1.0+MainForm.NodeZ[MainForm.SpringEndIndex[l]]*1.0)/2.0+MainForm.py1[l]*wallstat1.on_off.multi5*ny);
							bitmapTextLabel.Draw();
							}
						
						}
					
					// Second switch labels pz1 at the 60% point in both cases.
					if(wallstat1.on_off.SprShearV2==true)
						{
						if(Math.Abs(MainForm.InitNodeZ[MainForm.SpringEndIndex[l]]-MainForm.InitNodeZ[MainForm.SpringStartIndex[l]])<0.01)
							{
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_red);
							bitmapFont = redFont;
							bitmapTextLabel=new BitmapTextLabel (MainForm.pz1[l].ToString("F2"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
							GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]*0.8+MainForm.NodeX[MainForm.SpringEndIndex[l]]*1.20)/2.0+MainForm.pz1[l]*wallstat1.on_off.multi5*lz, (MainForm.NodeY[MainForm.SpringStartIndex[l]]*0.8+MainForm.NodeY[MainForm.SpringEndIndex[l]]*1.20)/2.0+MainForm.pz1[l]*wallstat1.on_off.multi5*mz,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]*0.8+MainForm.NodeZ[MainForm.SpringEndIndex[l]]*1.20)/2.0+MainForm.pz1[l]*wallstat1.on_off.multi5*nz);
							bitmapTextLabel.Draw();
							}
						else
							{
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_red);
							bitmapFont = redFont;
							bitmapTextLabel=new BitmapTextLabel (MainForm.pz1[l].ToString("F2"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
							GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]*0.8+MainForm.NodeX[MainForm.SpringEndIndex[l]]*1.20)/2.0+MainForm.pz1[l]*wallstat1.on_off.multi5*lz, (MainForm.NodeY[MainForm.SpringStartIndex[l]]*0.8+MainForm.NodeY[MainForm.SpringEndIndex[l]]*1.20)/2.0+MainForm.pz1[l]*wallstat1.on_off.multi5*mz,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]*0.8+MainForm.NodeZ[MainForm.SpringEndIndex[l]]*1.20)/2.0+MainForm.pz1[l]*wallstat1.on_off.multi5*nz);
							bitmapTextLabel.Draw();
							}
						}
					// Third switch labels py1 at the midpoint, for horizontal members only.
					if(wallstat1.on_off.SprShearV3 && Math.Abs(MainForm.InitNodeZ[MainForm.SpringEndIndex[l]]-MainForm.InitNodeZ[MainForm.SpringStartIndex[l]])<0.01)
						{
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_red);
						bitmapFont = redFont;
						bitmapTextLabel=new BitmapTextLabel (MainForm.py1[l].ToString("F2"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
						GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]*1.0+MainForm.NodeX[MainForm.SpringEndIndex[l]]*1.0)/2.0+MainForm.py1[l]*wallstat1.on_off.multi5*ly, (MainForm.NodeY[MainForm.SpringStartIndex[l]]*1.0+MainForm.NodeY[MainForm.SpringEndIndex[l]]*1.0)/2.0+MainForm.py1[l]*wallstat1.on_off.multi5*my,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]*1.0+MainForm.NodeZ[MainForm.SpringEndIndex[l]]*1.0)/2.0+MainForm.py1[l]*wallstat1.on_off.multi5*ny);
						bitmapTextLabel.Draw();
						}
					
					
					// Axial value px1 at the member midpoint, with no offset.
					if(wallstat1.on_off.SprAxial)
						{
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_red);
						bitmapFont = redFont;
						bitmapTextLabel=new BitmapTextLabel (MainForm.px1[l].ToString("F2"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
						GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]*1.0+MainForm.NodeX[MainForm.SpringEndIndex[l]]*1.0)/2.0, (MainForm.NodeY[MainForm.SpringStartIndex[l]]*1.0+MainForm.NodeY[MainForm.SpringEndIndex[l]]*1.0)/2.0,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]*1.0+MainForm.NodeZ[MainForm.SpringEndIndex[l]]*1.0)/2.0);
						bitmapTextLabel.Draw();
						}
					
					// Hinge markers. A ratio above 1 in any of pf_y1, mf_y1, pf_z1 or mf_z1 marks
					// the start end, and the matching values ending in 2 mark the other end. Each
					// marker is the unit wire sphere scaled by 0.4, so 0.4 across, placed one
					// tenth of the way in from that end.
					if(wallstat1.on_off.Broken)
						{
						if(MainForm.pf_y1[l]>1 || MainForm.mf_y1[l]>1 || MainForm.pf_z1[l]>1 || MainForm.mf_z1[l]>1)
							{
							// Once 30 markers are drawn, later ends are skipped for the rest of
							// the frame.
							if(hinge_count<30)
								{
								hinge_count++;
								//***Hinge Marker
								GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_red_trans);
								// A point at the sphere's centre in transparent red, drawn before
								// the sphere itself in the broken colour.
								GL.Begin(BeginMode.Points);
								GL.Vertex3((MainForm.NodeX[MainForm.SpringEndIndex[l]]+9*MainForm.NodeX[MainForm.SpringStartIndex[l]])/10.0,(MainForm.NodeY[MainForm.SpringEndIndex[l]]+9*MainForm.NodeY[MainForm.SpringStartIndex[l]])/10.0, (MainForm.NodeZ[MainForm.SpringEndIndex[l]]+9*MainForm.NodeZ[MainForm.SpringStartIndex[l]])/10.0);
								GL.End();
								
								GL.LineWidth(4.0f);
								GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
								GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
								GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_broken);
								// Push and pop keep the translate and scale from affecting later
								// members.
								GL.PushMatrix();
								GL.Translate((MainForm.NodeX[MainForm.SpringEndIndex[l]]+9*MainForm.NodeX[MainForm.SpringStartIndex[l]])/10.0,(MainForm.NodeY[MainForm.SpringEndIndex[l]]+9*MainForm.NodeY[MainForm.SpringStartIndex[l]])/10.0,(MainForm.NodeZ[MainForm.SpringEndIndex[l]]+9*MainForm.NodeZ[MainForm.SpringStartIndex[l]])/10.0);
								GL.Scale(0.4f, 0.4f,0.4f);
								
								myglWireSphere(16);
								GL.PopMatrix();
								}
							}
						if(MainForm.pf_y2[l]>1 || MainForm.mf_y2[l]>1 || MainForm.pf_z2[l]>1 || MainForm.mf_z2[l]>1)
							{
							if(hinge_count<30)
								{
								hinge_count++;
								GL.LineWidth(4.0f);
								GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
								GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
								// The end-side sphere uses transparent red, not the broken colour.
								GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_red_trans);
								GL.PushMatrix();
								GL.Translate((MainForm.NodeX[MainForm.SpringStartIndex[l]]+9*MainForm.NodeX[MainForm.SpringEndIndex[l]])/10.0,(MainForm.NodeY[MainForm.SpringStartIndex[l]]+9*MainForm.NodeY[MainForm.SpringEndIndex[l]])/10.0,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]+9*MainForm.NodeZ[MainForm.SpringEndIndex[l]])/10.0);
								GL.Scale(0.4f, 0.4f,0.4f);
								myglWireSphere(16);
								GL.PopMatrix();
								}
							}
						}
					
					
						// Centre line of the member from start node to end node; a line loop of
						// two vertices draws that one segment.
						if(wallstat1.on_off.LineFrame)
							{//wireframe
							GL.Enable(EnableCap.LineSmooth);
							GL.PolygonMode(MaterialFace.Front,PolygonMode.Fill);
							GL.PolygonMode(MaterialFace.Back,PolygonMode.Fill);
							GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
							GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_line);
							GL.LineWidth(1.2f);
							GL.Begin(BeginMode.LineLoop);
							
							GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]		    , MainForm.NodeY[MainForm.SpringStartIndex[l]]		   , MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]			, MainForm.NodeY[MainForm.SpringEndIndex[l]]		   , MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
							
							GL.End();
							}
				}//truss,beam,shell
			
			else if(MainForm.SpringType[l]==2 || MainForm.SpringType[l]==20 || MainForm.SpringType[l]==21 || MainForm.SpringType[l]==22 || MainForm.SpringType[l]==23 || MainForm.SpringType[l]==210 || MainForm.SpringType[l]==211 || MainForm.SpringType[l]==215 || MainForm.SpringType[l]==216 || MainForm.SpringType[l]==220 || MainForm.SpringType[l]==221)	//変位固定
				{
					// Joint and support spring types. In line-frame mode each is a 1-pixel line
					// coloured by SpringBreakFlag: 0 blue, 3 yellow, 1 red and then not drawn. Any
					// other flag keeps the diffuse colour left by the previous call.
					if(wallstat1.on_off.LineFrame)
						{
						GL.Enable(EnableCap.LineSmooth);
						GL.PolygonMode(MaterialFace.Front,PolygonMode.Line);
						GL.PolygonMode(MaterialFace.Back,PolygonMode.Line);
						GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
						GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
						
						switch (MainForm.SpringBreakFlag[l])
							{
						case 0:
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_blue_opaque);
							break;
							
						case 3:
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_yellow);
							break;
						case 1:
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_red_trans);
							break;
							}
						
						GL.LineWidth(1.0f);
						if(MainForm.SpringBreakFlag[l]!=1)	//壁要素モード非表示の時は本体表示しない
							{
							GL.Begin(BeginMode.Lines);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]], MainForm.NodeY[MainForm.SpringStartIndex[l]], MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
							GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]], MainForm.NodeY[MainForm.SpringEndIndex[l]], MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
							GL.End();
							}
						GL.Disable(EnableCap.LineSmooth);
						
						
						// Maximum force label at the midpoint, lifted with the same midpoint test
						// as spring numbers. Here check_overlap3 records lifted labels, and the
						// search covers all earlier springs whatever their type.
						if(wallstat1.on_off.JointForce==true)
							{
							overlap=false;
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_blue);
							bitmapFont = blueFont;
							bitmapTextLabel=new BitmapTextLabel (MainForm.SpringEnMax[l].ToString("F2"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
							for(j=1;j<l;j++)
								{ 
								if((((MainForm.NodeX[MainForm.SpringStartIndex[l]]+MainForm.NodeX[MainForm.SpringEndIndex[l]])/2.0-(MainForm.NodeX[MainForm.SpringStartIndex[j]]+MainForm.NodeX[MainForm.SpringEndIndex[j]])/2.0)*((MainForm.NodeX[MainForm.SpringStartIndex[l]]+MainForm.NodeX[MainForm.SpringEndIndex[l]])/2.0-(MainForm.NodeX[MainForm.SpringStartIndex[j]]+MainForm.NodeX[MainForm.SpringEndIndex[j]])/2.0)
								  +((MainForm.NodeY[MainForm.SpringStartIndex[l]]+MainForm.NodeY[MainForm.SpringEndIndex[l]])/2.0-(MainForm.NodeY[MainForm.SpringStartIndex[j]]+MainForm.NodeY[MainForm.SpringEndIndex[j]])/2.0)*((MainForm.NodeY[MainForm.SpringStartIndex[l]]+MainForm.NodeY[MainForm.SpringEndIndex[l]])/2.0-(MainForm.NodeY[MainForm.SpringStartIndex[j]]+MainForm.NodeY[MainForm.SpringEndIndex[j]])/2.0)
								  +((MainForm.NodeZ[MainForm.SpringStartIndex[l]]+MainForm.NodeZ[MainForm.SpringEndIndex[l]])/2.0-(MainForm.NodeZ[MainForm.SpringStartIndex[j]]+MainForm.NodeZ[MainForm.SpringEndIndex[j]])/2.0)*((MainForm.NodeZ[MainForm.SpringStartIndex[l]]+MainForm.NodeZ[MainForm.SpringEndIndex[l]])/2.0-(MainForm.NodeZ[MainForm.SpringStartIndex[j]]+MainForm.NodeZ[MainForm.SpringEndIndex[j]])/2.0))<0.001)
									{
									overlap=true;
									break;
									}
								}
							if(overlap==true)
								{
								if(check_overlap3[j]==true)
									GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]+MainForm.NodeX[MainForm.SpringEndIndex[l]])/2.0, (MainForm.NodeY[MainForm.SpringStartIndex[l]]+MainForm.NodeY[MainForm.SpringEndIndex[l]])/2.0,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]+MainForm.NodeZ[MainForm.SpringEndIndex[l]])/2.0+0.2);
								else
									GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]+MainForm.NodeX[MainForm.SpringEndIndex[l]])/2.0, (MainForm.NodeY[MainForm.SpringStartIndex[l]]+MainForm.NodeY[MainForm.SpringEndIndex[l]])/2.0,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]+MainForm.NodeZ[MainForm.SpringEndIndex[l]])/2.0+0.1);
								check_overlap3[l]=true;
								}
							else
								GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]+MainForm.NodeX[MainForm.SpringEndIndex[l]])/2.0, (MainForm.NodeY[MainForm.SpringStartIndex[l]]+MainForm.NodeY[MainForm.SpringEndIndex[l]])/2.0,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]+MainForm.NodeZ[MainForm.SpringEndIndex[l]])/2.0);
							bitmapTextLabel.Draw();
							}
						
						// Maximum displacement label with four decimals, using check_overlap4 as
						// its lifted flags.
						if(wallstat1.on_off.JointDisp)
							{
							overlap=false;
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_blue);
							bitmapFont = blueFont;
							bitmapTextLabel=new BitmapTextLabel (MainForm.SpringUnMax[l].ToString("F4"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
							for(j=1;j<l;j++)
								{ 
								if((((MainForm.NodeX[MainForm.SpringStartIndex[l]]+MainForm.NodeX[MainForm.SpringEndIndex[l]])/2.0-(MainForm.NodeX[MainForm.SpringStartIndex[j]]+MainForm.NodeX[MainForm.SpringEndIndex[j]])/2.0)*((MainForm.NodeX[MainForm.SpringStartIndex[l]]+MainForm.NodeX[MainForm.SpringEndIndex[l]])/2.0-(MainForm.NodeX[MainForm.SpringStartIndex[j]]+MainForm.NodeX[MainForm.SpringEndIndex[j]])/2.0)
								  +((MainForm.NodeY[MainForm.SpringStartIndex[l]]+MainForm.NodeY[MainForm.SpringEndIndex[l]])/2.0-(MainForm.NodeY[MainForm.SpringStartIndex[j]]+MainForm.NodeY[MainForm.SpringEndIndex[j]])/2.0)*((MainForm.NodeY[MainForm.SpringStartIndex[l]]+MainForm.NodeY[MainForm.SpringEndIndex[l]])/2.0-(MainForm.NodeY[MainForm.SpringStartIndex[j]]+MainForm.NodeY[MainForm.SpringEndIndex[j]])/2.0)
								  +((MainForm.NodeZ[MainForm.SpringStartIndex[l]]+MainForm.NodeZ[MainForm.SpringEndIndex[l]])/2.0-(MainForm.NodeZ[MainForm.SpringStartIndex[j]]+MainForm.NodeZ[MainForm.SpringEndIndex[j]])/2.0)*((MainForm.NodeZ[MainForm.SpringStartIndex[l]]+MainForm.NodeZ[MainForm.SpringEndIndex[l]])/2.0-(MainForm.NodeZ[MainForm.SpringStartIndex[j]]+MainForm.NodeZ[MainForm.SpringEndIndex[j]])/2.0))<0.001)
									{
									overlap=true;
									break;
									}
								}
							if(overlap==true)
								{
								if(check_overlap4[j]==true)
									GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]+MainForm.NodeX[MainForm.SpringEndIndex[l]])/2.0, (MainForm.NodeY[MainForm.SpringStartIndex[l]]+MainForm.NodeY[MainForm.SpringEndIndex[l]])/2.0,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]+MainForm.NodeZ[MainForm.SpringEndIndex[l]])/2.0+0.2);
								else
									GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]+MainForm.NodeX[MainForm.SpringEndIndex[l]])/2.0, (MainForm.NodeY[MainForm.SpringStartIndex[l]]+MainForm.NodeY[MainForm.SpringEndIndex[l]])/2.0,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]+MainForm.NodeZ[MainForm.SpringEndIndex[l]])/2.0+0.1);
								check_overlap4[l]=true;
								}
							else
								GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]+MainForm.NodeX[MainForm.SpringEndIndex[l]])/2.0, (MainForm.NodeY[MainForm.SpringStartIndex[l]]+MainForm.NodeY[MainForm.SpringEndIndex[l]])/2.0,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]+MainForm.NodeZ[MainForm.SpringEndIndex[l]])/2.0);
							bitmapTextLabel.Draw();
							}
						}//LineFrame
					else
						{
						// Without line frame only markers and labels are drawn: a blue sphere 0.3
						// across at the start node of broken springs, and midpoint labels with no
						// lift.
						GL.LineWidth(2.0f);
						if(wallstat1.on_off.Broken && MainForm.SpringBreakFlag[l]==1)
							{//柱脚要素にstaticで不正指定していたらstaticにjointとして要素を表示
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_blue_opaque);
							GL.PushMatrix();
							GL.Translate(MainForm.NodeX[MainForm.SpringStartIndex[l]],MainForm.NodeY[MainForm.SpringStartIndex[l]],MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
							GL.Scale(0.3f, 0.3f,0.3f);
							myglWireSphere(16);
							GL.PopMatrix();
							}
						
						if(wallstat1.on_off.JointForce==true)
							{
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_blue);
							bitmapFont = blueFont;
							bitmapTextLabel=new BitmapTextLabel (MainForm.SpringEnMax[l].ToString("F4"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
							GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]*1.0+MainForm.NodeX[MainForm.SpringEndIndex[l]]*1.0)/2.0, (MainForm.NodeY[MainForm.SpringStartIndex[l]]*1.0+MainForm.NodeY[MainForm.SpringEndIndex[l]]*1.0)/2.0,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]*1.0+MainForm.NodeZ[MainForm.SpringEndIndex[l]]*1.0)/2.0);
							bitmapTextLabel.Draw();
							}
						
						if(wallstat1.on_off.JointDisp==true)
							{
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_blue);
							bitmapFont = blueFont;
							bitmapTextLabel=new BitmapTextLabel (MainForm.SpringUnMax[l].ToString("F4"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
							GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]*1.0+MainForm.NodeX[MainForm.SpringEndIndex[l]]*1.0)/2.0, (MainForm.NodeY[MainForm.SpringStartIndex[l]]*1.0+MainForm.NodeY[MainForm.SpringEndIndex[l]]*1.0)/2.0,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]*1.0+MainForm.NodeZ[MainForm.SpringEndIndex[l]]*1.0)/2.0);
							bitmapTextLabel.Draw();
							}
						}
				}//jointforce
			
			
			else if(wallstat1.on_off.Truss && MainForm.ParmID[l]>=4000 && MainForm.ParmID[l]<5000)	//Truss要素
				{
				// Springs whose ParmID is 4000 to 4999 are drawn here as 2-pixel lines when Truss
				// is on. This test comes before the type tests below, so it also takes springs of
				// types 5 to 7 with such a ParmID.
				GL.Enable(EnableCap.LineSmooth);
				GL.PolygonMode(MaterialFace.Front,PolygonMode.Fill);
				GL.PolygonMode(MaterialFace.Back,PolygonMode.Fill);
				GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
				GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
				GL.LineWidth(2.0f);
				
				// With Plastic on, colour follows SpringBreakFlag: 0 green, 2 yellow, 3 orange, 1
				// red, other values blue; flag 1 members are then not drawn.
				if(wallstat1.on_off.Plastic==true)
					{
					
					switch (MainForm.SpringBreakFlag[l])
						{
					case 0:
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_green_trans);
						break;
					case 2:
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_yellow);
						break;
					case 3:
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_orange);
						break;
					case 1:
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_red_trans);
						break;
					default:
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_blue_opaque);
						break;
						}
					}
				else
					GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_green_trans);
				
				if(MainForm.SpringBreakFlag[l]!=1)		//壁要素モード非表示時は本体表示しない
					{
					GL.Begin(BeginMode.Lines);
					GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]		    , MainForm.NodeY[MainForm.SpringStartIndex[l]]		   , MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
					GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]			, MainForm.NodeY[MainForm.SpringEndIndex[l]]		   , MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
					GL.End();
					}
				
				GL.Disable(EnableCap.LineSmooth);
				
				}
			
			
			
			else if((MainForm.SpringType[l]==5 || MainForm.SpringType[l]==50 || MainForm.SpringType[l]==501 ||  MainForm.SpringType[l]==502) && wallstat1.on_off.Panel)//西側
				{
					// Wall panel, types 5, 50, 501 and 502 with Panel on. When l exceeds
					// SprInc_models[k] while wall_begin is still below it, wall_begin moves to l
					// and centre k+1 is used for the normals. With two models, SprInc_models[1] =
					// 100 and wall springs from 20 and from 130, wall_begin is 20 and then 130, so
					// the pairing restarts at 130.
					for(int k=1;k<MainForm.model_number;k++)
						{
						if(l>MainForm.SprInc_models[k] && wall_begin<MainForm.SprInc_models[k])
							{
							wall_begin=l;
							MainForm.Center_x=MainForm.CenterX[k+1];
							MainForm.Center_y=MainForm.CenterY[k+1];
							MainForm.Center_z=MainForm.CenterZ[k+1];
							}
						}
					// wall_begin 0 means no wall spring has been seen yet this frame; the first
					// one uses centre 1.
					if(wall_begin==0 && initial==1)
						{
						wall_begin=l;
						MainForm.Center_x=MainForm.CenterX[1];
						MainForm.Center_y=MainForm.CenterY[1];
						MainForm.Center_z=MainForm.CenterZ[1];
						}
					
					// Only every second wall spring counted from wall_begin draws, using springs l
					// and l+1 as one panel. Springs l+2 and l+3 are read as well, so indices up to
					// l+3 must exist. A pair where spring l starts where l+2 starts and ends where
					// l+3 starts is skipped.
					if((l-wall_begin)%2==0 && !(MainForm.SpringStartIndex[l]==MainForm.SpringStartIndex[l+2] && MainForm.SpringEndIndex[l]==MainForm.SpringStartIndex[l+3]))
						{
						///*** 法線ベクトル ***///
						if(Math.Abs(MainForm.InitNodeX[MainForm.SpringEndIndex[l]]-MainForm.InitNodeX[MainForm.SpringStartIndex[l]])<0.1)
							{
							// Normal from the initial geometry. A panel at nearly constant X
							// (within 0.1) faces +X when its start is past Center_x - 0.1, and -X
							// otherwise; constant Y works the same way with Center_y - 0.4;
							// constant Z faces +Z.
							if(MainForm.InitNodeX[MainForm.SpringStartIndex[l]]>MainForm.Center_x-0.1)
								{
								lx = 1;
								mx = 0;
								nx = 0;
								}
							else
								{
								lx = -1;
								mx = 0;
								nx = 0;
								}
							}
						else if(Math.Abs(MainForm.InitNodeY[MainForm.SpringEndIndex[l]]-MainForm.InitNodeY[MainForm.SpringStartIndex[l]])<0.1)
							{
							if(MainForm.InitNodeY[MainForm.SpringStartIndex[l]]>MainForm.Center_y-0.4)
								{
								lx = 0;
								mx = 1;
								nx = 0;
								}
							else
								{
								lx = 0;
								mx = -1;
								nx = 0;
								}
							}
						else if(Math.Abs(MainForm.InitNodeZ[MainForm.SpringEndIndex[l]]-MainForm.InitNodeZ[MainForm.SpringStartIndex[l]])<0.1)
							{
							lx = 0;
							mx = 0;
							nx = 1;
							}
						GL.PolygonMode(MaterialFace.Front,PolygonMode.Fill);
						GL.PolygonMode(MaterialFace.Back,PolygonMode.Fill);
						GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
						GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
						
						
						// x is the length of spring l. With a = start of l to end of l+1 and b =
						// start of l to start of l+1, y is a·b, z is |b| and r is |a|.
						var x=Math.Sqrt((MainForm.NodeX[MainForm.SpringEndIndex[l]]-MainForm.NodeX[MainForm.SpringStartIndex[l]])*(MainForm.NodeX[MainForm.SpringEndIndex[l]]-MainForm.NodeX[MainForm.SpringStartIndex[l]])+(MainForm.NodeY[MainForm.SpringEndIndex[l]]-MainForm.NodeY[MainForm.SpringStartIndex[l]])*(MainForm.NodeY[MainForm.SpringEndIndex[l]]-MainForm.NodeY[MainForm.SpringStartIndex[l]])+(MainForm.NodeZ[MainForm.SpringEndIndex[l]]-MainForm.NodeZ[MainForm.SpringStartIndex[l]])*(MainForm.NodeZ[MainForm.SpringEndIndex[l]]-MainForm.NodeZ[MainForm.SpringStartIndex[l]]));
						var y=(MainForm.NodeX[MainForm.SpringEndIndex[l+1]]-MainForm.NodeX[MainForm.SpringStartIndex[l]])*(MainForm.NodeX[MainForm.SpringStartIndex[l+1]]-MainForm.NodeX[MainForm.SpringStartIndex[l]])+(MainForm.NodeY[MainForm.SpringEndIndex[l+1]]-MainForm.NodeY[MainForm.SpringStartIndex[l]])*(MainForm.NodeY[MainForm.SpringStartIndex[l+1]]-MainForm.NodeY[MainForm.SpringStartIndex[l]])+(MainForm.NodeZ[MainForm.SpringEndIndex[l+1]]-MainForm.NodeZ[MainForm.SpringStartIndex[l]])*(MainForm.NodeZ[MainForm.SpringStartIndex[l+1]]-MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
						var z=Math.Sqrt((MainForm.NodeX[MainForm.SpringStartIndex[l+1]]-MainForm.NodeX[MainForm.SpringStartIndex[l]])*(MainForm.NodeX[MainForm.SpringStartIndex[l+1]]-MainForm.NodeX[MainForm.SpringStartIndex[l]])+(MainForm.NodeY[MainForm.SpringStartIndex[l+1]]-MainForm.NodeY[MainForm.SpringStartIndex[l]])*(MainForm.NodeY[MainForm.SpringStartIndex[l+1]]-MainForm.NodeY[MainForm.SpringStartIndex[l]])+(MainForm.NodeZ[MainForm.SpringStartIndex[l+1]]-MainForm.NodeZ[MainForm.SpringStartIndex[l]])*(MainForm.NodeZ[MainForm.SpringStartIndex[l+1]]-MainForm.NodeZ[MainForm.SpringStartIndex[l]]));
						var r=Math.Sqrt((MainForm.NodeX[MainForm.SpringEndIndex[l+1]]-MainForm.NodeX[MainForm.SpringStartIndex[l]])*(MainForm.NodeX[MainForm.SpringEndIndex[l+1]]-MainForm.NodeX[MainForm.SpringStartIndex[l]])+(MainForm.NodeY[MainForm.SpringEndIndex[l+1]]-MainForm.NodeY[MainForm.SpringStartIndex[l]])*(MainForm.NodeY[MainForm.SpringEndIndex[l+1]]-MainForm.NodeY[MainForm.SpringStartIndex[l]])+(MainForm.NodeZ[MainForm.SpringEndIndex[l+1]]-MainForm.NodeZ[MainForm.SpringStartIndex[l]])*(MainForm.NodeZ[MainForm.SpringEndIndex[l+1]]-MainForm.NodeZ[MainForm.SpringStartIndex[l]]));
						
						// At step now_j 2, unless IniDef is on, the current angle is stored in
						// def0 and def as the zero point that later frames subtract.
						if(MainForm.now_j==2 && !wallstat1.on_off.IniDef)
							{
							MainForm.def0[l]=Math.Acos(y/z/r)-Math.PI/2.0;
							MainForm.def[l]=Math.Acos(y/z/r)-Math.PI/2.0;
							}
						
						
						// Angle = acos(y/(z*r)) - pi/2, the deviation of the two panel edges from
						// a right angle. Perpendicular edges give 0, and an 89 degree angle gives
						// about -0.0175 rad. The label shows this value minus the def baseline.
						if(wallstat1.on_off.Angle)
							{
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_red);
							bitmapFont = angleFont;
							bitmapTextLabel=new BitmapTextLabel ((Math.Acos(y/z/r)-Math.PI/2-MainForm.def[l]).ToString("F4"), bitmapFont, TextLayout.DisplayListLayout, 0, 0, bitmapGlyphDictionary);
							GL.RasterPos3((MainForm.NodeX[MainForm.SpringStartIndex[l]]+MainForm.NodeX[MainForm.SpringEndIndex[l]])/2.0, (MainForm.NodeY[MainForm.SpringStartIndex[l]]+MainForm.NodeY[MainForm.SpringEndIndex[l]])/2.0,(MainForm.NodeZ[MainForm.SpringStartIndex[l]]+MainForm.NodeZ[MainForm.SpringEndIndex[l]])/2.0);
							bitmapTextLabel.Draw();
							}
						
						// Plastic display colours the panel by deformation. Skelton uses the break
						// flag alone; Smooth and the default mode compare the angle change with
						// the thresholds d1 and d2.
						if(wallstat1.on_off.Plastic==true)
							{
							// Skelton: flag 1 red, 2 yellow, 3 orange, 0 grey; other flags keep
							// the last colour set.
							if(wallstat1.on_off.Skelton==true)
								{
								if(MainForm.SpringBreakFlag[l]==1)
									{
									GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_d3);
									}
								else if(MainForm.SpringBreakFlag[l]==2)
									{
									GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_d1);
									}
								else if(MainForm.SpringBreakFlag[l]==3)
									{
									GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_d2);
									}
								else if(MainForm.SpringBreakFlag[l]==0)
									{
									GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_d0);
									}
								}
							else if(wallstat1.on_off.Smooth)
								{
								// Smooth: flag 1 is red. Past d2, or once now_j is past the step
								// stored in br2, the colour runs from orange toward red over d2 to
								// 0.1. Past d1 it runs from yellow toward orange over d1 to d2;
								// below that, from grey toward yellow over 0 to d1.
								if(MainForm.SpringBreakFlag[l]==1)
									{
									GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_d3);
									}
								else if(Math.Abs(Math.Acos(y/z/r)-Math.PI/2-MainForm.def[l])>wallstat1.on_off.d2 || (MainForm.br2[l]<MainForm.now_j && MainForm.now_j>0))
									{
									// Example with d2 = 0.05: an angle of 0.075 gives t = 0.5, so
									// red stays 255, green becomes 122 + 0.5*(0 - 122) = 61 and
									// blue 25 + 0.5*(0 - 25) = 12.5, each then divided by 255.
									mat_diffuse_d2[0]=(float)((StressRed2+(Math.Abs(Math.Acos(y/z/r)-Math.PI/2)-wallstat1.on_off.d2)/(0.1-wallstat1.on_off.d2)*(StressRed3-StressRed2))/255.0);
									mat_diffuse_d2[1]=(float)((StressGreen2+(Math.Abs(Math.Acos(y/z/r)-Math.PI/2)-wallstat1.on_off.d2)/(0.1-wallstat1.on_off.d2)*(StressGreen3-StressGreen2))/255.0);
									mat_diffuse_d2[2]=(float)((StressBlue2+(Math.Abs(Math.Acos(y/z/r)-Math.PI/2)-wallstat1.on_off.d2)/(0.1-wallstat1.on_off.d2)*(StressBlue3-StressBlue2))/255.0);
									GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_d2);
									// br2 keeps the earliest step at which the panel passed d2;
									// once now_j is past it, the panel stays in this colour band.
									if(MainForm.br2[l]>MainForm.now_j)
										MainForm.br2[l]=MainForm.now_j;
									}
								else if(Math.Abs(Math.Acos(y/z/r)-Math.PI/2-MainForm.def[l])>wallstat1.on_off.d1 || (MainForm.br1[l]<MainForm.now_j && MainForm.now_j>0))
									{
									// Example with d1 = 0.01 and d2 = 0.03: an angle of 0.02 gives
									// t = 0.5, so red 255, green 255 + 0.5*(122 - 255) = 188.5 and
									// blue 0 + 0.5*25 = 12.5.
									mat_diffuse_d1[0]=(float)((StressRed1+(Math.Abs(Math.Acos(y/z/r)-Math.PI/2)-wallstat1.on_off.d1)/(wallstat1.on_off.d2-wallstat1.on_off.d1)*(StressRed2-StressRed1))/255.0);
									mat_diffuse_d1[1]=(float)((StressGreen1+(Math.Abs(Math.Acos(y/z/r)-Math.PI/2)-wallstat1.on_off.d1)/(wallstat1.on_off.d2-wallstat1.on_off.d1)*(StressGreen2-StressGreen1))/255.0);
									mat_diffuse_d1[2]=(float)((StressBlue1+(Math.Abs(Math.Acos(y/z/r)-Math.PI/2)-wallstat1.on_off.d1)/(wallstat1.on_off.d2-wallstat1.on_off.d1)*(StressBlue2-StressBlue1))/255.0);
									GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_d1);
									// br1 keeps the earliest step at which the panel passed d1, in
									// the same way br2 does for d2.
									if(MainForm.br1[l]>MainForm.now_j)
										MainForm.br1[l]=MainForm.now_j;
									}
								else
									{
									// Example with d1 = 0.01: an angle of 0.005 gives t = 0.5, so
									// red and green 170 + 0.5*85 = 212.5 and blue 170 - 0.5*170 =
									// 85.
									mat_diffuse_d0[0]=(float)((StressRed0+(Math.Abs(Math.Acos(y/z/r)-Math.PI/2)-0)/(wallstat1.on_off.d1-0)*(StressRed1-StressRed0))/255.0);
									mat_diffuse_d0[1]=(float)((StressGreen0+(Math.Abs(Math.Acos(y/z/r)-Math.PI/2)-0)/(wallstat1.on_off.d1-0)*(StressGreen1-StressGreen0))/255.0);
									mat_diffuse_d0[2]=(float)((StressBlue0+(Math.Abs(Math.Acos(y/z/r)-Math.PI/2)-0)/(wallstat1.on_off.d1-0)*(StressBlue1-StressBlue0))/255.0);
									GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_d0);
									}
								}
							else
								{
								// Default plastic mode uses the same tests, but with the d arrays
								// as they are; they hold whatever red, green and blue Smooth last
								// wrote into them.
								if(MainForm.SpringBreakFlag[l]==1)
									{
									GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_d3);
									}
								else if(Math.Abs(Math.Acos(y/z/r)-Math.PI/2-MainForm.def[l])>wallstat1.on_off.d2 || (MainForm.br2[l]<MainForm.now_j && MainForm.now_j>0))
									{
									GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_d2);
									if(MainForm.br2[l]>MainForm.now_j)
										MainForm.br2[l]=MainForm.now_j;
									}
								else if(Math.Abs(Math.Acos(y/z/r)-Math.PI/2-MainForm.def[l])>wallstat1.on_off.d1 || (MainForm.br1[l]<MainForm.now_j && MainForm.now_j>0))
									{
									GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_d1);
									if(MainForm.br1[l]>MainForm.now_j)
										MainForm.br1[l]=MainForm.now_j;
									}
								else
									GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_d0);
								}
							}
						else
							{
							// Without Plastic the panel is grey; d0's colour is set back because
							// Smooth may have changed it.
							mat_diffuse_d0[0]=0xAA/255.0f;
							mat_diffuse_d0[1]=0xAA/255.0f;
							mat_diffuse_d0[2]=0xAA/255.0f;
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_d0);
							}
						
						// Only springs shorter than 20 get a filled panel quad.
						if(x<20.0)//20で直線要素とみなす
							{
							GL.Begin(BeginMode.Quads);
							// Vertex order depends on the case. When the ends differ in height by
							// more than 0.01 and the end lies more than 0.4 ahead in X or Y, the
							// order is start l, start l+1, end l, end l+1; otherwise start l+1
							// comes first, then start l, end l+1, end l.
							if(Math.Abs(MainForm.NodeZ[MainForm.SpringEndIndex[l]]-MainForm.NodeZ[MainForm.SpringStartIndex[l]])>0.01)
								{
								if(MainForm.NodeX[MainForm.SpringEndIndex[l]]-MainForm.NodeX[MainForm.SpringStartIndex[l]]>0.4 || MainForm.NodeY[MainForm.SpringEndIndex[l]]-MainForm.NodeY[MainForm.SpringStartIndex[l]]>0.4)
									{
									//Line
									GL.Normal3(lx, mx, nx);
									GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]], MainForm.NodeY[MainForm.SpringStartIndex[l]], MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
									GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l+1]], MainForm.NodeY[MainForm.SpringStartIndex[l+1]], MainForm.NodeZ[MainForm.SpringStartIndex[l+1]]);
									GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]], MainForm.NodeY[MainForm.SpringEndIndex[l]], MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
									GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l+1]], MainForm.NodeY[MainForm.SpringEndIndex[l+1]], MainForm.NodeZ[MainForm.SpringEndIndex[l+1]]);
									}
								else
									{
									//Duct
									GL.Normal3(lx, mx, nx);
									GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l+1]], MainForm.NodeY[MainForm.SpringStartIndex[l+1]], MainForm.NodeZ[MainForm.SpringStartIndex[l+1]]);
									GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]], MainForm.NodeY[MainForm.SpringStartIndex[l]], MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
									GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l+1]], MainForm.NodeY[MainForm.SpringEndIndex[l+1]], MainForm.NodeZ[MainForm.SpringEndIndex[l+1]]);
									GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]], MainForm.NodeY[MainForm.SpringEndIndex[l]], MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
									}
								}
							else
								{
								//2D
								GL.Normal3(lx, mx, nx);
								GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l+1]], MainForm.NodeY[MainForm.SpringStartIndex[l+1]], MainForm.NodeZ[MainForm.SpringStartIndex[l+1]]);
								GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]], MainForm.NodeY[MainForm.SpringStartIndex[l]], MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
								GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l+1]], MainForm.NodeY[MainForm.SpringEndIndex[l+1]], MainForm.NodeZ[MainForm.SpringEndIndex[l+1]]);
								GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]], MainForm.NodeY[MainForm.SpringEndIndex[l]], MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
								}
							GL.End();
							}
						}
				}
		
		
		
		else if(MainForm.SpringType[l] == 9)//屋根
			{
			if(wallstat1.on_off.Panel)
				{
				// Roof panel, type 9. The first type 9 spring of the frame fixes roof_begin, and
				// every second one from it draws a quad from springs l and l+1.
				if(roof_begin==0)
					roof_begin=l;
				if((l-roof_begin)%2==0)
					{
					//法線ベクトル
					if(Math.Abs(MainForm.NodeX[MainForm.SpringEndIndex[l]]-MainForm.NodeX[MainForm.SpringStartIndex[l]])<0.3)
						{
						// Normals use current positions with a 0.3 tolerance: nearly constant X
						// gives -X, constant Y gives +Y, constant Z gives +Z; otherwise the
						// previous values stay.
						lx = -1;
						mx = 0;
						nx = 0;
						}
					else if(Math.Abs(MainForm.NodeY[MainForm.SpringEndIndex[l]]-MainForm.NodeY[MainForm.SpringStartIndex[l]])<0.3)
						{
						lx = 0;
						mx = 1;
						nx = 0;
						}
					else if(Math.Abs(MainForm.NodeZ[MainForm.SpringEndIndex[l]]-MainForm.NodeZ[MainForm.SpringStartIndex[l]])<0.3)
						{
						lx = 0;
						mx = 0;
						nx = 1;
						}
					GL.PolygonMode(MaterialFace.Front,PolygonMode.Fill);
					GL.PolygonMode(MaterialFace.Back,PolygonMode.Fill);
					
					GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
					GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
					
					GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_roof);
					
					GL.Begin(BeginMode.Quads);
					GL.Normal3(lx, mx, nx);
					GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]		    , MainForm.NodeY[MainForm.SpringStartIndex[l]]		   , MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
					GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l+1]]		, MainForm.NodeY[MainForm.SpringStartIndex[l+1]]		   , MainForm.NodeZ[MainForm.SpringStartIndex[l+1]]);
					GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]			, MainForm.NodeY[MainForm.SpringEndIndex[l]]		   , MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
					GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l+1]]		, MainForm.NodeY[MainForm.SpringEndIndex[l+1]]		   , MainForm.NodeZ[MainForm.SpringEndIndex[l+1]]);
					GL.End();}
				}
			}
		
		
		else if(MainForm.SpringType[l]==5 || MainForm.SpringType[l]==50 || MainForm.SpringType[l]==501 ||  MainForm.SpringType[l]==502 ||  MainForm.SpringType[l]==6 || MainForm.SpringType[l]==7)
			{
			// Types 5 to 7 that no earlier branch took are drawn here as 1-pixel lines when Truss
			// is on. Plastic colouring: 0 blue, 3 orange, 2 yellow, 1 red, other values blue; flag
			// 1 is not drawn.
			if(wallstat1.on_off.Truss)
				{
				GL.Enable(EnableCap.LineSmooth);
				GL.PolygonMode(MaterialFace.Front,PolygonMode.Fill);
				GL.PolygonMode(MaterialFace.Back,PolygonMode.Fill);
				GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
				GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
				GL.LineWidth(1.0f);
				
				if(wallstat1.on_off.Plastic==true)
					{
					
					switch (MainForm.SpringBreakFlag[l])
						{
					case 0:
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_blue_opaque);
						break;
						
					case 3:
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_orange);
						break;
					case 2:
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_yellow);
						break;
					case 1:
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_red_trans);
						break;
					default:
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_blue_opaque);
						break;
						}
					}
				else
					GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_blue_opaque);
				
				if(MainForm.SpringBreakFlag[l]!=1)		//壁要素モード非表示時は本体表示しない
					{
					GL.Begin(BeginMode.Lines);
					GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]		    , MainForm.NodeY[MainForm.SpringStartIndex[l]]		   , MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
					GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]			, MainForm.NodeY[MainForm.SpringEndIndex[l]]		   , MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
					GL.End();
					}
				GL.Disable(EnableCap.LineSmooth);
				
				
				
				}
			}
		
		else if(MainForm.SpringType[l] == 8)//draw roof wire only
			{
			// Type 8: 2.5-pixel dark lines when Truss is on.
			if(wallstat1.on_off.Truss)
				{
				//wireframe
				GL.Enable(EnableCap.LineSmooth);
				GL.PolygonMode(MaterialFace.Front,PolygonMode.Line);
				GL.PolygonMode(MaterialFace.Back,PolygonMode.Line);
				GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
				GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
				GL.LineWidth(2.5f);
				GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_line);
				
				if(MainForm.SpringBreakFlag[l]!=1)		//壁要素モード非表示時は本体表示しない
					{
					
					GL.Begin(BeginMode.Lines);
					GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]		    , MainForm.NodeY[MainForm.SpringStartIndex[l]]		   , MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
					GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]			, MainForm.NodeY[MainForm.SpringEndIndex[l]]		   , MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
					GL.End();
					}
				GL.Disable(EnableCap.LineSmooth);
				}
			}
		else if(MainForm.SpringType[l] == 4)//drwa roof
			{
			// Type 4: green 1-pixel lines in line-frame mode.
			if(wallstat1.on_off.LineFrame)
				{
				GL.Enable(EnableCap.LineSmooth);
				GL.PolygonMode(MaterialFace.Front,PolygonMode.Line);
				GL.PolygonMode(MaterialFace.Back,PolygonMode.Line);
				GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
				GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
				GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_green);
				GL.LineWidth(1.0f);
				
				if(MainForm.SpringBreakFlag[l]!=1)		//壁要素モード非表示時は本体表示しない
					{
					GL.Begin(BeginMode.Lines);
					GL.Vertex3(MainForm.NodeX[MainForm.SpringStartIndex[l]]		    , MainForm.NodeY[MainForm.SpringStartIndex[l]]		   , MainForm.NodeZ[MainForm.SpringStartIndex[l]]);
					GL.Vertex3(MainForm.NodeX[MainForm.SpringEndIndex[l]]			, MainForm.NodeY[MainForm.SpringEndIndex[l]]		   , MainForm.NodeZ[MainForm.SpringEndIndex[l]]);
					GL.End();
					}
				GL.Disable(EnableCap.LineSmooth);
				}
			}
		
		// Apart from the chain above, type 1 members also get a translucent ghost at their initial
		// position when traj is nonzero and Initialpos is on.
		if(MainForm.SpringType[l]==1)
			{
			if(MainForm.traj==0)
				{
				if(Math.Abs(MainForm.NodeX[MainForm.SpringEndIndex[l]]-MainForm.NodeX[MainForm.SpringStartIndex[l]])>0.0000001)
					{
					lx = 1;
					mx = 0;
					nx = 0;
					ly = 0;
					my = 1;
					ny = 0;
					lz = 0;
					mz = 0;
					nz = 1;
					b = MainForm.NodeWidth[MainForm.SpringStartIndex[l]]/2.0;
					h = MainForm.NodeHeight[MainForm.SpringStartIndex[l]]/2.0;
					}
				else if(Math.Abs(MainForm.NodeY[MainForm.SpringEndIndex[l]]-MainForm.NodeY[MainForm.SpringStartIndex[l]])>0.000001)
					{
					lx = 0;
					mx = 1;
					nx = 0;
					ly = 1;
					my = 0;
					ny = 0;
					lz = 0;
					mz = 0;
					nz = 1;
					b = MainForm.NodeWidth[MainForm.SpringStartIndex[l]]/2.0;
					h = MainForm.NodeHeight[MainForm.SpringStartIndex[l]]/2.0;
					}
				else if(Math.Abs(MainForm.NodeZ[MainForm.SpringEndIndex[l]]-MainForm.NodeZ[MainForm.SpringStartIndex[l]])>0.000001)
					{
					lx = 0;
					mx = 0;
					nx = 1;
					ly = 1;
					my = 0;
					ny = 0;
					lz = 0;
					mz = 1;
					nz = 0;
					b = MainForm.NodeWidth[MainForm.SpringStartIndex[l]]/2.0;
					h = MainForm.NodeHeight[MainForm.SpringStartIndex[l]]/2.0;
					}
				}
			else
				{
				// The trajectory frame is taken as stored, without the scaling to unit length done
				// for the main box.
				lx=MainForm.M_lx0[l];
				mx=MainForm.M_mx0[l];
				nx=MainForm.M_nx0[l];
				ly=MainForm.M_ly0[l];
				my=MainForm.M_my0[l];
				ny=MainForm.M_ny0[l];
				lz=MainForm.M_lz0[l];
				mz=MainForm.M_mz0[l];
				nz=MainForm.M_nz0[l];
				b=MainForm.NodeWidth[MainForm.SpringStartIndex[l]]/2.0;
				h=MainForm.NodeHeight[MainForm.SpringStartIndex[l]]/2.0;
				}
			// Box at the M_x, M_y, M_z node positions in the 0.3-alpha wall colour, with the same
			// six faces as the main member box.
			if(MainForm.traj!=0 && wallstat1.on_off.Initialpos)//Draw Initial Position
				{
				GL.PolygonMode(MaterialFace.Front,PolygonMode.Fill);
				GL.PolygonMode(MaterialFace.Back,PolygonMode.Fill);
				GL.PolygonOffset(1.0f, 1.0f);
				GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
				GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
				GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_wall2);
				GL.Begin(BeginMode.Quads);
				GL.Normal3(lx, mx, nx);
				GL.Vertex3(MainForm.M_x[MainForm.SpringEndIndex[l]]+b*ly+h*lz,  MainForm.M_y[MainForm.SpringEndIndex[l]]+b*my+h*mz,  MainForm.M_z[MainForm.SpringEndIndex[l]]+b*ny+h*nz);//1
				GL.Vertex3(MainForm.M_x[MainForm.SpringEndIndex[l]]+b*ly-h*lz,  MainForm.M_y[MainForm.SpringEndIndex[l]]+b*my-h*mz,  MainForm.M_z[MainForm.SpringEndIndex[l]]+b*ny-h*nz);
				GL.Vertex3(MainForm.M_x[MainForm.SpringEndIndex[l]]-b*ly-h*lz,  MainForm.M_y[MainForm.SpringEndIndex[l]]-b*my-h*mz,  MainForm.M_z[MainForm.SpringEndIndex[l]]-b*ny-h*nz);
				GL.Vertex3(MainForm.M_x[MainForm.SpringEndIndex[l]]-b*ly+h*lz,  MainForm.M_y[MainForm.SpringEndIndex[l]]-b*my+h*mz,  MainForm.M_z[MainForm.SpringEndIndex[l]]-b*ny+h*nz);
				GL.Normal3(-lx, -mx, -nx);
				GL.Vertex3(MainForm.M_x[MainForm.SpringStartIndex[l]]+b*ly+h*lz,  MainForm.M_y[MainForm.SpringStartIndex[l]]+b*my+h*mz,  MainForm.M_z[MainForm.SpringStartIndex[l]]+b*ny+h*nz);
				GL.Vertex3(MainForm.M_x[MainForm.SpringStartIndex[l]]+b*ly-h*lz,  MainForm.M_y[MainForm.SpringStartIndex[l]]+b*my-h*mz,  MainForm.M_z[MainForm.SpringStartIndex[l]]+b*ny-h*nz);
				GL.Vertex3(MainForm.M_x[MainForm.SpringStartIndex[l]]-b*ly-h*lz,  MainForm.M_y[MainForm.SpringStartIndex[l]]-b*my-h*mz,  MainForm.M_z[MainForm.SpringStartIndex[l]]-b*ny-h*nz);
				GL.Vertex3(MainForm.M_x[MainForm.SpringStartIndex[l]]-b*ly+h*lz,  MainForm.M_y[MainForm.SpringStartIndex[l]]-b*my+h*mz,  MainForm.M_z[MainForm.SpringStartIndex[l]]-b*ny+h*nz);
				GL.Normal3(ly, my, ny);
				GL.Vertex3(MainForm.M_x[MainForm.SpringEndIndex[l]]+b*ly+h*lz,  MainForm.M_y[MainForm.SpringEndIndex[l]]+b*my+h*mz,  MainForm.M_z[MainForm.SpringEndIndex[l]]+b*ny+h*nz);//1
				GL.Vertex3(MainForm.M_x[MainForm.SpringEndIndex[l]]+b*ly-h*lz,  MainForm.M_y[MainForm.SpringEndIndex[l]]+b*my-h*mz,  MainForm.M_z[MainForm.SpringEndIndex[l]]+b*ny-h*nz);
				GL.Vertex3(MainForm.M_x[MainForm.SpringStartIndex[l]]+b*ly-h*lz,  MainForm.M_y[MainForm.SpringStartIndex[l]]+b*my-h*mz,  MainForm.M_z[MainForm.SpringStartIndex[l]]+b*ny-h*nz);
				GL.Vertex3(MainForm.M_x[MainForm.SpringStartIndex[l]]+b*ly+h*lz,  MainForm.M_y[MainForm.SpringStartIndex[l]]+b*my+h*mz,  MainForm.M_z[MainForm.SpringStartIndex[l]]+b*ny+h*nz);
				GL.Normal3(-ly, -my, -ny);
				GL.Vertex3(MainForm.M_x[MainForm.SpringEndIndex[l]]-b*ly-h*lz,  MainForm.M_y[MainForm.SpringEndIndex[l]]-b*my-h*mz,  MainForm.M_z[MainForm.SpringEndIndex[l]]-b*ny-h*nz);//1
				GL.Vertex3(MainForm.M_x[MainForm.SpringEndIndex[l]]-b*ly+h*lz,  MainForm.M_y[MainForm.SpringEndIndex[l]]-b*my+h*mz,  MainForm.M_z[MainForm.SpringEndIndex[l]]-b*ny+h*nz);
				GL.Vertex3(MainForm.M_x[MainForm.SpringStartIndex[l]]-b*ly+h*lz,  MainForm.M_y[MainForm.SpringStartIndex[l]]-b*my+h*mz,  MainForm.M_z[MainForm.SpringStartIndex[l]]-b*ny+h*nz);
				GL.Vertex3(MainForm.M_x[MainForm.SpringStartIndex[l]]-b*ly-h*lz,  MainForm.M_y[MainForm.SpringStartIndex[l]]-b*my-h*mz,  MainForm.M_z[MainForm.SpringStartIndex[l]]-b*ny-h*nz);
				GL.Normal3(lz, mz, nz);
				GL.Vertex3(MainForm.M_x[MainForm.SpringEndIndex[l]]+b*ly+h*lz,  MainForm.M_y[MainForm.SpringEndIndex[l]]+b*my+h*mz,  MainForm.M_z[MainForm.SpringEndIndex[l]]+b*ny+h*nz);//1
				GL.Vertex3(MainForm.M_x[MainForm.SpringEndIndex[l]]-b*ly+h*lz,  MainForm.M_y[MainForm.SpringEndIndex[l]]-b*my+h*mz,  MainForm.M_z[MainForm.SpringEndIndex[l]]-b*ny+h*nz);
				GL.Vertex3(MainForm.M_x[MainForm.SpringStartIndex[l]]-b*ly+h*lz,  MainForm.M_y[MainForm.SpringStartIndex[l]]-b*my+h*mz,  MainForm.M_z[MainForm.SpringStartIndex[l]]-b*ny+h*nz);
				GL.Vertex3(MainForm.M_x[MainForm.SpringStartIndex[l]]+b*ly+h*lz,  MainForm.M_y[MainForm.SpringStartIndex[l]]+b*my+h*mz,  MainForm.M_z[MainForm.SpringStartIndex[l]]+b*ny+h*nz);
				GL.Normal3(-lz, -mz, -nz);
				GL.Vertex3(MainForm.M_x[MainForm.SpringEndIndex[l]]+b*ly-h*lz,  MainForm.M_y[MainForm.SpringEndIndex[l]]+b*my-h*mz,  MainForm.M_z[MainForm.SpringEndIndex[l]]+b*ny-h*nz);//1
				GL.Vertex3(MainForm.M_x[MainForm.SpringEndIndex[l]]-b*ly-h*lz,  MainForm.M_y[MainForm.SpringEndIndex[l]]-b*my-h*mz,  MainForm.M_z[MainForm.SpringEndIndex[l]]-b*ny-h*nz);
				GL.Vertex3(MainForm.M_x[MainForm.SpringStartIndex[l]]-b*ly-h*lz,  MainForm.M_y[MainForm.SpringStartIndex[l]]-b*my-h*mz,  MainForm.M_z[MainForm.SpringStartIndex[l]]-b*ny-h*nz);
				GL.Vertex3(MainForm.M_x[MainForm.SpringStartIndex[l]]+b*ly-h*lz,  MainForm.M_y[MainForm.SpringStartIndex[l]]+b*my-h*mz,  MainForm.M_z[MainForm.SpringStartIndex[l]]+b*ny-h*nz);
				GL.End();
				}
			}
		}//部材数kループ
			
		
		
		// For each node whose TrajZ[l,0] lies between 0.115 and 0.215, a blue 0.4 by 0.4 column is
		// drawn from the ground height GlobalZ[0] up to the node.
		if(MainForm.traj!=0 && wallstat1.on_off.JumpUp)//ジャンプ前
			{
					for(l=1 ; l<=MainForm.EleInc;l++)
						{
						if(MainForm.TrajZ[l,0]>0.115 && MainForm.TrajZ[l,0]<0.115+0.1)//あたり判定
							{
							lx = 0;
							mx = 0;
							nx = 1;
							
							ly = 1;
							my = 0;
							ny = 0;
							lz = 0;
							mz = 1;
							nz = 0;
							// b and h are half widths here, 0.2 each.
							b = 0.2;
							h = 0.2;
							double z0=MainForm.NodeZ[l];	//lowered for the box alone: put back after it, or each frame lowers the model again
							if(wallstat1.on_off.Relative==false)//絶対座標ではない場合
								{
								// Example: GlobalZ[0] = 0.5, multi2 = 2 and NodeZ = 1.0 give 1.0 -
								// 0.5 + 0.25 = 0.75; after lowering by 0.0675 the top face is at
								// 0.6825 * 2 = 1.365.
								MainForm.NodeZ[l]=MainForm.NodeZ[l]-MainForm.GlobalZ[0]+MainForm.GlobalZ[0]/wallstat1.on_off.multi2;
								}
							GL.PolygonMode(MaterialFace.Front,PolygonMode.Fill);
							GL.PolygonMode(MaterialFace.Back,PolygonMode.Fill);
							GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
							GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_blue_opaque);
							GL.Begin(BeginMode.Quads);
							// The column top sits 0.0675 below the node before scaling by multi2.
							MainForm.NodeZ[l]-=0.0675;
							GL.Normal3(lx, mx, nx);//天面
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]-h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);//1
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]+h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]+h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]-h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);
							GL.Normal3(-lx, -mx, -nx);
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]-h,  MainForm.GlobalZ[0]);
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]+h,  MainForm.GlobalZ[0]);
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]+h,  MainForm.GlobalZ[0]);
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]-h,  MainForm.GlobalZ[0]);
							GL.Normal3(ly, my, ny);
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]-h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);//1
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]-h,  MainForm.GlobalZ[0]);
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]+h,  MainForm.GlobalZ[0]);
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]+h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);
							GL.Normal3(-ly, -my, -ny);
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]-h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);//1
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]-h,  MainForm.GlobalZ[0]);
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]+h,  MainForm.GlobalZ[0]);
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]+h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);
							GL.Normal3(lz, mz, nz);
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]+h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);//1
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]+h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]+h,  MainForm.GlobalZ[0]);
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]+h,  MainForm.GlobalZ[0]);
							GL.Normal3(-lz, -mz, -nz);
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]-h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);//1
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]-h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]-h,  MainForm.GlobalZ[0]);
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]-h,  MainForm.GlobalZ[0]);
							GL.End();
							//wireframe
							GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_line);//TRACING POSITION COLOR
							GL.LineWidth(1.5f);
							// Lines mode pairs successive vertices, so each group of four corners
							// gives two separate edges.
							GL.Begin(BeginMode.Lines);
							GL.Normal3(lx, mx, nx);
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]-h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);//1
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]+h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]+h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]-h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);
							GL.Normal3(-lx, -mx, -nx);
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]-h,  MainForm.GlobalZ[0]);
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]+h,  MainForm.GlobalZ[0]);
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]+h,  MainForm.GlobalZ[0]);
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]-h,  MainForm.GlobalZ[0]);
							GL.Normal3(ly, my, ny);
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]-h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);//1
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]-h,  MainForm.GlobalZ[0]);
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]+h,  MainForm.GlobalZ[0]);
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]+h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);
							GL.Normal3(-ly, -my, -ny);
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]-h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);//1
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]-h,  MainForm.GlobalZ[0]);
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]+h,  MainForm.GlobalZ[0]);
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]+h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);
							GL.Normal3(lz, mz, nz);
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]+h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);//1
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]+h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]+h,  MainForm.GlobalZ[0]);
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]+h,  MainForm.GlobalZ[0]);
							GL.Normal3(-lz, -mz, -nz);
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]-h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);//1
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]-h,  MainForm.NodeZ[l]*wallstat1.on_off.multi2);
							GL.Vertex3(MainForm.NodeX[l]+b,  MainForm.NodeY[l]-h,  MainForm.GlobalZ[0]);
							GL.Vertex3(MainForm.NodeX[l]-b,  MainForm.NodeY[l]-h,  MainForm.GlobalZ[0]);
							GL.End();
							MainForm.NodeZ[l]=z0;
						}
				}//Elements number loop
			}//Jump UP
			
			
			GL.Enable(EnableCap.LineSmooth);
			// Measurement display: each M_line pair joins two markers, and each of the M_max
			// markers gets a sphere 0.2 across. Positions are M plus GL start plus M0 offsets.
			if(MainForm.traj!=0 && Movie.Measure==true)
				{//line in each target to target2
				GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_broken);
				GL.LineWidth(4.0f);
					for(l=1;l< MainForm.M_line_max+1;l++)
						{
						GL.Begin(BeginMode.Lines);
						GL.Vertex3(MainForm.M_x[MainForm.M_line1[l]]+MainForm.GL_x_start+MainForm.M_x0[MainForm.M_line1[l]],MainForm.M_y[MainForm.M_line1[l]]+MainForm.GL_y_start+MainForm.M_y0[MainForm.M_line1[l]],MainForm.M_z[MainForm.M_line1[l]]+MainForm.GL_z_start+MainForm.M_z0[MainForm.M_line1[l]]);
						GL.Vertex3(MainForm.M_x[MainForm.M_line2[l]]+MainForm.GL_x_start+MainForm.M_x0[MainForm.M_line2[l]],MainForm.M_y[MainForm.M_line2[l]]+MainForm.GL_y_start+MainForm.M_y0[MainForm.M_line2[l]],MainForm.M_z[MainForm.M_line2[l]]+MainForm.GL_z_start+MainForm.M_z0[MainForm.M_line2[l]]);
						GL.End();
						}
				
				//Target Sphere				
						GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
						GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
						GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_broken);
						for(l=1;l< MainForm.M_max+1;l++)
							{
							GL.PushMatrix();
							GL.Translate(MainForm.M_x[l]+MainForm.GL_x_start+MainForm.M_x0[l],MainForm.M_y[l]+MainForm.GL_y_start+MainForm.M_y0[l],MainForm.M_z[l]+MainForm.GL_z_start+MainForm.M_z0[l]);
							
							GL.Scale(0.2f, 0.2f,0.2f);
							
							myglWireSphere(16);
							GL.PopMatrix();
							}
				}
			GL.Disable(EnableCap.LineSmooth);
			
			//wireframe
			GL.PolygonMode(MaterialFace.Front,PolygonMode.Line);
			GL.PolygonMode(MaterialFace.Back,PolygonMode.Line);
			GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
			GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
			
			GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_gray);
			GL.LineWidth(1.0f);
			
			// Ground extents over 1000 are replaced by 10 before the grid is sized.
			if(MainForm.tMax_x>1000)
				MainForm.tMax_x=10.0;
			if(MainForm.tMax_y>1000)
				MainForm.tMax_y=10.0;
			
			// Ground grid of 0.455 cells at height GlobalZ[0]. With both mesh counts at 30, the
			// grid is sized from tMax: tMax_x = 10 gives (int)21.97 + 8 = 29, so cells i = 1 to
			// 28. The first cell starts at GlobalX[0] - 1.82 + 0.455, which is 1.365 before the
			// origin.
			if(wallstat1.on_off.mesh_x==30 && wallstat1.on_off.mesh_y==30)		//ぴったりなX方向メッシュ数、Y方向メッシュ数は1440,2569
				{
				for(i=1;i< (int)(MainForm.tMax_x/0.455)+8;i++)
					{
					for(j=1;j< (int)(MainForm.tMax_y/0.455)+8 ;j++)
						{//y
						GL.Begin(BeginMode.Quads);
						GL.Vertex3(MainForm.GlobalX[0]-1.82+i*(0.455),MainForm.GlobalY[0]-1.82+j*(0.455),MainForm.GlobalZ[0]);
						GL.Vertex3(MainForm.GlobalX[0]-1.82+(0.455)+i*(0.455),MainForm.GlobalY[0]-1.82+j*(0.455),MainForm.GlobalZ[0]);
						GL.Vertex3(MainForm.GlobalX[0]-1.82+(0.455)+i*(0.455),MainForm.GlobalY[0]-1.82+(0.455)+j*(0.455),MainForm.GlobalZ[0]);
						GL.Vertex3(MainForm.GlobalX[0]-1.82+i*(0.455),MainForm.GlobalY[0]-1.82+(0.455)+j*(0.455),MainForm.GlobalZ[0]);
						GL.End();
						}
					}
				}
			else
				{
				// Otherwise mesh_x by mesh_y cells from the same start point.
				for(i=1;i< wallstat1.on_off.mesh_x+1;i++)
					{
					for(j=1;j< wallstat1.on_off.mesh_y+1 ;j++)
						{
						GL.Begin(BeginMode.Quads);
						GL.Vertex3(MainForm.GlobalX[0]-1.82+i*(0.455),MainForm.GlobalY[0]-1.82+j*(0.455),MainForm.GlobalZ[0]);
						GL.Vertex3(MainForm.GlobalX[0]-1.82+(0.455)+i*(0.455),MainForm.GlobalY[0]-1.82+j*(0.455),MainForm.GlobalZ[0]);
						GL.Vertex3(MainForm.GlobalX[0]-1.82+(0.455)+i*(0.455),MainForm.GlobalY[0]-1.82+(0.455)+j*(0.455),MainForm.GlobalZ[0]);
						GL.Vertex3(MainForm.GlobalX[0]-1.82+i*(0.455),MainForm.GlobalY[0]-1.82+(0.455)+j*(0.455),MainForm.GlobalZ[0]);
						GL.End();
						}
					}
				}
			
			
			
			
			// Node force arrows: a line from each node along its NodeForce vector scaled by multi.
			if(wallstat1.on_off.ShowForce==true)	//外力図を示す
				{
				for(l=1;l<=MainForm.EleInc;l++)
					{
					GL.PolygonMode(MaterialFace.Front,PolygonMode.Line);
					GL.PolygonMode(MaterialFace.Back,PolygonMode.Line);
					GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_red_trans);
					GL.LineWidth(1.0f);
	
					GL.Begin(BeginMode.Lines);
					GL.Vertex3(MainForm.NodeX[l], MainForm.NodeY[l], MainForm.NodeZ[l]);
					GL.Vertex3(MainForm.NodeX[l]+MainForm.NodeForceX[l]*wallstat1.on_off.multi, MainForm.NodeY[l]+MainForm.NodeForceY[l]*wallstat1.on_off.multi, MainForm.NodeZ[l]+MainForm.NodeForceZ[l]*wallstat1.on_off.multi);
					GL.End();
					}
			}
			
		
		
		// Roofs. With Texture on, each roof i becomes a textured four-corner mesh; otherwise it is
		// an untextured polygon plus a grey outline.
		if(wallstat1.on_off.Roof)
			{
			if(wallstat1.on_off.Texture)
				{
				GL.PolygonMode(MaterialFace.Front,PolygonMode.Fill);
				GL.PolygonMode(MaterialFace.Back,PolygonMode.Fill);
				GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
				GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
				// Runs to roof_N + 1; the last pass draws the all-zero quad with white.png.
				for(i=1;i<MainForm.roof_N+2;i++)
					{//at roof, element division
					// A corner id of 0 points at node 0. Node 0 is set to the ground origin
					// GlobalX[0] and so on, with GL start as its initial position, so its
					// displacement is the ground's offset from its start. This writes node 0 in
					// MainForm's arrays.
					if(MainForm.roof_EleID[i,0]==0)
						{
						MainForm.NodeX[MainForm.roof_EleID[i,0]]=MainForm.GlobalX[0];
						MainForm.NodeY[MainForm.roof_EleID[i,0]]=MainForm.GlobalY[0];
						MainForm.NodeZ[MainForm.roof_EleID[i,0]]=MainForm.GlobalZ[0];
						MainForm.InitNodeX[MainForm.roof_EleID[i,0]]=MainForm.GL_x_start;
						MainForm.InitNodeY[MainForm.roof_EleID[i,0]]=MainForm.GL_y_start;
						MainForm.InitNodeZ[MainForm.roof_EleID[i,0]]=MainForm.GL_z_start;
						}
					if(MainForm.roof_EleID[i,1]==0)
						{
						MainForm.NodeX[MainForm.roof_EleID[i,1]]=MainForm.GlobalX[0];
						MainForm.NodeY[MainForm.roof_EleID[i,1]]=MainForm.GlobalY[0];
						MainForm.NodeZ[MainForm.roof_EleID[i,1]]=MainForm.GlobalZ[0];
						MainForm.InitNodeX[MainForm.roof_EleID[i,1]]=MainForm.GL_x_start;
						MainForm.InitNodeY[MainForm.roof_EleID[i,1]]=MainForm.GL_y_start;
						MainForm.InitNodeZ[MainForm.roof_EleID[i,1]]=MainForm.GL_z_start;
						}
					if(MainForm.roof_EleID[i,2]==0)
						{
						MainForm.NodeX[MainForm.roof_EleID[i,2]]=MainForm.GlobalX[0];
						MainForm.NodeY[MainForm.roof_EleID[i,2]]=MainForm.GlobalY[0];
						MainForm.NodeZ[MainForm.roof_EleID[i,2]]=MainForm.GlobalZ[0];
						MainForm.InitNodeX[MainForm.roof_EleID[i,2]]=MainForm.GL_x_start;
						MainForm.InitNodeY[MainForm.roof_EleID[i,2]]=MainForm.GL_y_start;
						MainForm.InitNodeZ[MainForm.roof_EleID[i,2]]=MainForm.GL_z_start;
						}
					if(MainForm.roof_EleID[i,3]==0)
						{
						MainForm.NodeX[MainForm.roof_EleID[i,3]]=MainForm.GlobalX[0];
						MainForm.NodeY[MainForm.roof_EleID[i,3]]=MainForm.GlobalY[0];
						MainForm.NodeZ[MainForm.roof_EleID[i,3]]=MainForm.GlobalZ[0];
						MainForm.InitNodeX[MainForm.roof_EleID[i,3]]=MainForm.GL_x_start;
						MainForm.InitNodeY[MainForm.roof_EleID[i,3]]=MainForm.GL_y_start;
						MainForm.InitNodeZ[MainForm.roof_EleID[i,3]]=MainForm.GL_z_start;
						}
					
					double x_a,y_a,z_a,x_b,y_b,z_b,x_c,y_c,z_c,x_d,y_d,z_d;
					
					//add zero element
					if(i==MainForm.roof_N+1)
						{
						x_a=0;y_a=0;z_a=0;
						x_b=0;y_b=0;z_b=0;
						x_c=0;y_c=0;z_c=0;
						x_d=0;y_d=0;z_d=0;
						}
					else
						{
						// Corner = stored roof position plus the mean displacement of nodes
						// roof_EleID and roof_EleID2; if one moved +0.02 in X and the other +0.04,
						// the corner moves +0.03.
						x_a=MainForm.roof_x[i,0]+(MainForm.NodeX[MainForm.roof_EleID[i,0]]-MainForm.InitNodeX[MainForm.roof_EleID[i,0]]+(MainForm.NodeX[MainForm.roof_EleID2[i,0]]-MainForm.InitNodeX[MainForm.roof_EleID2[i,0]]))/2.0;
						y_a=MainForm.roof_y[i,0]+(MainForm.NodeY[MainForm.roof_EleID[i,0]]-MainForm.InitNodeY[MainForm.roof_EleID[i,0]]+(MainForm.NodeY[MainForm.roof_EleID2[i,0]]-MainForm.InitNodeY[MainForm.roof_EleID2[i,0]]))/2.0;
						z_a=MainForm.roof_z[i,0]+(MainForm.NodeZ[MainForm.roof_EleID[i,0]]-MainForm.InitNodeZ[MainForm.roof_EleID[i,0]]+(MainForm.NodeZ[MainForm.roof_EleID2[i,0]]-MainForm.InitNodeZ[MainForm.roof_EleID2[i,0]]))/2.0;
						
						x_b=MainForm.roof_x[i,1]+(MainForm.NodeX[MainForm.roof_EleID[i,1]]-MainForm.InitNodeX[MainForm.roof_EleID[i,1]]+(MainForm.NodeX[MainForm.roof_EleID2[i,1]]-MainForm.InitNodeX[MainForm.roof_EleID2[i,1]]))/2.0;
						y_b=MainForm.roof_y[i,1]+(MainForm.NodeY[MainForm.roof_EleID[i,1]]-MainForm.InitNodeY[MainForm.roof_EleID[i,1]]+(MainForm.NodeY[MainForm.roof_EleID2[i,1]]-MainForm.InitNodeY[MainForm.roof_EleID2[i,1]]))/2.0;
						z_b=MainForm.roof_z[i,1]+(MainForm.NodeZ[MainForm.roof_EleID[i,1]]-MainForm.InitNodeZ[MainForm.roof_EleID[i,1]]+(MainForm.NodeZ[MainForm.roof_EleID2[i,1]]-MainForm.InitNodeZ[MainForm.roof_EleID2[i,1]]))/2.0;
						
						x_c=MainForm.roof_x[i,2]+(MainForm.NodeX[MainForm.roof_EleID[i,2]]-MainForm.InitNodeX[MainForm.roof_EleID[i,2]]+(MainForm.NodeX[MainForm.roof_EleID2[i,2]]-MainForm.InitNodeX[MainForm.roof_EleID2[i,2]]))/2.0;
						y_c=MainForm.roof_y[i,2]+(MainForm.NodeY[MainForm.roof_EleID[i,2]]-MainForm.InitNodeY[MainForm.roof_EleID[i,2]]+(MainForm.NodeY[MainForm.roof_EleID2[i,2]]-MainForm.InitNodeY[MainForm.roof_EleID2[i,2]]))/2.0;
						z_c=MainForm.roof_z[i,2]+(MainForm.NodeZ[MainForm.roof_EleID[i,2]]-MainForm.InitNodeZ[MainForm.roof_EleID[i,2]]+(MainForm.NodeZ[MainForm.roof_EleID2[i,2]]-MainForm.InitNodeZ[MainForm.roof_EleID2[i,2]]))/2.0;
						
						x_d=MainForm.roof_x[i,3]+(MainForm.NodeX[MainForm.roof_EleID[i,3]]-MainForm.InitNodeX[MainForm.roof_EleID[i,3]]+(MainForm.NodeX[MainForm.roof_EleID2[i,3]]-MainForm.InitNodeX[MainForm.roof_EleID2[i,3]]))/2.0;
						y_d=MainForm.roof_y[i,3]+(MainForm.NodeY[MainForm.roof_EleID[i,3]]-MainForm.InitNodeY[MainForm.roof_EleID[i,3]]+(MainForm.NodeY[MainForm.roof_EleID2[i,3]]-MainForm.InitNodeY[MainForm.roof_EleID2[i,3]]))/2.0;
						z_d=MainForm.roof_z[i,3]+(MainForm.NodeZ[MainForm.roof_EleID[i,3]]-MainForm.InitNodeZ[MainForm.roof_EleID[i,3]]+(MainForm.NodeZ[MainForm.roof_EleID2[i,3]]-MainForm.InitNodeZ[MainForm.roof_EleID2[i,3]]))/2.0;
						}
					
						// A new mesh, material and primitive for every roof on every frame. The
						// material is given the file name from roof_file, and the mesh is disposed
						// right after drawing.
						quad = new GLSharp.Mesh();
						quad.Vertexes.Add(new float[] { (float)x_a,(float)y_a,(float)z_a});
						quad.Vertexes.Add(new float[] { (float)x_b,(float)y_b,(float)z_b });
						quad.Vertexes.Add(new float[] { (float)x_c,(float)y_c,(float)z_c });
						quad.Vertexes.Add(new float[] { (float)x_d,(float)y_d,(float)z_d });
						var primitive = new GLSharp.Primitive ();
						
						if(i==MainForm.roof_N+1)
							{
							roofMaterial[i] = new Material("texture sample", System.Drawing.Color.White, 1.0f ,"white.png",false);
							}
						else
							{
							roofMaterial[i] = new Material("texture sample", System.Drawing.Color.White, 1.0f ,MainForm.roof_file[i],false);
							}
						
						quad.Materials.Add (roofMaterial[i]);
						primitive.material = quad.Materials.IndexOf (roofMaterial[i]);
						
						primitive.vertexIndex = new int[] {0, 1, 2, 3};
						// Texture coordinates map corners a, b, c, d to the texture's four corners
						// in order, so the image fills the quad once.
						primitive.uv = new float[][] {     new float[]{0.000f, 0.0000f},
							new float[]{1.0000f, 0.000f},
							new float[]{1.0000f, 1.0000f},
							new float[]{0.000f, 1.0000f} };
						quad.Primitives.Add (primitive);
						// Normals are generated from the four vertices before drawing.
						quad.GenNormals ();//setting normals
						
						quad.Draw (renderingParams);
						quad.Dispose ();
						}
					}
				
				else
					{
					GL.PolygonMode(MaterialFace.Front,PolygonMode.Fill);
					GL.PolygonMode(MaterialFace.Back,PolygonMode.Fill);
					GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
					GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
					GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_roof);
					// Roof polygons of roof_number[i] corners. When the first corner id is 0, the
					// whole roof is offset by the ground origin; otherwise each corner moves by
					// the displacement of its own node.
					for(i=1;i<MainForm.roof_N+1;i++)
						{
						GL.Begin(BeginMode.Polygon);
						GL.Normal3(0,0,1);//天面
						for(j=0;j<MainForm.roof_number[i];j++)
							{
							if(MainForm.roof_EleID[i,0]==0)
								GL.Vertex3(MainForm.roof_x[i,j]+MainForm.GlobalX[0],  MainForm.roof_y[i,j]+MainForm.GlobalY[0],  MainForm.roof_z[i,j]+MainForm.GlobalZ[0]);//1
							else
								GL.Vertex3(MainForm.roof_x[i,j]+(MainForm.NodeX[MainForm.roof_EleID[i,j]]-MainForm.InitNodeX[MainForm.roof_EleID[i,j]]),  MainForm.roof_y[i,j]+(MainForm.NodeY[MainForm.roof_EleID[i,j]]-MainForm.InitNodeY[MainForm.roof_EleID[i,j]]),  MainForm.roof_z[i,j]+(MainForm.NodeZ[MainForm.roof_EleID[i,j]]-MainForm.InitNodeZ[MainForm.roof_EleID[i,j]]));//1
							}
						GL.End();
						}
					
					//wireframe
					GL.PolygonMode(MaterialFace.Front,PolygonMode.Line);
					GL.PolygonMode(MaterialFace.Back,PolygonMode.Line);
					GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
					GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
					
					GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_gray);
					GL.LineWidth(1.0f);
					
					
					// The same polygons drawn again with polygon mode Line, giving grey outlines.
					for(i=1;i<MainForm.roof_N+1;i++)
						{
						GL.Begin(BeginMode.Polygon);
						GL.Normal3(0,0,1);//天面
						for(j=0;j<MainForm.roof_number[i];j++)
							{
							if(MainForm.roof_EleID[i,0]==0)
								GL.Vertex3(MainForm.roof_x[i,j]+MainForm.GlobalX[0],  MainForm.roof_y[i,j]+MainForm.GlobalY[0],  MainForm.roof_z[i,j]+MainForm.GlobalZ[0]);//1
							else
								GL.Vertex3(MainForm.roof_x[i,j]+(MainForm.NodeX[MainForm.roof_EleID[i,j]]-MainForm.InitNodeX[MainForm.roof_EleID[i,j]]),  MainForm.roof_y[i,j]+(MainForm.NodeY[MainForm.roof_EleID[i,j]]-MainForm.InitNodeY[MainForm.roof_EleID[i,j]]),  MainForm.roof_z[i,j]+(MainForm.NodeZ[MainForm.roof_EleID[i,j]]-MainForm.InitNodeZ[MainForm.roof_EleID[i,j]]));//1
							}
						GL.End();
						}
					}
			}
		}
		
		
		
		/// <summary>
		/// Viewport, scissor and frustum use the static window size, not the control's size. Left
		/// and right are -1 and 1, bottom and top follow aspectRatio, and the near and far
		/// distances come from Plotter.
		/// </summary>
		void InitGL()
			{
			GL.Viewport(0, 0, w_width, w_height);
			GL.Scissor(0, 0, w_width, w_height);
			GL.MatrixMode(MatrixMode.Projection);
			GL.LoadIdentity();
			aspectRatio=(double)w_height/w_width;
			GL.Frustum(-1,1, -aspectRatio,aspectRatio,Plotter.nearZ,Plotter.farZ);
			// Walk mode keeps the eye and places the target fov ahead along the angle direction;
			// orbit mode keeps the target and places the eye fov away. Example: fov 10, thetaC 0
			// and phaiC 0 put the eye at target + (10, 0, 0).
			if(Plotter.walk)
				{
				Plotter.cnt[0]=view[0]-Plotter.fov*Math.Cos(Plotter.thetaC)*Math.Cos(Plotter.phaiC);
				Plotter.cnt[1]=view[1]-Plotter.fov*Math.Sin(Plotter.thetaC)*Math.Cos(Plotter.phaiC);
				Plotter.cnt[2]=view[2]-Plotter.fov*Math.Sin(Plotter.phaiC);
				}
				else
				{
				view[0]=Plotter.cnt[0]+Plotter.fov*Math.Cos(Plotter.thetaC)*Math.Cos(Plotter.phaiC);
				view[1]=Plotter.cnt[1]+Plotter.fov*Math.Sin(Plotter.thetaC)*Math.Cos(Plotter.phaiC);
				view[2]=Plotter.cnt[2]+Plotter.fov*Math.Sin(Plotter.phaiC);
				}
			
			
			// Up vector: with d = target minus eye, (-dx*dz, -dy*dz, dx*dx + dy*dy) has a zero dot
			// product with d, so it is at right angles to the view, and its Z part is never
			// negative, so +Z stays up on screen.
			UpVector[0]=-(Plotter.cnt[0]-view[0])*(Plotter.cnt[2]-view[2]);
			UpVector[1]=-(Plotter.cnt[1]-view[1])*(Plotter.cnt[2]-view[2]);
			UpVector[2]=(Plotter.cnt[0]-view[0])*(Plotter.cnt[0]-view[0])+(Plotter.cnt[1]-view[1])*(Plotter.cnt[1]-view[1]);
			norm =Math.Sqrt(UpVector[0]*UpVector[0]+UpVector[1]*UpVector[1]+UpVector[2]*UpVector[2]);
			
			// Scaled to unit length before it goes to the camera.
			for(int l=0; l<3; l++)UpVector[l] /= norm;
			cam.LookAt((float)view[0], (float)view[1], (float)view[2], (float)Plotter.cnt[0], (float)Plotter.cnt[1], (float)Plotter.cnt[2], (float)UpVector[0], (float)UpVector[1], (float)UpVector[2]);
			}
		
		void Draw2D()
			{
			// Time-history inset in the lower right of the screen, drawn only when more than two
			// steps were read.
			if(MainForm.Read_Nmax>2)
				{
				GL.Viewport(0, 0, w_width, w_height);
				GL.LoadIdentity();
				// Box from x 0.2 to 0.9 and y -0.95 to -0.65, with a midline at -0.8.
				GL.Begin(BeginMode.LineLoop);
				GL.Vertex2(0.2, -0.95);
				GL.Vertex2(0.9, -0.95);
				GL.Vertex2(0.9, -0.65);
				GL.Vertex2(0.2, -0.65);
				GL.End();
				
				GL.Begin(BeginMode.LineLoop);
				GL.Vertex2(0.2, -0.8);
				GL.Vertex2(0.9, -0.8);
				GL.End();
				
				// direction 1 plots GlobalX, otherwise GlobalY. Step j maps to x = 0.2 +
				// j/Read_Nmax*0.7, so with 100 steps, step 50 is at 0.55. Values map linearly,
				// with Gx2 at the bottom (-0.95) and Gx1 at the top (-0.65).
				if(MainForm.direction==1)
					{
					for(int j=1;j<MainForm.Read_Nmax;j++)
						{
						GL.Begin(BeginMode.LineLoop);
						GL.Vertex2(0.2+(double)j/MainForm.Read_Nmax*0.7, -0.95+(MainForm.GlobalX[j]-MainForm.Gx2)/(MainForm.Gx1-MainForm.Gx2)*0.30);
						GL.Vertex2(0.2+(double)(j+1)/MainForm.Read_Nmax*0.7, -0.95+(MainForm.GlobalX[j+1]-MainForm.Gx2)/(MainForm.Gx1-MainForm.Gx2)*0.30);
						GL.End();
						}
				
						}
						else
					{
					for(int j=1;j<MainForm.Read_Nmax;j++)
						{
						GL.Begin(BeginMode.LineLoop);
						GL.Vertex2(0.2+(double)j/MainForm.Read_Nmax*0.7, -0.95+(MainForm.GlobalY[j]-MainForm.Gy2)/(MainForm.Gy1-MainForm.Gy2)*0.30);
						GL.Vertex2(0.2+(double)(j+1)/MainForm.Read_Nmax*0.7, -0.95+(MainForm.GlobalY[j+1]-MainForm.Gy2)/(MainForm.Gy1-MainForm.Gy2)*0.30);
						GL.End();
						}
					
						}
				GL.Material(MaterialFace.Front, MaterialParameter.Diffuse, mat_diffuse_red);
				GL.Material(MaterialFace.Front, MaterialParameter.Specular, mat_specular);
				GL.Material(MaterialFace.Front, MaterialParameter.Shininess, mat_shininess);
				
				GL.LineWidth(2.0f);
				GL.Begin(BeginMode.LineLoop);
				// Red vertical bar at the current step now_j, using the same x mapping.
				GL.Vertex2(0.2+(double)MainForm.now_j/MainForm.Read_Nmax*0.7, -0.95);
				GL.Vertex2(0.2+(double)MainForm.now_j/MainForm.Read_Nmax*0.7, -0.65);
				GL.End();
				}//MainForm.Read_Nmax>2
			}
		
		/// <summary>
		/// Draws a wire sphere of diameter 1
		/// </summary>
		void myglWireSphere (int Nxy)
			{
			// Builds a latitude-longitude grid of radius 0.5 and draws each cell as a line loop;
			// callers scale it to set the diameter.
			int	i,j,Nnode;
			int[,] inod= new int[17,17];
			double	phai,m;
			float[,] posi = new float[10000,3];
			float[] a= new float[3],b= new float[3],c= new float[3],d= new float[3];

			// inod is 17 by 17, so more than 16 divisions are clamped to 16.
			if(Nxy>16)
				Nxy = 16;

			Nnode = Nxy;

			// Node index is i + (Nxy+1)*j; 16 divisions give 17 * 17 = 289 positions, well within
			// posi.
			for(i=0;i<=Nxy;i++)
				{
				for(j=0;j<=Nnode;j++)
					inod[i, j] = i+(Nxy+1)*j;
				}

			for(i = 0;i <= Nxy;i++)
				{
				// phai runs round the equator from 0 to 2 pi; m runs from the north pole at pi/2
				// down to the south pole.
				phai = 2.0*Math.PI*i/Nxy;
				
				for(j = 0;j <= Nnode;j ++)
					{
					m = Math.PI/2.0-Math.PI*j/Nnode;
					posi[inod[i, j],0] = (float)(0.5*Math.Cos(phai)*Math.Cos(m));
					posi[inod[i, j],1] = (float)(0.5*Math.Sin(phai)*Math.Cos(m));
					posi[inod[i, j],2] = (float)(0.5*Math.Sin(m));
					}
				}

			// One loop per cell, with corners a, b, c, d in order round the cell; 16 divisions
			// give 256 loops.
			for(i = 0;i < Nxy;i ++)
				{
				for(j = 0;j < Nnode;j ++)
					{
					a[0] = posi[inod[i, j],0];
					a[1] = posi[inod[i, j],1];
					a[2] = posi[inod[i, j],2];

					b[0] = posi[inod[i, j+1],0];
					b[1] = posi[inod[i, j+1],1];
					b[2] = posi[inod[i, j+1],2];

					c[0] = posi[inod[i+1, j+1],0];
					c[1] = posi[inod[i+1, j+1],1];
					c[2] = posi[inod[i+1, j+1],2];

					d[0] = posi[inod[i+1, j],0];
					d[1] = posi[inod[i+1, j],1];
					d[2] = posi[inod[i+1, j],2];
				GL.Begin(BeginMode.LineLoop);
				// Each normal is the vertex position, which points outward from the centre.
				GL.Normal3(a);
				GL.Vertex3(a);
				GL.Normal3(b);
				GL.Vertex3(b);
				GL.Normal3(c);
				GL.Vertex3(c);
				GL.Normal3(d);
				GL.Vertex3(d);
				GL.End();
					}
				}
			}
		
		}
	}
