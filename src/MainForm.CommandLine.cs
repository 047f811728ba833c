/*
 * Handles the main form's load by reading model and trajectory text files named by fields set
 * elsewhere, filling the shared per-element, per-spring and per-frame arrays, then opening a
 * viewer dialog. When args0 is "1", one comma-separated file is read: a header, one line per
 * element, one line per spring, and then repeated frames of motion; the Movie dialog is then
 * shown. When args0 is "2", a header block and the element and spring lines are read with no
 * frames, and Form1 is shown. Otherwise, when trj_number is positive, the first of several
 * trajectory files is read like mode "1", optionally limited to a frame range, and each further
 * file is added through input_func at its own offset. Each reading branch calls input.init_array
 * before filling the element and spring arrays, and closes this form once its dialog returns.
 */
namespace wallstat1
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Chooses a branch from args0 and trj_number. Element and spring arrays are indexed from 1
		/// to EleInc and SprInc. In the per-frame arrays, column 0 holds the initial state and
		/// columns 1 to 2000 hold frames read from the file.
		/// </summary>
		void mw_Load(object sender,System.EventArgs e)  
		{
			int i,j,k;
			string[] s={""};
			int ElementMax=0;
			int SpringMax=0;
			// d1, d2 and a are never changed in this method, so every rotate-and-shift expression
			// below reduces to the raw file value. With a = 0, cos a = 1 and sin a = 0, so a file
			// x of 2.5 and y of 4 stay 2.5 and 4.
			double d1=0.0;
			double d2=0.0;
			double a=0.0;
			System.IO.StreamReader sin;
			if(args0=="1")
			{
				i=0;
				j=0;

				// The file is read with Encoding.Default. ReadLine returns null at end of stream,
				// so an empty file throws at Split. The header must hold at least three fields:
				// element count, spring count and template text.
				sin =new System.IO.StreamReader(args1, System.Text.Encoding.Default);
				s=sin.ReadLine().Split(',');
				
				EleInc =int.Parse(s[0]);
				SprInc =int.Parse(s[1]);
                template = s[2];
				
				ElementMax=EleInc;
				SpringMax =SprInc;
				
				// Reserves 1000 spare slots beyond the counts. The loops below use indices 1
				// through EleInc and SprInc, so at least count + 1 slots are needed.
				input.init_array(ElementMax+1000,SpringMax+1000);
				
				
				// Each element line needs 39 fields, indices 0 to 38. Fields 0, 1 and 38 must
				// parse as integers and the rest as doubles, or Parse throws and the load stops.
				for(i=1;i<EleInc+1;i++)
				{
					s=sin.ReadLine().Split(',');
					UnitID[i]      =int.Parse(s[0]);
					MemberID[i]    =int.Parse(s[1]);
					NodeX[i]           =double.Parse(s[2])*System.Math.Cos(a)-double.Parse(s[3])*System.Math.Sin(a)+d1;
					NodeY[i]           =double.Parse(s[2])*System.Math.Sin(a)+double.Parse(s[3])*System.Math.Cos(a)+d2;
					NodeZ[i]           =double.Parse(s[4]);
					NodeDispX[i]          =double.Parse(s[5]);
					NodeDispY[i]          =double.Parse(s[6]);
					NodeDispZ[i]          =double.Parse(s[7]);
					NodeVelX[i]          =double.Parse(s[8]);
					NodeVelY[i]          =double.Parse(s[9]);
					NodeVelZ[i]          =double.Parse(s[10]);
					NodeForceX[i]          =double.Parse(s[11]);
					NodeForceY[i]          =double.Parse(s[12]);
					NodeForceZ[i]          =double.Parse(s[13]);
					tx[i]          =double.Parse(s[14]);
					ty[i]          =double.Parse(s[15]);
					tz[i]          =double.Parse(s[16]);
					dtx[i]         =double.Parse(s[17]);
					dty[i]         =double.Parse(s[18]);
					dtz[i]         =double.Parse(s[19]);
					vtx[i]         =double.Parse(s[20]);
					vty[i]         =double.Parse(s[21]);
					vtz[i]         =double.Parse(s[22]);
					mx[i]          =double.Parse(s[23]);
					my[i]          =double.Parse(s[24]);
					mz[i]          =double.Parse(s[25]);
					mg[i]          =double.Parse(s[26]);
					NodeWidth[i]           =double.Parse(s[27]);
					NodeHeight[i]           =double.Parse(s[28]);
					InitNodeX[i]          =double.Parse(s[29])*System.Math.Cos(a)-double.Parse(s[30])*System.Math.Sin(a)+d1;
					InitNodeY[i]          =double.Parse(s[29])*System.Math.Sin(a)+double.Parse(s[30])*System.Math.Cos(a)+d2;
					InitNodeZ[i]          =double.Parse(s[31]);
					ax0[i]         =double.Parse(s[32]);
					ay0[i]         =double.Parse(s[33]);
					az0[i]         =double.Parse(s[34]);
					atx0[i]        =double.Parse(s[35]);
					aty0[i]        =double.Parse(s[36]);
					atz0[i]        =double.Parse(s[37]);
					fric[i]        =int.Parse(s[38]);
					// Max keeps the largest value seen across both X and Z together, never Y. It
					// is not reset in this branch, so it also keeps whatever value it held before.
					if(Max<NodeX[i])Max=NodeX[i];
					if(Max<NodeZ[i])Max=NodeZ[i];

					// The tMax/tMin pair covers X and Y only, while Max_/Min_ covers all three
					// axes. In this branch neither set is reset first, so each widens whatever
					// range it already held.
					if(tMax_x<NodeX[i])tMax_x=(float)NodeX[i];
					if(tMax_y<NodeY[i])tMax_y=(float)NodeY[i];
					if(tMin_x>NodeX[i])tMin_x=(float)NodeX[i];
					if(tMin_y>NodeY[i])tMin_y=(float)NodeY[i];

					if(Max_x<NodeX[i])Max_x=(float)NodeX[i];
					if(Min_x>NodeX[i])Min_x=(float)NodeX[i];
					if(Max_y<NodeY[i])Max_y=(float)NodeY[i];
					if(Min_y>NodeY[i])Min_y=(float)NodeY[i];
					if(Max_z<NodeZ[i])Max_z=(float)NodeZ[i];
					if(Min_z>NodeZ[i])Min_z=(float)NodeZ[i];
				}
				
				// Each spring line needs 76 fields, indices 0 to 75, mixing integer flags and
				// doubles.
				for(i=1;i<SprInc+1;i++)
				{
					s=sin.ReadLine().Split(',');
					SpringStartIndex[i]	  =int.Parse(s[0]);
					SpringEndIndex[i]	  =int.Parse(s[1]);
					ParmID[i]	  =int.Parse(s[2]);
					SpringType[i]	  =int.Parse(s[3]);
					SpringBreakFlag[i]	  =int.Parse(s[4]);
					SpringTime[i]	  =double.Parse(s[5]);
					SpringMaxRatio[i]	  =double.Parse(s[6]);
					p1[i]	  =int.Parse(s[7]);
					p2[i]	  =int.Parse(s[8]);
					SpringUnMax[i]	  =double.Parse(s[9]);
					SpringUnMin[i]	  =double.Parse(s[10]);
					SpringEnMax[i]	  =double.Parse(s[11]);
					SpringFnForce[i]	  =double.Parse(s[12]);
					D0[i]	  =double.Parse(s[13]);
					SpringFlag[i]	  =int.Parse(s[14]);
					unMax[i]	  =double.Parse(s[15]);
					unMin[i]	  =double.Parse(s[16]);
					enMax[i]	  =double.Parse(s[17]);
					enMin[i]	  =double.Parse(s[18]);
					// These direction components are read here but are replaced after the frame
					// loop by the values from frame 1.
					lx0[i]	  =double.Parse(s[19])*System.Math.Cos(a)-double.Parse(s[20])*System.Math.Sin(a);
					mx0[i]	  =double.Parse(s[19])*System.Math.Sin(a)+double.Parse(s[20])*System.Math.Cos(a);
					nx0[i]	  =double.Parse(s[21]);
					ly0[i]	  =double.Parse(s[22])*System.Math.Cos(a)-double.Parse(s[23])*System.Math.Sin(a);
					my0[i]	  =double.Parse(s[22])*System.Math.Sin(a)+double.Parse(s[23])*System.Math.Cos(a);
					ny0[i]	  =double.Parse(s[24]);
					lz0[i]	  =double.Parse(s[25])*System.Math.Cos(a)-double.Parse(s[23])*System.Math.Sin(a);
					mz0[i]	  =double.Parse(s[25])*System.Math.Sin(a)+double.Parse(s[23])*System.Math.Cos(a);
					nz0[i]	  =double.Parse(s[27]);
					px1[i]	  =double.Parse(s[28]);
					px2[i]	  =double.Parse(s[29]);
					py1[i]	  =double.Parse(s[30]);
					py2[i]	  =double.Parse(s[31]);
					pz1[i]	  =double.Parse(s[32]);
					pz2[i]	  =double.Parse(s[33]);
					mx1[i]	  =double.Parse(s[34]);
					mx2[i]	  =double.Parse(s[35]);
					my1[i]	  =double.Parse(s[36]);
					my2[i]	  =double.Parse(s[37]);
					mz1[i]	  =double.Parse(s[38]);
					mz2[i]	  =double.Parse(s[39]);
					u1[i]	  =double.Parse(s[40]);
					u2[i]	  =double.Parse(s[41]);
					v1[i]	  =double.Parse(s[42]);
					v2[i]	  =double.Parse(s[43]);
					w1[i]	  =double.Parse(s[44]);
					w2[i]	  =double.Parse(s[45]);
					tx1[i]	  =double.Parse(s[46]);
					tx2[i]	  =double.Parse(s[47]);
					ty1[i]	  =double.Parse(s[48]);
					ty2[i]	  =double.Parse(s[49]);
					tz1[i]	  =double.Parse(s[50]);
					tz2[i]	  =double.Parse(s[51]);
					ry1[i]	  =double.Parse(s[52]);
					ry2[i]	  =double.Parse(s[53]);
					rz1[i]	  =double.Parse(s[54]);
					rz2[i]	  =double.Parse(s[55]);
					pf_y1[i]  =int.Parse(s[56]);
					pf_y2[i]  =int.Parse(s[57]);
					pf_z1[i]  =int.Parse(s[58]);
					pf_z2[i]  =int.Parse(s[59]);
					mf_y1[i]  =int.Parse(s[60]);
					mf_y2[i]  =int.Parse(s[61]);
					mf_z1[i]  =int.Parse(s[62]);
					mf_z2[i]  =int.Parse(s[63]);
					down_y1[i]=int.Parse(s[64]);
					down_y2[i]=int.Parse(s[65]);
					down_z1[i]=int.Parse(s[66]);
					down_z2[i]=int.Parse(s[67]);
					Mpy1_max[i]=double.Parse(s[68]);
					Mpy1_min[i]=double.Parse(s[69]);
					Mpy2_max[i]=double.Parse(s[70]);
					Mpy2_min[i]=double.Parse(s[71]);
					Mpz1_max[i]=double.Parse(s[72]);
					Mpz1_min[i]=double.Parse(s[73]);
					Mpz2_max[i]=double.Parse(s[74]);
					Mpz2_min[i]=double.Parse(s[75]);
					// br1 and br2 are set to 5000 for every spring, whatever the file says.
					br1[i]=5000;
					br2[i]=5000;
				}

				// Per-frame arrays hold 2001 columns: column 0 for the initial state and up to
				// 2000 frames at 1 through 2000.
				GlobalX=new double[2001];
				GlobalY=new double[2001];
				GlobalZ=new double[2001];
				
				// Rows are sized with the same 1000-slot margin passed to init_array, so element
				// index j stays inside both.
				TrajX=new float[ElementMax+1000,2001];
				TrajY=new float[ElementMax+1000,2001];
				TrajZ=new float[ElementMax+1000,2001];
				TrajForceX=new float[ElementMax+1000,2001];
				TrajForceY=new float[ElementMax+1000,2001];
				TrajForceZ=new float[ElementMax+1000,2001];
			 
				TrajBreakFlag=new int[SpringMax+1000,2001];
				t_lx0=new float[SpringMax+1000,2001];
				t_mx0=new float[SpringMax+1000,2001];
				t_nx0=new float[SpringMax+1000,2001];
				t_ly0=new float[SpringMax+1000,2001];
				t_my0=new float[SpringMax+1000,2001];
				t_ny0=new float[SpringMax+1000,2001];
				t_lz0=new float[SpringMax+1000,2001];
				t_mz0=new float[SpringMax+1000,2001];
				t_nz0=new float[SpringMax+1000,2001];
				t_pf_y1=new int[SpringMax+1000,2001];
				t_pf_y2=new int[SpringMax+1000,2001];
				t_pf_z1=new int[SpringMax+1000,2001];
				t_pf_z2=new int[SpringMax+1000,2001];
				t_mf_y1=new int[SpringMax+1000,2001];
				t_mf_y2=new int[SpringMax+1000,2001];
				t_mf_z1=new int[SpringMax+1000,2001];
				t_mf_z2=new int[SpringMax+1000,2001];

				
				// Gx1, Gy1 and Gz1 track a maximum starting from -100, while Gx2, Gy2 and Gz2
				// track a minimum starting from 100. For example, X values of 5 and 20 give Gx1 =
				// 20 and Gx2 = 5. X values that are all -150 leave Gx1 at -100 and set Gx2 to
				// -150.
				Gx1=-100.0;
				Gy1=-100.0;
				Gz1=-100.0;
				Gx2=100.0;
				Gy2=100.0;
				Gz2=100.0;

				i=0;
				// Each frame takes 1 global line, then EleInc element lines, then SprInc spring
				// lines. With 10 elements and 15 springs, that is 26 lines per frame. A frame cut
				// short makes ReadLine return null and Split throw.
				while(sin.Peek()>-1)
				{
					i++;
					// Read_Nmax follows the frame count. When a 2001st frame starts, the message
					// is shown, Read_Nmax drops back to 2000 and the rest of the file is left
					// unread.
					Read_Nmax=i;
					if(i>2000)
					{
					   System.Windows.Forms.MessageBox.Show("軌跡が2000を超えました");
					   Read_Nmax=i-1;
					   break;
					}
               
					s=sin.ReadLine().Split(',');

					// The global line holds three doubles for this frame, which also widen the
					// Gx/Gy/Gz ranges.
					GlobalX[i]=double.Parse(s[0]);
					if(Gx1 < GlobalX[i])
						Gx1 = GlobalX[i];
					if(Gx2>GlobalX[i])
						Gx2=GlobalX[i];
					GlobalY[i]=double.Parse(s[1]);
					if(Gy1<GlobalY[i])
						Gy1=GlobalY[i];
					if(Gy2>GlobalY[i])
						Gy2=GlobalY[i];
					GlobalZ[i]=double.Parse(s[2]);
					if(Gz1<GlobalZ[i])
						Gz1=GlobalZ[i];
					if(Gz2>GlobalZ[i])
						Gz2=GlobalZ[i];

					for(j=1;j<=EleInc;j++)
					{
						s=sin.ReadLine().Split(',');
						// An element frame line holds 6 fields: position X, Y and Z, then force X,
						// Y and Z. These are stored as float.
						TrajX[j,i] =float.Parse(s[0])*(float)System.Math.Cos(a)-float.Parse(s[1])*(float)System.Math.Sin(a)+(float)d1;
						TrajY[j,i] =float.Parse(s[0])*(float)System.Math.Sin(a)+float.Parse(s[1])*(float)System.Math.Cos(a)+(float)d2;
						TrajZ[j,i] =float.Parse(s[2]);
						TrajForceX[j,i] =float.Parse(s[3]);
						TrajForceY[j,i] =float.Parse(s[4]);
						TrajForceZ[j,i] =float.Parse(s[5]);
					}
					for(j=1;j<=SprInc;j++)
					{
						s=sin.ReadLine().Split(',');
						// A spring frame line holds 18 fields: a break flag, nine direction
						// components, then eight integer flags.
						TrajBreakFlag[j,i]  =int.Parse(s[0]);
						t_lx0[j,i]  =float.Parse(s[1])*(float)System.Math.Cos(a)-float.Parse(s[2])*(float)System.Math.Sin(a);
						t_mx0[j,i]  =float.Parse(s[1])*(float)System.Math.Sin(a)+float.Parse(s[2])*(float)System.Math.Cos(a);
						t_nx0[j,i]  =float.Parse(s[3]);
						t_ly0[j,i]  =float.Parse(s[4])*(float)System.Math.Cos(a)-float.Parse(s[5])*(float)System.Math.Sin(a);
						t_my0[j,i]  =float.Parse(s[4])*(float)System.Math.Sin(a)+float.Parse(s[5])*(float)System.Math.Cos(a);
						t_ny0[j,i]  =float.Parse(s[6]);
						t_lz0[j,i]  =float.Parse(s[7])*(float)System.Math.Cos(a)-float.Parse(s[8])*(float)System.Math.Sin(a);
						t_mz0[j,i]  =float.Parse(s[7])*(float)System.Math.Sin(a)+float.Parse(s[8])*(float)System.Math.Cos(a);
						t_nz0[j,i]  =float.Parse(s[9]);
						t_pf_y1[j,i]=int.Parse(s[10]);
						t_pf_y2[j,i]=int.Parse(s[11]);
						t_pf_z1[j,i]=int.Parse(s[12]);
						t_pf_z2[j,i]=int.Parse(s[13]);
						t_mf_y1[j,i]=int.Parse(s[14]);
						t_mf_y2[j,i]=int.Parse(s[15]);
						t_mf_z1[j,i]=int.Parse(s[16]);
						t_mf_z2[j,i]=int.Parse(s[17]);
					}
				}

				sin.Close();

				// Column 0 copies frame 1 so that frame 0 has a global position. If the file held
				// no frames, column 1 is still zero-filled and both columns stay 0.
				GlobalX[0]=GlobalX[1];
				GlobalY[0]=GlobalY[1];
				GlobalZ[0]=GlobalZ[1];
				
				// The start position is taken from the first frame read.
				GL_x_start=GlobalX[1];
				GL_y_start=GlobalY[1];
				GL_z_start=GlobalZ[1];

               
				// Column 0 of the element trajectories gets the initial node state. The frame loop
				// starts at column 1, so this does not overwrite a read frame.
				for(j=1;j<=EleInc;j++)
				{
					TrajX[j,0]=(float)NodeX[j];
					TrajY[j,0]=(float)NodeY[j];
					TrajZ[j,0]=(float)NodeZ[j];
					TrajForceX[j,0]=(float)NodeForceX[j];
					TrajForceY[j,0]=(float)NodeForceY[j];
					TrajForceZ[j,0]=(float)NodeForceZ[j];
				}
				// Only the eight pf/mf flags get a column-0 value from the spring lines.
				// TrajBreakFlag and the t_ direction arrays keep 0 in column 0.
				for(j=1;j<=SprInc;j++)
				{
					t_pf_y1[j,0]=pf_y1[j];
					t_pf_y2[j,0]=pf_y2[j];
					t_pf_z1[j,0]=pf_z1[j];
					t_pf_z2[j,0]=pf_z2[j];
					t_mf_y1[j,0]=mf_y1[j];
					t_mf_y2[j,0]=mf_y2[j];
					t_mf_z1[j,0]=mf_z1[j];
					t_mf_z2[j,0]=mf_z2[j];
				}
				if(GlobalX==null)
				{
					GlobalX=new double[2001];
					GlobalY=new double[2001];
					GlobalZ=new double[2001];
					GlobalX[0]=0;
					GlobalY[0]=0;
					GlobalZ[0]=0;
					Read_Nmax=2000;
				}
				// Spring directions are replaced by frame 1's values, widened from float to
				// double. If no frame was read, they all become 0.
				for(j=1;j<=SprInc;j++)
				{
					lx0[j]=t_lx0[j,1];
					mx0[j]=t_mx0[j,1];
					nx0[j]=t_nx0[j,1];
					ly0[j]=t_ly0[j,1];
					my0[j]=t_my0[j,1];
					ny0[j]=t_ny0[j,1];
					lz0[j]=t_lz0[j,1];
					mz0[j]=t_mz0[j,1];
					nz0[j]=t_nz0[j,1];
				}
				// An empty args2 skips the roof step. Otherwise func_roof is called with zero
				// offsets.
				if(args2!="")
				{
					func_roof(0,0,0,args2);
				}
				
				// The dialog runs modally. Dispose and Close run only after it returns, so this
				// form closes as soon as the viewer closes.
				this.Movie.ShowDialog(this);
				this.Movie.Dispose();
				this.Close();
			}
			else if(args0=="2")
			{
				// Mode "2" reads only the model section, with no trajectory frames, and enables
				// button1 first.
				button1.Enabled=true;
            
				sin =new System.IO.StreamReader(args1, System.Text.Encoding.Default);
				s=sin.ReadLine().Split(',');
				// Only this first line is checked for field count. Later lines with too few fields
				// throw at indexing or Parse instead of showing a message.
				if(s.Length<3)
				{
					System.Windows.Forms.MessageBox.Show("File Read Error Line:1");
					sin.Close();
					return;
				}

				EleInc =int.Parse(s[0]);
				SprInc =int.Parse(s[1]);
                template = s[2];
            
				s=sin.ReadLine().Split(',');
				// input.fl sets how many of d3 to d8 are read from the next line and how many
				// following lines are skipped.
				input.fl=int.Parse(s[0]);

				s=sin.ReadLine().Split(',');
				// d1 and d2 are always read, and each threshold adds one more. For example, fl = 3
				// reads d1 to d4, so that line needs at least 4 fields; fl of 7 or more reads d1
				// to d8.
				input.d1=double.Parse(s[0]);
				input.d2=double.Parse(s[1]);
				if(input.fl> 1)
				{
				   input.d3=double.Parse(s[2]);
				}
				if(input.fl> 2)
				input.d4=double.Parse(s[3]);
				if(input.fl> 3)
				input.d5=double.Parse(s[4]);
				if(input.fl> 4)
				input.d6=double.Parse(s[5]);
				if(input.fl> 5)
				input.d7=double.Parse(s[6]);
				if(input.fl> 6)
				input.d8=double.Parse(s[7]);

                // One line is always skipped, plus one for each threshold fl passes, and their
                // content is discarded. fl = 3 skips 3 lines, and fl of 7 or more skips 7.
                s = sin.ReadLine().Split(',');
				
				if(input.fl > 1)
				{
					s=sin.ReadLine().Split(',');
				}
				if(input.fl > 2)
				{
					s=sin.ReadLine().Split(',');
				}
				if(input.fl > 3)
				{
					s=sin.ReadLine().Split(',');
				}
				if(input.fl > 4)
				{
					s=sin.ReadLine().Split(',');
				}
				if(input.fl > 5)
				{
					s=sin.ReadLine().Split(',');
				}
				if(input.fl > 6)
				{
					s=sin.ReadLine().Split(',');
				}

				// This mode sizes the arrays at twice the counts plus 100, not counts plus 1000 as
				// in the other branches.
				input.init_array(EleInc*2+100,SprInc*2+100);
				
				// Uses the same 39-field element layout as mode "1" but stores the coordinates as
				// read, with no rotate-and-shift expression.
				for(i=1;i<EleInc+1;i++)
				{
					s=sin.ReadLine().Split(',');
					UnitID[i]      =int.Parse(s[0]);
					MemberID[i]    =int.Parse(s[1]);
					NodeX[i]           =double.Parse(s[2]);
					NodeY[i]           =double.Parse(s[3]);
					NodeZ[i]           =double.Parse(s[4]);
					NodeDispX[i]          =double.Parse(s[5]);
					NodeDispY[i]          =double.Parse(s[6]);
					NodeDispZ[i]          =double.Parse(s[7]);
					NodeVelX[i]          =double.Parse(s[8]);
					NodeVelY[i]          =double.Parse(s[9]);
					NodeVelZ[i]          =double.Parse(s[10]);
					NodeForceX[i]          =double.Parse(s[11]);
					NodeForceY[i]          =double.Parse(s[12]);
					NodeForceZ[i]          =double.Parse(s[13]);
					tx[i]          =double.Parse(s[14]);
					ty[i]          =double.Parse(s[15]);
					tz[i]          =double.Parse(s[16]);
					dtx[i]         =double.Parse(s[17]);
					dty[i]         =double.Parse(s[18]);
					dtz[i]         =double.Parse(s[19]);
					vtx[i]         =double.Parse(s[20]);
					vty[i]         =double.Parse(s[21]);
					vtz[i]         =double.Parse(s[22]);
					mx[i]          =double.Parse(s[23]);
					my[i]          =double.Parse(s[24]);
					mz[i]          =double.Parse(s[25]);
					mg[i]          =double.Parse(s[26]);
					NodeWidth[i]           =double.Parse(s[27]);
					NodeHeight[i]           =double.Parse(s[28]);
					InitNodeX[i]          =double.Parse(s[29]);
					InitNodeY[i]          =double.Parse(s[30]);
					InitNodeZ[i]          =double.Parse(s[31]);
					ax0[i]         =double.Parse(s[32]);
					ay0[i]         =double.Parse(s[33]);
					az0[i]         =double.Parse(s[34]);
					atx0[i]        =double.Parse(s[35]);
					aty0[i]        =double.Parse(s[36]);
					atz0[i]        =double.Parse(s[37]);
					fric[i]        =int.Parse(s[38]);
					if(Max<NodeX[i])Max=NodeX[i];
					if(Max<NodeZ[i])Max=NodeZ[i];

					if(tMax_x<NodeX[i])tMax_x=(float)NodeX[i];
					if(tMax_y<NodeY[i])tMax_y=(float)NodeY[i];
					if(tMin_x>NodeX[i])tMin_x=(float)NodeX[i];
					if(tMin_y>NodeY[i])tMin_y=(float)NodeY[i];

					if(Max_x<NodeX[i])Max_x=(float)NodeX[i];
					if(Min_x>NodeX[i])Min_x=(float)NodeX[i];
					if(Max_y<NodeY[i])Max_y=(float)NodeY[i];
					if(Min_y>NodeY[i])Min_y=(float)NodeY[i];
					if(Max_z<NodeZ[i])Max_z=(float)NodeZ[i];
					if(Min_z>NodeZ[i])Min_z=(float)NodeZ[i];
				}
				// Uses the same 76-field spring layout as mode "1". br1 and br2 are not assigned
				// here, and the direction components come straight from fields 19 to 27.
				for(i=1;i<SprInc+1;i++)
				{
					s=sin.ReadLine().Split(',');
					SpringStartIndex[i]	  =int.Parse(s[0]);
					SpringEndIndex[i]	  =int.Parse(s[1]);
					ParmID[i]	  =int.Parse(s[2]);
					SpringType[i]	  =int.Parse(s[3]);
					SpringBreakFlag[i]	  =int.Parse(s[4]);
					SpringTime[i]	  =double.Parse(s[5]);
					SpringMaxRatio[i]	  =double.Parse(s[6]);
					p1[i]	  =int.Parse(s[7]);
					p2[i]	  =int.Parse(s[8]);
					SpringUnMax[i]	  =double.Parse(s[9]);
					SpringUnMin[i]	  =double.Parse(s[10]);
					SpringEnMax[i]	  =double.Parse(s[11]);
					SpringFnForce[i]	  =double.Parse(s[12]);
					D0[i]	  =double.Parse(s[13]);
					SpringFlag[i]	  =int.Parse(s[14]);
					unMax[i]	  =double.Parse(s[15]);
					unMin[i]	  =double.Parse(s[16]);
					enMax[i]	  =double.Parse(s[17]);
					enMin[i]	  =double.Parse(s[18]);
					lx0[i]	  =double.Parse(s[19]);
					mx0[i]	  =double.Parse(s[20]);
					nx0[i]	  =double.Parse(s[21]);
					ly0[i]	  =double.Parse(s[22]);
					my0[i]	  =double.Parse(s[23]);
					ny0[i]	  =double.Parse(s[24]);
					lz0[i]	  =double.Parse(s[25]);
					mz0[i]	  =double.Parse(s[26]);
					nz0[i]	  =double.Parse(s[27]);
					px1[i]	  =double.Parse(s[28]);
					px2[i]	  =double.Parse(s[29]);
					py1[i]	  =double.Parse(s[30]);
					py2[i]	  =double.Parse(s[31]);
					pz1[i]	  =double.Parse(s[32]);
					pz2[i]	  =double.Parse(s[33]);
					mx1[i]	  =double.Parse(s[34]);
					mx2[i]	  =double.Parse(s[35]);
					my1[i]	  =double.Parse(s[36]);
					my2[i]	  =double.Parse(s[37]);
					mz1[i]	  =double.Parse(s[38]);
					mz2[i]	  =double.Parse(s[39]);
					u1[i]	  =double.Parse(s[40]);
					u2[i]	  =double.Parse(s[41]);
					v1[i]	  =double.Parse(s[42]);
					v2[i]	  =double.Parse(s[43]);
					w1[i]	  =double.Parse(s[44]);
					w2[i]	  =double.Parse(s[45]);
					tx1[i]	  =double.Parse(s[46]);
					tx2[i]	  =double.Parse(s[47]);
					ty1[i]	  =double.Parse(s[48]);
					ty2[i]	  =double.Parse(s[49]);
					tz1[i]	  =double.Parse(s[50]);
					tz2[i]	  =double.Parse(s[51]);
					ry1[i]	  =double.Parse(s[52]);
					ry2[i]	  =double.Parse(s[53]);
					rz1[i]	  =double.Parse(s[54]);
					rz2[i]	  =double.Parse(s[55]);
					pf_y1[i]  =int.Parse(s[56]);
					pf_y2[i]  =int.Parse(s[57]);
					pf_z1[i]  =int.Parse(s[58]);
					pf_z2[i]  =int.Parse(s[59]);
					mf_y1[i]  =int.Parse(s[60]);
					mf_y2[i]  =int.Parse(s[61]);
					mf_z1[i]  =int.Parse(s[62]);
					mf_z2[i]  =int.Parse(s[63]);
					down_y1[i]=int.Parse(s[64]);
					down_y2[i]=int.Parse(s[65]);
					down_z1[i]=int.Parse(s[66]);
					down_z2[i]=int.Parse(s[67]);
					Mpy1_max[i]=double.Parse(s[68]);
					Mpy1_min[i]=double.Parse(s[69]);
					Mpy2_max[i]=double.Parse(s[70]);
					Mpy2_min[i]=double.Parse(s[71]);
					Mpz1_max[i]=double.Parse(s[72]);
					Mpz1_min[i]=double.Parse(s[73]);
					Mpz2_max[i]=double.Parse(s[74]);
					Mpz2_min[i]=double.Parse(s[75]);
				}
				sin.Close();
				if(args2!="")
				{
					func_roof(0,0,0,args2);
				}
				
				// Shows Form1 instead of Movie. This form closes once Form1 returns.
				this.Form1.ShowDialog(this);
				this.Form1.Dispose();
				this.Close();
				
			}
			else if(trj_number>0)
			{
				// This branch loads several trajectory files. The first file is read here in full,
				// and files 2 through trj_number are added later through input_func.
				i=0;
				j=0;

				// TrajectoryFiles is indexed from 1, like trj_x, trj_y and roof below.
				sin =new System.IO.StreamReader(TrajectoryFiles[1], System.Text.Encoding.Default);
				s=sin.ReadLine().Split(',');
				
				EleInc =int.Parse(s[0]);
				SprInc =int.Parse(s[1]);
                template = s[2];
				
				// Capacity is the first file's counts times the number of files, plus the 1000
				// spare slots. For example, 200 elements and 3 files give 600 + 1000 = 1600
				// element slots.
				ElementMax=EleInc*trj_number;
				SpringMax =SprInc*trj_number;

				// Unlike the other branches, the bounding box is reset here, so it starts from
				// this model's nodes only.
				Max_x=float.MinValue;
				Max_y=float.MinValue;
				Max_z=float.MinValue;
				Min_x=float.MaxValue;
				Min_y=float.MaxValue;
				Min_z=float.MaxValue;
				
				input.init_array(ElementMax+1000,SpringMax+1000);

				for(i=1;i<EleInc+1;i++)
				{
					s=sin.ReadLine().Split(',');
					UnitID[i]      =int.Parse(s[0]);
					MemberID[i]    =int.Parse(s[1]);
					NodeX[i]           =double.Parse(s[2])*System.Math.Cos(a)-double.Parse(s[3])*System.Math.Sin(a)+d1;
					NodeY[i]           =double.Parse(s[2])*System.Math.Sin(a)+double.Parse(s[3])*System.Math.Cos(a)+d2;
					NodeZ[i]           =double.Parse(s[4]);
					NodeDispX[i]          =double.Parse(s[5]);
					NodeDispY[i]          =double.Parse(s[6]);
					NodeDispZ[i]          =double.Parse(s[7]);
					NodeVelX[i]          =double.Parse(s[8]);
					NodeVelY[i]          =double.Parse(s[9]);
					NodeVelZ[i]          =double.Parse(s[10]);
					NodeForceX[i]          =double.Parse(s[11]);
					NodeForceY[i]          =double.Parse(s[12]);
					NodeForceZ[i]          =double.Parse(s[13]);
					tx[i]          =double.Parse(s[14]);
					ty[i]          =double.Parse(s[15]);
					tz[i]          =double.Parse(s[16]);
					dtx[i]         =double.Parse(s[17]);
					dty[i]         =double.Parse(s[18]);
					dtz[i]         =double.Parse(s[19]);
					vtx[i]         =double.Parse(s[20]);
					vty[i]         =double.Parse(s[21]);
					vtz[i]         =double.Parse(s[22]);
					mx[i]          =double.Parse(s[23]);
					my[i]          =double.Parse(s[24]);
					mz[i]          =double.Parse(s[25]);
					mg[i]          =double.Parse(s[26]);
					NodeWidth[i]           =double.Parse(s[27]);
					NodeHeight[i]           =double.Parse(s[28]);
					InitNodeX[i]          =double.Parse(s[29])*System.Math.Cos(a)-double.Parse(s[30])*System.Math.Sin(a)+d1;
					InitNodeY[i]          =double.Parse(s[29])*System.Math.Sin(a)+double.Parse(s[30])*System.Math.Cos(a)+d2;
					InitNodeZ[i]          =double.Parse(s[31]);
					ax0[i]         =double.Parse(s[32]);
					ay0[i]         =double.Parse(s[33]);
					az0[i]         =double.Parse(s[34]);
					atx0[i]        =double.Parse(s[35]);
					aty0[i]        =double.Parse(s[36]);
					atz0[i]        =double.Parse(s[37]);
					fric[i]        =int.Parse(s[38]);
					if(Max<NodeX[i])Max=NodeX[i];
					if(Max<NodeZ[i])Max=NodeZ[i];

					if(tMax_x<NodeX[i])tMax_x=(float)NodeX[i];
					if(tMax_y<NodeY[i])tMax_y=(float)NodeY[i];
					if(tMin_x>NodeX[i])tMin_x=(float)NodeX[i];
					if(tMin_y>NodeY[i])tMin_y=(float)NodeY[i];

					if(Max_x<NodeX[i])Max_x=(float)NodeX[i];
					if(Min_x>NodeX[i])Min_x=(float)NodeX[i];
					if(Max_y<NodeY[i])Max_y=(float)NodeY[i];
					if(Min_y>NodeY[i])Min_y=(float)NodeY[i];
					if(Max_z<NodeZ[i])Max_z=(float)NodeZ[i];
					if(Min_z>NodeZ[i])Min_z=(float)NodeZ[i];
				}
				// The centre of model 1 is the midpoint of its bounding box. For example, Min_x =
				// -2 and Max_x = 6 give CenterX[1] = 2.
				CenterX[1]=(Max_x+Min_x)/2f;
				CenterY[1]=(Max_y+Min_y)/2f;
				CenterZ[1]=(Max_z+Min_z)/2f;
				

				for(i=1;i<SprInc+1;i++)
				{
					s=sin.ReadLine().Split(',');
					SpringStartIndex[i]	  =int.Parse(s[0]);
					SpringEndIndex[i]	  =int.Parse(s[1]);
					ParmID[i]	  =int.Parse(s[2]);
					SpringType[i]	  =int.Parse(s[3]);
					SpringBreakFlag[i]	  =int.Parse(s[4]);
					SpringTime[i]	  =double.Parse(s[5]);
					SpringMaxRatio[i]	  =double.Parse(s[6]);
					p1[i]	  =int.Parse(s[7]);
					p2[i]	  =int.Parse(s[8]);
					SpringUnMax[i]	  =double.Parse(s[9]);
					SpringUnMin[i]	  =double.Parse(s[10]);
					SpringEnMax[i]	  =double.Parse(s[11]);
					SpringFnForce[i]	  =double.Parse(s[12]);
					D0[i]	  =double.Parse(s[13]);
					SpringFlag[i]	  =int.Parse(s[14]);
					unMax[i]	  =double.Parse(s[15]);
					unMin[i]	  =double.Parse(s[16]);
					enMax[i]	  =double.Parse(s[17]);
					enMin[i]	  =double.Parse(s[18]);
					lx0[i]	  =double.Parse(s[19])*System.Math.Cos(a)-double.Parse(s[20])*System.Math.Sin(a);
					mx0[i]	  =double.Parse(s[19])*System.Math.Sin(a)+double.Parse(s[20])*System.Math.Cos(a);
					nx0[i]	  =double.Parse(s[21]);
					ly0[i]	  =double.Parse(s[22])*System.Math.Cos(a)-double.Parse(s[23])*System.Math.Sin(a);
					my0[i]	  =double.Parse(s[22])*System.Math.Sin(a)+double.Parse(s[23])*System.Math.Cos(a);
					ny0[i]	  =double.Parse(s[24]);
					lz0[i]	  =double.Parse(s[25])*System.Math.Cos(a)-double.Parse(s[23])*System.Math.Sin(a);
					mz0[i]	  =double.Parse(s[25])*System.Math.Sin(a)+double.Parse(s[23])*System.Math.Cos(a);
					nz0[i]	  =double.Parse(s[27]);
					px1[i]	  =double.Parse(s[28]);
					px2[i]	  =double.Parse(s[29]);
					py1[i]	  =double.Parse(s[30]);
					py2[i]	  =double.Parse(s[31]);
					pz1[i]	  =double.Parse(s[32]);
					pz2[i]	  =double.Parse(s[33]);
					mx1[i]	  =double.Parse(s[34]);
					mx2[i]	  =double.Parse(s[35]);
					my1[i]	  =double.Parse(s[36]);
					my2[i]	  =double.Parse(s[37]);
					mz1[i]	  =double.Parse(s[38]);
					mz2[i]	  =double.Parse(s[39]);
					u1[i]	  =double.Parse(s[40]);
					u2[i]	  =double.Parse(s[41]);
					v1[i]	  =double.Parse(s[42]);
					v2[i]	  =double.Parse(s[43]);
					w1[i]	  =double.Parse(s[44]);
					w2[i]	  =double.Parse(s[45]);
					tx1[i]	  =double.Parse(s[46]);
					tx2[i]	  =double.Parse(s[47]);
					ty1[i]	  =double.Parse(s[48]);
					ty2[i]	  =double.Parse(s[49]);
					tz1[i]	  =double.Parse(s[50]);
					tz2[i]	  =double.Parse(s[51]);
					ry1[i]	  =double.Parse(s[52]);
					ry2[i]	  =double.Parse(s[53]);
					rz1[i]	  =double.Parse(s[54]);
					rz2[i]	  =double.Parse(s[55]);
					pf_y1[i]  =int.Parse(s[56]);
					pf_y2[i]  =int.Parse(s[57]);
					pf_z1[i]  =int.Parse(s[58]);
					pf_z2[i]  =int.Parse(s[59]);
					mf_y1[i]  =int.Parse(s[60]);
					mf_y2[i]  =int.Parse(s[61]);
					mf_z1[i]  =int.Parse(s[62]);
					mf_z2[i]  =int.Parse(s[63]);
					down_y1[i]=int.Parse(s[64]);
					down_y2[i]=int.Parse(s[65]);
					down_z1[i]=int.Parse(s[66]);
					down_z2[i]=int.Parse(s[67]);
					Mpy1_max[i]=double.Parse(s[68]);
					Mpy1_min[i]=double.Parse(s[69]);
					Mpy2_max[i]=double.Parse(s[70]);
					Mpy2_min[i]=double.Parse(s[71]);
					Mpz1_max[i]=double.Parse(s[72]);
					Mpz1_min[i]=double.Parse(s[73]);
					Mpz2_max[i]=double.Parse(s[74]);
					Mpz2_min[i]=double.Parse(s[75]);
					br1[i]=5000;
					br2[i]=5000;
				}

				GlobalX=new double[2001];
				GlobalY=new double[2001];
				GlobalZ=new double[2001];

				TrajX=new float[ElementMax+1000,2001];
				TrajY=new float[ElementMax+1000,2001];
				TrajZ=new float[ElementMax+1000,2001];
				TrajForceX=new float[ElementMax+1000,2001];
				TrajForceY=new float[ElementMax+1000,2001];
				TrajForceZ=new float[ElementMax+1000,2001];
			 
				TrajBreakFlag=new int[SpringMax+1000,2001];
				t_lx0=new float[SpringMax+1000,2001];
				t_mx0=new float[SpringMax+1000,2001];
				t_nx0=new float[SpringMax+1000,2001];
				t_ly0=new float[SpringMax+1000,2001];
				t_my0=new float[SpringMax+1000,2001];
				t_ny0=new float[SpringMax+1000,2001];
				t_lz0=new float[SpringMax+1000,2001];
				t_mz0=new float[SpringMax+1000,2001];
				t_nz0=new float[SpringMax+1000,2001];
				t_pf_y1=new int[SpringMax+1000,2001];
				t_pf_y2=new int[SpringMax+1000,2001];
				t_pf_z1=new int[SpringMax+1000,2001];
				t_pf_z2=new int[SpringMax+1000,2001];
				t_mf_y1=new int[SpringMax+1000,2001];
				t_mf_y2=new int[SpringMax+1000,2001];
				t_mf_z1=new int[SpringMax+1000,2001];
				t_mf_z2=new int[SpringMax+1000,2001];

				// Same range seeds as mode "1": each maximum starts at -100 and each minimum
				// starts at 100.
				Gx1=-100.0;
				Gy1=-100.0;
				Gz1=-100.0;
				Gx2=100.0;
				Gy2=100.0;
				Gz2=100.0;

				i=0;
				// An EndText of "50000" reads every frame in the file, capped at 2000. Any other
				// value must parse as an integer giving the last frame to read, with start giving
				// the first frame to keep.
				if(EndText=="50000")
				{
				   while(sin.Peek()>-1)
				   {
					   i++;
					   Read_Nmax=i;
					   if(i>2000)
					   {
						   System.Windows.Forms.MessageBox.Show("軌跡が2000を超えました");
						   Read_Nmax=i-1;
						   break;
					   }
               
					   s=sin.ReadLine().Split(',');

					   GlobalX[i]=double.Parse(s[0]);
					   if(Gx1 < GlobalX[i])
						   Gx1 = GlobalX[i];
					   if(Gx2>GlobalX[i])
						   Gx2=GlobalX[i];
					   GlobalY[i]=double.Parse(s[1]);
					   if(Gy1<GlobalY[i])
						   Gy1=GlobalY[i];
					   if(Gy2>GlobalY[i])
						   Gy2=GlobalY[i];
					   GlobalZ[i]=double.Parse(s[2]);
					   if(Gz1<GlobalZ[i])
						   Gz1=GlobalZ[i];
					   if(Gz2>GlobalZ[i])
						   Gz2=GlobalZ[i];

					   for(j=1;j<=EleInc;j++)
					   {
						   s=sin.ReadLine().Split(',');
						   TrajX[j,i] =float.Parse(s[0])*(float)System.Math.Cos(a)-float.Parse(s[1])*(float)System.Math.Sin(a)+(float)d1;
						   TrajY[j,i] =float.Parse(s[0])*(float)System.Math.Sin(a)+float.Parse(s[1])*(float)System.Math.Cos(a)+(float)d2;
						   TrajZ[j,i] =float.Parse(s[2]);
						   TrajForceX[j,i] =float.Parse(s[3]);
						   TrajForceY[j,i] =float.Parse(s[4]);
						   TrajForceZ[j,i] =float.Parse(s[5]);
					   }
					   for(j=1;j<=SprInc;j++)
					   {
						   s=sin.ReadLine().Split(',');
						   TrajBreakFlag[j,i]  =int.Parse(s[0]);
						   t_lx0[j,i]  =float.Parse(s[1])*(float)System.Math.Cos(a)-float.Parse(s[2])*(float)System.Math.Sin(a);
						   t_mx0[j,i]  =float.Parse(s[1])*(float)System.Math.Sin(a)+float.Parse(s[2])*(float)System.Math.Cos(a);
						   t_nx0[j,i]  =float.Parse(s[3]);
						   t_ly0[j,i]  =float.Parse(s[4])*(float)System.Math.Cos(a)-float.Parse(s[5])*(float)System.Math.Sin(a);
						   t_my0[j,i]  =float.Parse(s[4])*(float)System.Math.Sin(a)+float.Parse(s[5])*(float)System.Math.Cos(a);
						   t_ny0[j,i]  =float.Parse(s[6]);
						   t_lz0[j,i]  =float.Parse(s[7])*(float)System.Math.Cos(a)-float.Parse(s[8])*(float)System.Math.Sin(a);
						   t_mz0[j,i]  =float.Parse(s[7])*(float)System.Math.Sin(a)+float.Parse(s[8])*(float)System.Math.Cos(a);
						   t_nz0[j,i]  =float.Parse(s[9]);
						   t_pf_y1[j,i]=int.Parse(s[10]);
						   t_pf_y2[j,i]=int.Parse(s[11]);
						   t_pf_z1[j,i]=int.Parse(s[12]);
						   t_pf_z2[j,i]=int.Parse(s[13]);
						   t_mf_y1[j,i]=int.Parse(s[14]);
						   t_mf_y2[j,i]=int.Parse(s[15]);
						   t_mf_z1[j,i]=int.Parse(s[16]);
						   t_mf_z2[j,i]=int.Parse(s[17]);
					   }
					}
				}
				else
				{
					// Frames 1 through EndText are read in order, so the file must hold at least
					// EndText frames. The kept count, EndText - start + 1, must not exceed 2000 to
					// fit the 2001-column arrays.
					for(int r=1;r<int.Parse(EndText)+1;r++)
					{
					   // i stays 0 until r reaches start, so skipped frames are written into
					   // column 0. For example, start = 3 and EndText = 5 write frames 1 and 2
					   // into column 0 and frames 3 to 5 into columns 1 to 3, leaving Read_Nmax =
					   // 3.
					   if(r>int.Parse(start)-1)
					   {
						   i++;
					   }
					   // Read_Nmax equals the number of frames kept so far.
					   Read_Nmax=i;
					   s=sin.ReadLine().Split(',');

					   GlobalX[i]=double.Parse(s[0]);
					   if(Gx1 < GlobalX[i])
						   Gx1 = GlobalX[i];
					   if(Gx2>GlobalX[i])
						   Gx2=GlobalX[i];
					   GlobalY[i]=double.Parse(s[1]);
					   if(Gy1<GlobalY[i])
						   Gy1=GlobalY[i];
					   if(Gy2>GlobalY[i])
						   Gy2=GlobalY[i];
					   GlobalZ[i]=double.Parse(s[2]);
					   if(Gz1<GlobalZ[i])
						   Gz1=GlobalZ[i];
					   if(Gz2>GlobalZ[i])
						   Gz2=GlobalZ[i];

					   for(j=1;j<=EleInc;j++)
					   {
						   s=sin.ReadLine().Split(',');
						   TrajX[j,i] =float.Parse(s[0])*(float)System.Math.Cos(a)-float.Parse(s[1])*(float)System.Math.Sin(a)+(float)d1;
						   TrajY[j,i] =float.Parse(s[0])*(float)System.Math.Sin(a)+float.Parse(s[1])*(float)System.Math.Cos(a)+(float)d2;
						   TrajZ[j,i] =float.Parse(s[2]);
						   TrajForceX[j,i] =float.Parse(s[3]);
						   TrajForceY[j,i] =float.Parse(s[4]);
						   TrajForceZ[j,i] =float.Parse(s[5]);
					   }
					   for(j=1;j<=SprInc;j++)
					   {
						   s=sin.ReadLine().Split(',');
						   TrajBreakFlag[j,i]  =int.Parse(s[0]);
						   t_lx0[j,i]  =float.Parse(s[1])*(float)System.Math.Cos(a)-float.Parse(s[2])*(float)System.Math.Sin(a);
						   t_mx0[j,i]  =float.Parse(s[1])*(float)System.Math.Sin(a)+float.Parse(s[2])*(float)System.Math.Cos(a);
						   t_nx0[j,i]  =float.Parse(s[3]);
						   t_ly0[j,i]  =float.Parse(s[4])*(float)System.Math.Cos(a)-float.Parse(s[5])*(float)System.Math.Sin(a);
						   t_my0[j,i]  =float.Parse(s[4])*(float)System.Math.Sin(a)+float.Parse(s[5])*(float)System.Math.Cos(a);
						   t_ny0[j,i]  =float.Parse(s[6]);
						   t_lz0[j,i]  =float.Parse(s[7])*(float)System.Math.Cos(a)-float.Parse(s[8])*(float)System.Math.Sin(a);
						   t_mz0[j,i]  =float.Parse(s[7])*(float)System.Math.Sin(a)+float.Parse(s[8])*(float)System.Math.Cos(a);
						   t_nz0[j,i]  =float.Parse(s[9]);
						   t_pf_y1[j,i]=int.Parse(s[10]);
						   t_pf_y2[j,i]=int.Parse(s[11]);
						   t_pf_z1[j,i]=int.Parse(s[12]);
						   t_pf_z2[j,i]=int.Parse(s[13]);
						   t_mf_y1[j,i]=int.Parse(s[14]);
						   t_mf_y2[j,i]=int.Parse(s[15]);
						   t_mf_z1[j,i]=int.Parse(s[16]);
						   t_mf_z2[j,i]=int.Parse(s[17]);
					   }
					}
				}
				// The reader is closed before the other files are opened by input_func.
				sin.Close();

				GlobalX[0]=GlobalX[1];
				GlobalY[0]=GlobalY[1];
				GlobalZ[0]=GlobalZ[1];
				
				GL_x_start=GlobalX[1];
				GL_y_start=GlobalY[1];
				GL_z_start=GlobalZ[1];

               
				// This overwrites the column-0 positions and forces left by skipped frames. Column
				// 0 of TrajBreakFlag and the t_ direction arrays keeps the last skipped frame's
				// values.
				for(j=1;j<=EleInc;j++)
				{
					TrajX[j,0]=(float)NodeX[j];
					TrajY[j,0]=(float)NodeY[j];
					TrajZ[j,0]=(float)NodeZ[j];
					TrajForceX[j,0]=(float)NodeForceX[j];
					TrajForceY[j,0]=(float)NodeForceY[j];
					TrajForceZ[j,0]=(float)NodeForceZ[j];
				}
				for(j=1;j<=SprInc;j++)
				{
					t_pf_y1[j,0]=pf_y1[j];
					t_pf_y2[j,0]=pf_y2[j];
					t_pf_z1[j,0]=pf_z1[j];
					t_pf_z2[j,0]=pf_z2[j];
					t_mf_y1[j,0]=mf_y1[j];
					t_mf_y2[j,0]=mf_y2[j];
					t_mf_z1[j,0]=mf_z1[j];
					t_mf_z2[j,0]=mf_z2[j];
				}

				// Model 1's roof is placed at trj_x[1] and trj_y[1], parsed from strings as
				// doubles. An empty roof entry skips this step.
				if(roof[1]!="")
				{
					func_roof(double.Parse(trj_x[1]),double.Parse(trj_y[1]),0,roof[1]);
				}
				if(trj_number>1)
				{
					// For each further model k, model_number is set before input_func loads file k
					// at its offset. SprInc_models[k-1] then receives SprInc_old from that call,
					// and the model's roof is added if one is named.
					for(k=2;k<=trj_number;k++)
					{
						model_number=k;
						input_func(double.Parse(trj_x[k]),double.Parse(trj_y[k]),0.0, TrajectoryFiles[k]);
						SprInc_models[k-1]=SprInc_old;
						if(roof[k]!="")
						{
							func_roof(double.Parse(trj_x[k]),double.Parse(trj_y[k]),0,roof[k]);
						}
					}
				}
				if(GlobalX==null)
				{
					GlobalX=new double[2001];
					GlobalY=new double[2001];
					GlobalZ=new double[2001];
					GlobalX[0]=0;
					GlobalY[0]=0;
					GlobalZ[0]=0;
					Read_Nmax=2000;
				}
				// Spring directions are taken from frame 1 for springs 1 through SprInc, using
				// SprInc as it stands after the input_func calls.
				for(j=1;j<=SprInc;j++)
				{
					lx0[j]=t_lx0[j,1];
					mx0[j]=t_mx0[j,1];
					nx0[j]=t_nx0[j,1];
					ly0[j]=t_ly0[j,1];
					my0[j]=t_my0[j,1];
					ny0[j]=t_ny0[j,1];
					lz0[j]=t_lz0[j,1];
					mz0[j]=t_mz0[j,1];
					nz0[j]=t_nz0[j,1];
				}

				// Shows the Movie viewer modally, then disposes it and closes this form.
				this.Movie.ShowDialog(this);
				this.Movie.Dispose();
				this.Close();
			}
        }
    }
}
