/*
 * Loads simulation results and roof outlines from comma-separated files into the form's shared
 * arrays. Each model is placed in the scene by a rotation of x and y by deg, then a shift by dis_x
 * and dis_y. input_func reads one trajectory file: a header with counts, the initial node and
 * spring rows, then per-step frames. It appends after the nodes and springs already loaded, so
 * EleInc and SprInc grow with each call. traj_array must size the step arrays before any load, and
 * func_roof appends roof polygons to roof_N, tying each vertex to a node.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Text;

namespace wallstat1{
  public partial class MainForm : Form
  {
    /// <summary>
    /// Reads one model's trajectory file and appends it to the scene. x and y of positions and of
    /// direction cosines are rotated by deg; only positions are also shifted by dis_x and dis_y.
    /// deg goes straight to Math.Cos and Math.Sin, so it is taken as radians.
    /// </summary>
    private void input_func( double dis_x ,double dis_y,double deg, string trj_file  )
    {
      int i,j;
      // st is the row index being filled; k is the frame number, which stays 0 until a frame is
      // kept.
      int st,k;
      st=0;
      k=0;
      // start and EndText are read from textBox9 and textBox10 only while trj_number is 0, so
      // later models reuse the same step range and fill the same frame columns.
      if(trj_number==0)
      {
        start = textBox9.Text;
        EndText = textBox10.Text;
      }


      string[] tmp;
      // The header line holds the node count, the spring count and a template field; a header that
      // is missing or not numeric throws here, before the try below.
      System.IO.StreamReader sr = new System.IO.StreamReader(trj_file,Encoding.Default);
      tmp = sr.ReadLine().Split(new char[]{','});
      // i and SprInc_old keep the totals before this model, so this model's rows are i+1..EleInc
      // and SprInc_old+1..SprInc.
      i = EleInc;
      SprInc_old = SprInc;
      EleInc = EleInc + int.Parse(tmp[0]);
      SprInc = SprInc + int.Parse(tmp[1]);
      template = tmp[2];
      // Max_x..Min_z are reset so the box below bounds only this model.
      Max_x=float.MinValue;
      Max_y=float.MinValue;
      Max_z=float.MinValue;
      Min_x=float.MaxValue;
      Min_y=float.MaxValue;
      Min_z=float.MaxValue;

      // One line per node with 39 fields. Example: with 100 nodes already loaded and a header
      // count of 50, rows go to indices 101 to 150.
      for(st=i+1;st<EleInc+1;st++)
      {
        tmp = sr.ReadLine().Split(new char[]{','});

        UnitID[st] = int.Parse(tmp[0]);
        MemberID[st] = int.Parse(tmp[1]);
        // Rotation then shift: with deg = π/2, dis_x = 5 and dis_y = 0, a file point (1, 0)
        // becomes x = 1·0 − 0·1 + 5 = 5 and y = 1·1 + 0·0 + 0 = 1. z is never rotated.
        NodeX[st] = double.Parse(tmp[2]) * Math.Cos(deg) - double.Parse(tmp[3])*Math.Sin(deg) + dis_x;
        NodeY[st] = double.Parse(tmp[2]) * Math.Sin(deg) + double.Parse(tmp[3])*Math.Cos(deg)+ dis_y;
        NodeZ[st] = double.Parse(tmp[4]);
        NodeDispX[st] = double.Parse(tmp[5]);
        NodeDispY[st] = double.Parse(tmp[6]);
        NodeDispZ[st] = double.Parse(tmp[7]);
        NodeVelX[st] = double.Parse(tmp[8]);
        NodeVelY[st] = double.Parse(tmp[9]);
        NodeVelZ[st] = double.Parse(tmp[10]);
        NodeForceX[st] = double.Parse(tmp[11]);
        NodeForceY[st] = double.Parse(tmp[12]);
        NodeForceZ[st] = double.Parse(tmp[13]);
        tx[st] = double.Parse(tmp[14]);
        ty[st] = double.Parse(tmp[15]);
        tz[st] = double.Parse(tmp[16]);
        dtx[st] = double.Parse(tmp[17]);
        dty[st] = double.Parse(tmp[18]);
        dtz[st] = double.Parse(tmp[19]);
        vtx[st] = double.Parse(tmp[20]);
        vty[st] = double.Parse(tmp[21]);
        vtz[st] = double.Parse(tmp[22]);
        mx[st] = double.Parse(tmp[23]);
        my[st] = double.Parse(tmp[24]);
        mz[st] = double.Parse(tmp[25]);
        mg[st] = double.Parse(tmp[26]);
        NodeWidth[st] = double.Parse(tmp[27]);
        NodeHeight[st] = double.Parse(tmp[28]);
        InitNodeX[st] = double.Parse(tmp[29]) * Math.Cos(deg) - double.Parse(tmp[30])*Math.Sin(deg) + dis_x;
        InitNodeY[st] = double.Parse(tmp[29]) * Math.Sin(deg) + double.Parse(tmp[30])*Math.Cos(deg) + dis_y;
        InitNodeZ[st] = double.Parse(tmp[31]);
        ax0[st] = double.Parse(tmp[32]);
        ay0[st] = double.Parse(tmp[33]);
        az0[st] = double.Parse(tmp[34]);
        atx0[st] = double.Parse(tmp[35]);
        aty0[st] = double.Parse(tmp[36]);
        atz0[st] = double.Parse(tmp[37]);
        fric[st] = int.Parse(tmp[38]);

        // Max takes the largest of both X and Z over all nodes and is not reset in this method.
        if(Max<NodeX[st]){Max = NodeX[st];}
        if(Max<NodeZ[st]){Max = NodeZ[st];}

        // tMax_x, tMax_y, tMin_x and tMin_y are not reset here, so they widen over every model
        // loaded, unlike the per-model box below.
        if(tMax_x<NodeX[st]){tMax_x=(float)NodeX[st];}
        if(tMax_y<NodeY[st]){tMax_y=(float)NodeY[st];}
        if(tMin_x>NodeX[st]){tMin_x=(float)NodeX[st];}
        if(tMin_y>NodeY[st]){tMin_y=(float)NodeY[st];}
        if(Max_x<NodeX[st]){Max_x=(float)NodeX[st];}
        if(Min_x>NodeX[st]){Min_x=(float)NodeX[st];}
        if(Max_y<NodeY[st]){Max_y=(float)NodeY[st];}
        if(Min_y>NodeY[st]){Min_y=(float)NodeY[st];}
        if(Max_z<NodeZ[st]){Max_z=(float)NodeZ[st];}
        if(Min_z>NodeZ[st]){Min_z=(float)NodeZ[st];}
      }
      // The centre of this model's box is stored under model_number.
      CenterX[model_number] = ( Max_x + Min_x )/2;
      CenterY[model_number] = ( Max_y + Min_y )/2;
      CenterZ[model_number] = ( Max_z + Min_z )/2;




      // One line per spring. The start and end node numbers in the file are local to this model,
      // so adding i gives the global index: node 3 of a model loaded after 100 nodes becomes 103.
      for(st=SprInc_old+1;st<SprInc+1;st++)
      {
        tmp = sr.ReadLine().Split(new char[]{','});

        SpringStartIndex[st] = int.Parse(tmp[0])+i;
        SpringEndIndex[st] = int.Parse(tmp[1])+i;
        ParmID[st] = int.Parse(tmp[2]);
        SpringType[st] = int.Parse(tmp[3]);
        SpringBreakFlag[st] = int.Parse(tmp[4]);
        SpringTime[st] = double.Parse(tmp[5]);
        SpringMaxRatio[st] = double.Parse(tmp[6]);
        p1[st] = int.Parse(tmp[7]);
        p2[st] = int.Parse(tmp[8]);
        SpringUnMax[st] = double.Parse(tmp[9]);
        SpringUnMin[st] = double.Parse(tmp[10]);
        SpringEnMax[st] = double.Parse(tmp[11]);
        SpringFnForce[st] = double.Parse(tmp[12]);
        D0[st] = double.Parse(tmp[13]);
        SpringFlag[st] = int.Parse(tmp[14]);
        unMax[st] = double.Parse(tmp[15]);
        unMin[st] = double.Parse(tmp[16]);
        enMax[st] = double.Parse(tmp[17]);
        enMin[st] = double.Parse(tmp[18]);
        // The three direction cosine triples get the same rotation as the nodes but no shift,
        // because they are directions, not positions.
        lx0[st] =  double.Parse(tmp[19]) * Math.Cos(deg) - double.Parse(tmp[20])*Math.Sin(deg);
        mx0[st] =  double.Parse(tmp[19]) * Math.Sin(deg) + double.Parse(tmp[20])*Math.Cos(deg);
        nx0[st] =  double.Parse(tmp[21]);
        ly0[st] =  double.Parse(tmp[22]) * Math.Cos(deg) - double.Parse(tmp[23])*Math.Sin(deg);
        my0[st] =  double.Parse(tmp[22]) * Math.Sin(deg) + double.Parse(tmp[23])*Math.Cos(deg);
        ny0[st] =  double.Parse(tmp[24]);
        lz0[st] =  double.Parse(tmp[25]) * Math.Cos(deg) - double.Parse(tmp[26])*Math.Sin(deg);
        mz0[st] =  double.Parse(tmp[25]) * Math.Sin(deg) +double.Parse(tmp[26])*Math.Cos(deg);
        nz0[st] =  double.Parse(tmp[27]);
        px1[st] = double.Parse(tmp[28]);
        px2[st] = double.Parse(tmp[29]);
        py1[st] = double.Parse(tmp[30]);
        py2[st] = double.Parse(tmp[31]);
        pz1[st] = double.Parse(tmp[32]);
        pz2[st] = double.Parse(tmp[33]);
        mx1[st] = double.Parse(tmp[34]);
        mx2[st] = double.Parse(tmp[35]);
        my1[st] = double.Parse(tmp[36]);
        my2[st] = double.Parse(tmp[37]);
        mz1[st] = double.Parse(tmp[38]);
        mz2[st] = double.Parse(tmp[39]);
        u1[st] = double.Parse(tmp[40]);
        u2[st] = double.Parse(tmp[41]);
        v1[st] = double.Parse(tmp[42]);
        v2[st] = double.Parse(tmp[43]);
        w1[st] = double.Parse(tmp[44]);
        w2[st] = double.Parse(tmp[45]);
        tx1[st] = double.Parse(tmp[46]);
        tx2[st] = double.Parse(tmp[47]);
        ty1[st] = double.Parse(tmp[48]);
        ty2[st] = double.Parse(tmp[49]);
        tz1[st] = double.Parse(tmp[50]);
        tz2[st] = double.Parse(tmp[51]);
        ry1[st] = double.Parse(tmp[52]);
        ry2[st] = double.Parse(tmp[53]);
        rz1[st] = double.Parse(tmp[54]);
        rz2[st] = double.Parse(tmp[55]);
        pf_y1[st] = int.Parse(tmp[56]);
        pf_y2[st] = int.Parse(tmp[57]);
        pf_z1[st] = int.Parse(tmp[58]);
        pf_z2[st] = int.Parse(tmp[59]);
        mf_y1[st] = int.Parse(tmp[60]);
        mf_y2[st] = int.Parse(tmp[61]);
        mf_z1[st] = int.Parse(tmp[62]);
        mf_z2[st] = int.Parse(tmp[63]);
        down_y1[st] = int.Parse(tmp[64]);
        down_y2[st] = int.Parse(tmp[65]);
        down_z1[st] = int.Parse(tmp[66]);
        down_z2[st] = int.Parse(tmp[67]);
        Mpy1_max[st] = double.Parse(tmp[68]);
        Mpy1_min[st] = double.Parse(tmp[69]);
        Mpy2_max[st] = double.Parse(tmp[70]);
        Mpy2_min[st] = double.Parse(tmp[71]);
        Mpz1_max[st] = double.Parse(tmp[72]);
        Mpz1_min[st] = double.Parse(tmp[73]);
        Mpz2_max[st] = double.Parse(tmp[74]);
        Mpz2_min[st] = double.Parse(tmp[75]);
      }

      // Any failure while reading frames ends the reading and goes to the catch. A short last
      // frame makes ReadLine return null and Split throw. A bad number makes Parse throw.
      try
      {
        for(st = SprInc_old+1; st<=SprInc; st++)
        {
          // start is parsed inside the try, so a non-numeric start lands in the catch with no
          // frames read. A start below 2 sets br1 and br2 of this model's springs to 50000.
          if(int.Parse(start)<2)
          {
            br1[st] = 50000;
            br2[st] = 50000;
          }
        }
        // "50000" or "end" in the end box means read frames until the file runs out.
        if(EndText == "50000" || EndText == "end")
        {
        // Each frame is one ground line, then one line per node of this model, then one line per
        // spring. The header counts fix the frame size.
        while(sr.Peek()>-1)
          {

          // Column 0 is kept for the initial state, so 2000 frames fit. On the 2001st the message
          // is shown and Read_Nmax steps back to 2000.
          k=k+1;
          label5.Text = k.ToString();
          Read_Nmax = k;
            if(k>2000)
            {
              MessageBox.Show("軌跡が2000を超えました");
              Read_Nmax = k-1;
              break;
            }

            // The ground line is read for every model to step past it, but only model 1 stores it
            // through ground.
            tmp = sr.ReadLine().Split(new char[]{','});
            if(model_number==1){ground(k,tmp);}
            for(st=i+1;st<=EleInc;st++)
            {
             tmp = sr.ReadLine().Split(new char[]{','});
             // Frame positions get the same rotation and shift as the initial rows and are stored
             // as float.
             TrajX[st,k] = float.Parse(tmp[0])*(float)Math.Cos(deg) - float.Parse(tmp[1])*(float)Math.Sin(deg) +(float)dis_x;
             TrajY[st,k] = float.Parse(tmp[0])*(float)Math.Sin(deg) + float.Parse(tmp[1])*(float)Math.Cos(deg) +(float)dis_y;
             TrajZ[st,k] = float.Parse(tmp[2]);
             TrajForceX[st,k] = float.Parse(tmp[3]);
             TrajForceY[st,k] = float.Parse(tmp[4]);
             TrajForceZ[st,k] = float.Parse(tmp[5]);
            }

            for(st=SprInc_old+1;st<=SprInc;st++)
            {
             tmp = sr.ReadLine().Split(new char[]{','});
             // Each spring line holds a break flag, the rotated direction cosine triples and eight
             // integer flags.
             TrajBreakFlag[st,k] = int.Parse(tmp[0]);
             t_lx0[st,k] =  float.Parse(tmp[1]) * (float)Math.Cos(deg) - float.Parse(tmp[2])*(float)Math.Sin(deg);
             t_mx0[st,k] =  float.Parse(tmp[1]) * (float)Math.Sin(deg) + float.Parse(tmp[2])*(float)Math.Cos(deg);
             t_nx0[st,k] =  float.Parse(tmp[3]);
             t_ly0[st,k] =  float.Parse(tmp[4]) * (float)Math.Cos(deg) - float.Parse(tmp[5])*(float)Math.Sin(deg);
             t_my0[st,k] =  float.Parse(tmp[4]) * (float)Math.Sin(deg) + float.Parse(tmp[5])*(float)Math.Cos(deg);
             t_ny0[st,k] =  float.Parse(tmp[6]);
             t_lz0[st,k] =  float.Parse(tmp[7]) * (float)Math.Cos(deg) - float.Parse(tmp[8])*(float)Math.Sin(deg);
             t_mz0[st,k] =  float.Parse(tmp[7]) * (float)Math.Sin(deg) + float.Parse(tmp[8])*(float)Math.Cos(deg);
             t_nz0[st,k] =  float.Parse(tmp[9]);
             t_pf_y1[st,k] = int.Parse(tmp[10]);
             t_pf_y2[st,k] = int.Parse(tmp[11]);
             t_pf_z1[st,k] = int.Parse(tmp[12]);
             t_pf_z2[st,k] = int.Parse(tmp[13]);
             t_mf_y1[st,k] = int.Parse(tmp[14]);
             t_mf_y2[st,k] = int.Parse(tmp[15]);
             t_mf_z1[st,k] = int.Parse(tmp[16]);
             t_mf_z2[st,k] = int.Parse(tmp[17]);
            }
          }
        }
        else
          {
            // EndText is the last frame to read and start the first one kept. Frames before start
            // are still read to move past them, but k stays 0, so they land in column 0. The
            // initial state overwrites that column after the loop. Example: start 3 and EndText 5
            // send frames 1 and 2 to column 0 and frames 3, 4, 5 to columns 1, 2, 3, giving
            // Read_Nmax 3.
            for(j=1;j<int.Parse(EndText)+1;j++)
            {
            if(j>int.Parse(start)-1)
              {k = k + 1;}
            // Read_Nmax is set only after this check, so on overflow it stays at 2000.
            if(k>2000)
            {
              MessageBox.Show("軌跡が2000を超えました");
              break;
            }

            label5.Text = k.ToString();
            Read_Nmax = k;
            // The frame layout matches the open-ended branch: ground line, node lines, spring
            // lines.
            tmp = sr.ReadLine().Split(new char[]{','});
            if(model_number==1){ground(k,tmp);}
            for(st=i+1;st<=EleInc;st++)
            {
             tmp = sr.ReadLine().Split(new char[]{','});
             TrajX[st,k] = float.Parse(tmp[0])*(float)Math.Cos(deg) - float.Parse(tmp[1])*(float)Math.Sin(deg) + (float)dis_x;
             TrajY[st,k] = float.Parse(tmp[0])*(float)Math.Sin(deg) + float.Parse(tmp[1])*(float)Math.Cos(deg) + (float)dis_y;
             TrajZ[st,k] = float.Parse(tmp[2]);
             TrajForceX[st,k] = float.Parse(tmp[3]);
             TrajForceY[st,k] = float.Parse(tmp[4]);
              TrajForceZ[st,k] = float.Parse(tmp[5]);
            }

            for(st=SprInc_old+1;st<=SprInc;st++)
            {
             tmp = sr.ReadLine().Split(new char[]{','});
             TrajBreakFlag[st,k] = int.Parse(tmp[0]);
             t_lx0[st,k] =  float.Parse(tmp[1]) * (float)Math.Cos(deg) - float.Parse(tmp[2])*(float)Math.Sin(deg);
             t_mx0[st,k] =  float.Parse(tmp[1]) * (float)Math.Sin(deg) + float.Parse(tmp[2])*(float)Math.Cos(deg);
             t_nx0[st,k] =  float.Parse(tmp[3]);
             t_ly0[st,k] =  float.Parse(tmp[4]) * (float)Math.Cos(deg) - float.Parse(tmp[5])*(float)Math.Sin(deg);
             t_my0[st,k] =  float.Parse(tmp[4]) * (float)Math.Sin(deg) + float.Parse(tmp[5])*(float)Math.Cos(deg);
             t_ny0[st,k] =  float.Parse(tmp[6]);
             t_lz0[st,k] =  float.Parse(tmp[7]) * (float)Math.Cos(deg) - float.Parse(tmp[8])*(float)Math.Sin(deg);
             t_mz0[st,k] =  float.Parse(tmp[7]) * (float)Math.Sin(deg) + float.Parse(tmp[8])*(float)Math.Cos(deg);
             t_nz0[st,k] =  float.Parse(tmp[9]);
             t_pf_y1[st,k] = int.Parse(tmp[10]);
             t_pf_y2[st,k] = int.Parse(tmp[11]);
             t_pf_z1[st,k] = int.Parse(tmp[12]);
             t_pf_z2[st,k] = int.Parse(tmp[13]);
             t_mf_y1[st,k] = int.Parse(tmp[14]);
             t_mf_y2[st,k] = int.Parse(tmp[15]);
             t_mf_z1[st,k] = int.Parse(tmp[16]);
             t_mf_z2[st,k] = int.Parse(tmp[17]);
            }
          }
        }
      }
      catch (Exception){Read_Nmax = Math.Max(k-1,0);}

      // The reader is closed after the frames whether reading ended at the file's end, at the cap,
      // at EndText or in the catch.
      sr.Close();
      // Ground step 0 copies step 1, and the first ground values are kept in GL_x_start,
      // GL_y_start and GL_z_start. These values come from ground while model 1 was read.
      GlobalX[0] = GlobalX[1];
      GlobalY[0] = GlobalY[1];
      GlobalZ[0] = GlobalZ[1];
      GL_x_start = GlobalX[1];
      GL_y_start = GlobalY[1];
      GL_z_start = GlobalZ[1];



      // Column 0 is filled last from the initial node rows, overwriting what skipped frames left
      // there, so step 0 shows the initial state.
      for(st=i+1;st<=EleInc;st++)
      {
         TrajX[st,0] = (float)NodeX[st];
         TrajY[st,0] = (float)NodeY[st];
         TrajZ[st,0] = (float)NodeZ[st];
         TrajForceX[st,0] = (float)NodeForceX[st];
         TrajForceY[st,0] = (float)NodeForceY[st];
         TrajForceZ[st,0] = (float)NodeForceZ[st];
       }
      // For springs only the eight integer flags are copied into column 0 from the initial rows.
      for(st=SprInc_old+1;st<=SprInc;st++)
      {
          t_pf_y1[st,0] = pf_y1[st];
          t_pf_y2[st,0] = pf_y2[st];
          t_pf_z1[st,0] = pf_z1[st];
          t_pf_z2[st,0] = pf_z2[st];
          t_mf_y1[st,0] = mf_y1[st];
          t_mf_y2[st,0] = mf_y2[st];
          t_mf_z1[st,0] = mf_z1[st];
          t_mf_z2[st,0] = mf_z2[st];
          }
      // button12 is enabled even when frame reading stopped early through the catch.
      button12.Enabled=true;
    }




    //the ground motion of step k, read with the first model
    private void ground(int k, string[] tmp)
    {
      // The first three fields of the frame's ground line are stored as they are, with no rotation
      // or shift.
      GlobalX[k] = double.Parse(tmp[0]);
      GlobalY[k] = double.Parse(tmp[1]);
      GlobalZ[k] = double.Parse(tmp[2]);
      // Gx1, Gy1 and Gz1 track the largest ground values, and Gx2, Gy2 and Gz2 the smallest. They
      // are not reset here, so they span every frame read so far.
      if(Gx1<GlobalX[k]){Gx1=GlobalX[k];}
      if(Gx2>GlobalX[k]){Gx2=GlobalX[k];}
      if(Gy1<GlobalY[k]){Gy1=GlobalY[k];}
      if(Gy2>GlobalY[k]){Gy2=GlobalY[k];}
      if(Gz1<GlobalZ[k]){Gz1=GlobalZ[k];}
      if(Gz2>GlobalZ[k]){Gz2=GlobalZ[k];}
    }

    //node, spring and step arrays for the models loaded in the window
    private void traj_array(int elements, int springs)
    {
      // Rows are indexed by global node or spring number, and input_func uses 1..EleInc and
      // 1..SprInc, so elements and springs must exceed the final totals. The 2001 columns give
      // column 0 for the initial state plus the 2000 frames input_func allows.
      input.init_array(elements, springs);
      TrajX = new float[elements,2001];
      TrajY = new float[elements,2001];
      TrajZ = new float[elements,2001];
      TrajForceX = new float[elements,2001];
      TrajForceY = new float[elements,2001];
      TrajForceZ = new float[elements,2001];
      TrajBreakFlag = new int[springs,2001];
      t_lx0 = new float[springs,2001];
      t_mx0 = new float[springs,2001];
      t_nx0 = new float[springs,2001];
      t_ly0 = new float[springs,2001];
      t_my0 = new float[springs,2001];
      t_ny0 = new float[springs,2001];
      t_lz0 = new float[springs,2001];
      t_mz0 = new float[springs,2001];
      t_nz0 = new float[springs,2001];
      t_pf_y1 = new int[springs,2001];
      t_pf_y2 = new int[springs,2001];
      t_pf_z1 = new int[springs,2001];
      t_pf_z2 = new int[springs,2001];
      t_mf_y1 = new int[springs,2001];
      t_mf_y2 = new int[springs,2001];
      t_mf_z1 = new int[springs,2001];
      t_mf_z2 = new int[springs,2001];
    }

    /// <summary>
    /// Reads a roof file and appends its polygons after roof_N, linking each vertex to a node.
    /// Vertices get the same rotation by deg and shift by dis_x and dis_y as the models. roof_N is
    /// not reset here, so repeated calls grow one list.
    /// </summary>
    private void func_roof( double dis_x,double dis_y,double deg,string roof_text)
    {

      int i,j;
      double r;

      System.IO.StreamReader sr = new System.IO.StreamReader(roof_text,Encoding.Default);

        // The first line picks the format: a first field equal to roof selects the counted-polygon
        // format, and anything else selects the four-line format.
        SplitFields = sr.ReadLine().Split(new char[]{','});

      if(SplitFields[0]=="roof")
      {
        // Counted format: each polygon starts with a line holding its vertex count, followed by
        // that many x,y,z lines.
        while(sr.Peek()>-1)
          {

            roof_N = roof_N + 1;
            SplitFields = sr.ReadLine().Split(new char[]{','});
            roof_number[roof_N] =  int.Parse(SplitFields[0]);

            for(i=0;i<roof_number[roof_N];i++)
            {
              SplitFields = sr.ReadLine().Split(new char[]{','});
              roof_x[roof_N,i] =  float.Parse(SplitFields[0]) * (float)Math.Cos(deg) - float.Parse(SplitFields[1])*(float)Math.Sin(deg)+ (float)dis_x;
              roof_y[roof_N,i] =  float.Parse(SplitFields[0]) * (float)Math.Sin(deg) + float.Parse(SplitFields[1])*(float)Math.Cos(deg)+ (float)dis_y;
              roof_z[roof_N,i] =  float.Parse(SplitFields[2]);

              // The nearest node is found from initial positions. r starts at 100, so only nodes
              // within a squared distance of 100 can be picked. With >=, a later node at an equal
              // distance replaces an earlier one, and with no node that close roof_EleID keeps its
              // old value. Example: a vertex at (1,0,0) with nodes at (0,0,0) and (1,2,0) gives 1
              // and 4, so the first node wins.
              r=100;
              for(j=1;j<EleInc+1;j++)
              {
                if(r>=(InitNodeX[j]-roof_x[roof_N,i])*(InitNodeX[j]-roof_x[roof_N,i])+(InitNodeY[j]-roof_y[roof_N,i])*(InitNodeY[j]-roof_y[roof_N,i])+(InitNodeZ[j]-roof_z[roof_N,i])*(InitNodeZ[j]-roof_z[roof_N,i]))
                {
                  r = (InitNodeX[j]-roof_x[roof_N,i])*(InitNodeX[j]-roof_x[roof_N,i])+(InitNodeY[j]-roof_y[roof_N,i])*(InitNodeY[j]-roof_y[roof_N,i])+(InitNodeZ[j]-roof_z[roof_N,i])*(InitNodeZ[j]-roof_z[roof_N,i]);
                  roof_EleID[roof_N,i] = j ;
                }
              }

            }
          }
      }
      else
      {
        // The four-line format has no header, so the file is opened again to read the first line
        // that sr already consumed.
        System.IO.StreamReader sr2 = new System.IO.StreamReader(roof_text,Encoding.Default);

        // Every four lines form one quadrilateral, so roof_number is fixed at 4. A line count that
        // is not a multiple of four makes ReadLine return null and Split throw out of this method.
        while(sr2.Peek()>-1)
          {
            roof_N = roof_N + 1;
            roof_number[roof_N] =  4;
            SplitFields = sr2.ReadLine().Split(new char[]{','});
            roof_x[roof_N,0] =  float.Parse(SplitFields[0]) * (float)Math.Cos(deg) - float.Parse(SplitFields[1])*(float)Math.Sin(deg)+ (float)dis_x;
            roof_y[roof_N,0] =  float.Parse(SplitFields[0]) * (float)Math.Sin(deg) + float.Parse(SplitFields[1])*(float)Math.Cos(deg)+ (float)dis_y;
            roof_z[roof_N,0] =  float.Parse(SplitFields[2]);
            // A line with only x,y,z gets both node links from the nearest-node search. A longer
            // line gives two node numbers directly in fields 3 and 4.
            if(SplitFields.Length<4)
            {
              r=100;
              for(j=1;j<EleInc+1;j++)
              {
                if(r>=(InitNodeX[j]-roof_x[roof_N,0])*(InitNodeX[j]-roof_x[roof_N,0])+(InitNodeY[j]-roof_y[roof_N,0])*(InitNodeY[j]-roof_y[roof_N,0])+(InitNodeZ[j]-roof_z[roof_N,0])*(InitNodeZ[j]-roof_z[roof_N,0]))
                {
                  r = (InitNodeX[j]-roof_x[roof_N,0])*(InitNodeX[j]-roof_x[roof_N,0])+(InitNodeY[j]-roof_y[roof_N,0])*(InitNodeY[j]-roof_y[roof_N,0])+(InitNodeZ[j]-roof_z[roof_N,0])*(InitNodeZ[j]-roof_z[roof_N,0]);
                  roof_EleID[roof_N,0] = j ;
                  roof_EleID2[roof_N,0] = j ;
                }
              }
            }
            else
            {
              roof_EleID[roof_N,0] = int.Parse(SplitFields[3]) ;
              roof_EleID2[roof_N,0] = int.Parse(SplitFields[4]) ;
            }
            // A sixth field names a file for this roof. It is stored per roof, so when several of
            // the four lines carry one, the last line read wins.
            if(SplitFields.Length>5)
            {
              roof_file[roof_N] = SplitFields[5] ;
            }


            // The second, third and fourth vertices repeat the same steps for columns 1, 2 and 3.
            SplitFields = sr2.ReadLine().Split(new char[]{','});
            roof_x[roof_N,1] =  float.Parse(SplitFields[0]) * (float)Math.Cos(deg) - float.Parse(SplitFields[1])*(float)Math.Sin(deg)+ (float)dis_x;
            roof_y[roof_N,1] =  float.Parse(SplitFields[0]) * (float)Math.Sin(deg) + float.Parse(SplitFields[1])*(float)Math.Cos(deg)+ (float)dis_y;
            roof_z[roof_N,1] =  float.Parse(SplitFields[2]);
            if(SplitFields.Length<4)
            {
              r=100;
              for(j=1;j<EleInc+1;j++)
              {
                if(r>=(InitNodeX[j]-roof_x[roof_N,1])*(InitNodeX[j]-roof_x[roof_N,1])+(InitNodeY[j]-roof_y[roof_N,1])*(InitNodeY[j]-roof_y[roof_N,1])+(InitNodeZ[j]-roof_z[roof_N,1])*(InitNodeZ[j]-roof_z[roof_N,1]))
                {
                  r = (InitNodeX[j]-roof_x[roof_N,1])*(InitNodeX[j]-roof_x[roof_N,1])+(InitNodeY[j]-roof_y[roof_N,1])*(InitNodeY[j]-roof_y[roof_N,1])+(InitNodeZ[j]-roof_z[roof_N,1])*(InitNodeZ[j]-roof_z[roof_N,1]);
                  roof_EleID[roof_N,1] = j ;
                  roof_EleID2[roof_N,1] = j ;
                }
              }
            }
            else
            {
              roof_EleID[roof_N,1] = int.Parse(SplitFields[3]) ;
              roof_EleID2[roof_N,1] = int.Parse(SplitFields[4]) ;
            }
            if(SplitFields.Length>5)
            {
              roof_file[roof_N] = SplitFields[5] ;
            }


            SplitFields = sr2.ReadLine().Split(new char[]{','});
            roof_x[roof_N,2] =  float.Parse(SplitFields[0]) * (float)Math.Cos(deg) - float.Parse(SplitFields[1])*(float)Math.Sin(deg)+ (float)dis_x;
            roof_y[roof_N,2] =  float.Parse(SplitFields[0]) * (float)Math.Sin(deg) + float.Parse(SplitFields[1])*(float)Math.Cos(deg)+ (float)dis_y;
            roof_z[roof_N,2] =  float.Parse(SplitFields[2]);
            if(SplitFields.Length<4)
            {
              r=100;
              for(j=1;j<EleInc+1;j++)
              {
                if(r>=(InitNodeX[j]-roof_x[roof_N,2])*(InitNodeX[j]-roof_x[roof_N,2])+(InitNodeY[j]-roof_y[roof_N,2])*(InitNodeY[j]-roof_y[roof_N,2])+(InitNodeZ[j]-roof_z[roof_N,2])*(InitNodeZ[j]-roof_z[roof_N,2]))
                {
                  r = (InitNodeX[j]-roof_x[roof_N,2])*(InitNodeX[j]-roof_x[roof_N,2])+(InitNodeY[j]-roof_y[roof_N,2])*(InitNodeY[j]-roof_y[roof_N,2])+(InitNodeZ[j]-roof_z[roof_N,2])*(InitNodeZ[j]-roof_z[roof_N,2]);
                  roof_EleID[roof_N,2] = j ;
                  roof_EleID2[roof_N,2] = j ;
                }
              }
            }
            else
            {
              roof_EleID[roof_N,2] = int.Parse(SplitFields[3]) ;
              roof_EleID2[roof_N,2] = int.Parse(SplitFields[4]) ;
            }
            if(SplitFields.Length>5)
            {
              roof_file[roof_N] = SplitFields[5] ;
            }



            SplitFields = sr2.ReadLine().Split(new char[]{','});
            roof_x[roof_N,3] =  float.Parse(SplitFields[0]) * (float)Math.Cos(deg) - float.Parse(SplitFields[1])*(float)Math.Sin(deg)+ (float)dis_x;
            roof_y[roof_N,3] =  float.Parse(SplitFields[0]) * (float)Math.Sin(deg) + float.Parse(SplitFields[1])*(float)Math.Cos(deg)+ (float)dis_y;
            roof_z[roof_N,3] =  float.Parse(SplitFields[2]);
            if(SplitFields.Length<4)
            {
              r=100;
              for(j=1;j<EleInc+1;j++)
              {
                if(r>=(InitNodeX[j]-roof_x[roof_N,3])*(InitNodeX[j]-roof_x[roof_N,3])+(InitNodeY[j]-roof_y[roof_N,3])*(InitNodeY[j]-roof_y[roof_N,3])+(InitNodeZ[j]-roof_z[roof_N,3])*(InitNodeZ[j]-roof_z[roof_N,3]))
                {
                  r = (InitNodeX[j]-roof_x[roof_N,3])*(InitNodeX[j]-roof_x[roof_N,3])+(InitNodeY[j]-roof_y[roof_N,3])*(InitNodeY[j]-roof_y[roof_N,3])+(InitNodeZ[j]-roof_z[roof_N,3])*(InitNodeZ[j]-roof_z[roof_N,3]);
                  roof_EleID[roof_N,3] = j ;
                  roof_EleID2[roof_N,3] = j ;
                }
              }
            }
            else
            {
              roof_EleID[roof_N,3] = int.Parse(SplitFields[3]) ;
              roof_EleID2[roof_N,3] = int.Parse(SplitFields[4]) ;
            }
            if(SplitFields.Length>5)
            {
              roof_file[roof_N] = SplitFields[5] ;
            }
          }
          sr2.Close();
      }

      // sr was opened for the format check and is closed only here, after either branch.
      sr.Close();
    }

    /// <summary>
    /// Loads the roof for the first model box, placed by x_0, y_0 and deg1. roof_N is reset to 0
    /// first, so this replaces the list, while the other roof buttons append to it.
    /// </summary>
    private void button13_Click(object sender, System.EventArgs e)
    {
      OpenFileDialog ofd1=new OpenFileDialog();

      ofd1.Filter="csv file(*.csv)|*.csv|All file(*.*)|*.*";
      ofd1.Title="Please choose roof file";

      // Cancelling the dialog leaves roof_N and the loaded roofs unchanged.
      if(ofd1.ShowDialog()==DialogResult.OK)
      {
       roof_N=0;
       r1.Text=ofd1.FileName;
       // The placement boxes are parsed before func_roof runs, so a non-numeric entry throws
       // before the file is opened, though r1 already shows the path.
       func_roof(double.Parse(x_0.Text),double.Parse(y_0.Text),double.Parse(deg1.Text),r1.Text);
      }
    }

    /// <summary>
    /// Appends the roof for the second box, placed by x1, y1 and deg2. The x and y boxes are
    /// numbered one lower than the deg box, and the path is shown in r2.
    /// </summary>
    private void button20_Click(object sender, System.EventArgs e)
    {
      OpenFileDialog ofd1=new OpenFileDialog();

      ofd1.Filter="csv file(*.csv)|*.csv|All file(*.*)|*.*";
      ofd1.Title="Please choose roof file";

      if(ofd1.ShowDialog()==DialogResult.OK)
      {
        r2.Text=ofd1.FileName;
        func_roof(double.Parse(x1.Text),double.Parse(y1.Text),double.Parse(deg2.Text),r2.Text);
      }
    }

    /// <summary>
    /// Appends the third roof with x2, y2 and deg3 and shows the path in r3.
    /// </summary>
    private void button21_Click(object sender, System.EventArgs e)
    {
      OpenFileDialog ofd1=new OpenFileDialog();

      ofd1.Filter="csv file(*.csv)|*.csv|All file(*.*)|*.*";
      ofd1.Title="Please choose roof file";

      if(ofd1.ShowDialog()==DialogResult.OK)
      {
        r3.Text=ofd1.FileName;
        func_roof(double.Parse(x2.Text),double.Parse(y2.Text),double.Parse(deg3.Text),r3.Text);
      }
    }

    /// <summary>
    /// Appends the fourth roof with x3, y3 and deg4 and shows the path in r4.
    /// </summary>
    private void button22_Click(object sender, System.EventArgs e)
    {
      OpenFileDialog ofd1=new OpenFileDialog();

      ofd1.Filter="csv file(*.csv)|*.csv|All file(*.*)|*.*";
      ofd1.Title="Please choose roof file";

      if(ofd1.ShowDialog()==DialogResult.OK)
      {
        r4.Text=ofd1.FileName;
        func_roof(double.Parse(x3.Text),double.Parse(y3.Text),double.Parse(deg4.Text),r4.Text);
      }
    }

    /// <summary>
    /// Appends the fifth roof with x4, y4 and deg5 and shows the path in r5.
    /// </summary>
    private void button23_Click(object sender, System.EventArgs e)
    {
      OpenFileDialog ofd1=new OpenFileDialog();

      ofd1.Filter="csv file(*.csv)|*.csv|All file(*.*)|*.*";
      ofd1.Title="Please choose roof file";

      if(ofd1.ShowDialog()==DialogResult.OK)
      {
        r5.Text=ofd1.FileName;
        func_roof(double.Parse(x4.Text),double.Parse(y4.Text),double.Parse(deg5.Text),r5.Text);
      }
    }

    /// <summary>
    /// Appends the sixth roof with x5, y5 and deg6 and shows the path in r6.
    /// </summary>
    private void button24_Click(object sender, System.EventArgs e)
    {
      OpenFileDialog ofd1=new OpenFileDialog();

      ofd1.Filter="csv file(*.csv)|*.csv|All file(*.*)|*.*";
      ofd1.Title="Please choose roof file";

      if(ofd1.ShowDialog()==DialogResult.OK)
      {
        r6.Text=ofd1.FileName;
        func_roof(double.Parse(x5.Text),double.Parse(y5.Text),double.Parse(deg6.Text),r6.Text);
      }
    }

    /// <summary>
    /// Appends the seventh roof with x6, y6 and deg7 and shows the path in r7.
    /// </summary>
    private void button25_Click(object sender, System.EventArgs e)
    {
      OpenFileDialog ofd1=new OpenFileDialog();

      ofd1.Filter="csv file(*.csv)|*.csv|All file(*.*)|*.*";
      ofd1.Title="Please choose roof file";

      if(ofd1.ShowDialog()==DialogResult.OK)
      {
        r7.Text=ofd1.FileName;
        func_roof(double.Parse(x6.Text),double.Parse(y6.Text),double.Parse(deg7.Text),r7.Text);
      }
    }

    /// <summary>
    /// Appends the eighth roof with x7, y7 and deg8 and shows the path in r8.
    /// </summary>
    private void button26_Click(object sender, System.EventArgs e)
    {
      OpenFileDialog ofd1=new OpenFileDialog();

      ofd1.Filter="csv file(*.csv)|*.csv|All file(*.*)|*.*";
      ofd1.Title="Please choose roof file";

      if(ofd1.ShowDialog()==DialogResult.OK)
      {
        r8.Text=ofd1.FileName;
        func_roof(double.Parse(x7.Text),double.Parse(y7.Text),double.Parse(deg8.Text),r8.Text);
      }
    }

    /// <summary>
    /// Appends the ninth roof with x8, y8 and deg9 and shows the path in r9.
    /// </summary>
    private void button27_Click(object sender, System.EventArgs e)
    {
      OpenFileDialog ofd1=new OpenFileDialog();

      ofd1.Filter="csv file(*.csv)|*.csv|All file(*.*)|*.*";
      ofd1.Title="Please choose roof file";

      if(ofd1.ShowDialog()==DialogResult.OK)
      {
        r9.Text=ofd1.FileName;
        func_roof(double.Parse(x8.Text),double.Parse(y8.Text),double.Parse(deg9.Text),r9.Text);
      }
    }
  }

}
