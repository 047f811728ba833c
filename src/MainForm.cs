/*
 * Event handlers for the main form that load simulation and measurement files into fields shared
 * across this partial class. The result loader reads a header with element and spring counts, one
 * row per element, one row per spring, and then repeated time-step blocks into 2-D trajectory
 * arrays. Step 0 of those arrays is filled afterwards from the header rows. The measurement loader
 * reads point coordinates and index pairs from a settings file, then samples an image-measurement
 * CSV into t_M_x/y/z. The model handlers each set model_number, pass start x, y and an angle from
 * text boxes with a chosen file to input_func, and store SprInc_old into SprInc_models; only the
 * model-1 handler first resets EleInc, SprInc and the G bounds and calls traj_array.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;


namespace wallstat1 {
    public partial class MainForm : System.Windows.Forms.Form {
        /// <summary>
        /// Loads a result CSV chosen by the user. All per-element and per-spring arrays are filled
        /// from index 1 upward, and index 0 is never written by the parsing loops.
        /// </summary>
        private void button11_Click(object sender, System.EventArgs e) {
            int i;
            int j;
            string[] buf;
            System.Windows.Forms.OpenFileDialog ofd = new OpenFileDialog();

            ofd.Filter = "csvファイル(*.csv)|*.csv|すべてのファイル(*.*)|*.*";
            ofd.Title = "結果ﾌｧｲﾙを選んでください";

            i = 0;
            j = 0;

            if (ofd.ShowDialog() == DialogResult.OK) {
                this.textBox3.Text = ofd.FileName;

                System.IO.StreamReader sr1 = new System.IO.StreamReader(this.textBox3.Text, System.Text.Encoding.Default);

                // The header gives the element count in field 0, the spring count in field 1, and
                // a string kept in template in field 2. input.init_array receives both counts
                // before any row below is stored.
                buf = sr1.ReadLine().Split(',');

                EleInc = int.Parse(buf[0]);
                SprInc = int.Parse(buf[1]);
                template = buf[2];
                input.init_array(EleInc, SprInc);


                // Reads exactly EleInc lines of 39 fields (indices 0 to 38). If the file has fewer
                // lines, ReadLine returns null and Split throws; a non-numeric field makes Parse
                // throw FormatException. Parsing follows the current culture's number format.
                for (i = 1; i < EleInc + 1; i++) {
                    buf = sr1.ReadLine().Split(',');
                    UnitID[i] = int.Parse(buf[0]);
                    MemberID[i] = int.Parse(buf[1]);
                    NodeX[i] = double.Parse(buf[2]);
                    NodeY[i] = double.Parse(buf[3]);
                    NodeZ[i] = double.Parse(buf[4]);
                    NodeDispX[i] = double.Parse(buf[5]);
                    NodeDispY[i] = double.Parse(buf[6]);
                    NodeDispZ[i] = double.Parse(buf[7]);
                    NodeVelX[i] = double.Parse(buf[8]);
                    NodeVelY[i] = double.Parse(buf[9]);
                    NodeVelZ[i] = double.Parse(buf[10]);
                    NodeForceX[i] = double.Parse(buf[11]);
                    NodeForceY[i] = double.Parse(buf[12]);
                    NodeForceZ[i] = double.Parse(buf[13]);
                    tx[i] = double.Parse(buf[14]);
                    ty[i] = double.Parse(buf[15]);
                    tz[i] = double.Parse(buf[16]);
                    dtx[i] = double.Parse(buf[17]);
                    dty[i] = double.Parse(buf[18]);
                    dtz[i] = double.Parse(buf[19]);
                    vtx[i] = double.Parse(buf[20]);
                    vty[i] = double.Parse(buf[21]);
                    vtz[i] = double.Parse(buf[22]);
                    mx[i] = double.Parse(buf[23]);
                    my[i] = double.Parse(buf[24]);
                    mz[i] = double.Parse(buf[25]);
                    mg[i] = double.Parse(buf[26]);
                    NodeWidth[i] = double.Parse(buf[27]);
                    NodeHeight[i] = double.Parse(buf[28]);
                    InitNodeX[i] = double.Parse(buf[29]);
                    InitNodeY[i] = double.Parse(buf[30]);
                    InitNodeZ[i] = double.Parse(buf[31]);
                    ax0[i] = double.Parse(buf[32]);
                    ay0[i] = double.Parse(buf[33]);
                    az0[i] = double.Parse(buf[34]);
                    atx0[i] = double.Parse(buf[35]);
                    aty0[i] = double.Parse(buf[36]);
                    atz0[i] = double.Parse(buf[37]);
                    fric[i] = int.Parse(buf[38]);
                    // Max only ever grows, over X and Z but not Y, and it is not reset here, so a
                    // larger earlier value survives. Example: nodes (X=2, Z=5) and (X=7, Z=1)
                    // leave Max at 7 if it started below that.
                    if (Max < NodeX[i]) {
                        Max = NodeX[i];
                    }
                    if (Max < NodeZ[i]) {
                        Max = NodeZ[i];
                    }
                }

                // Reads exactly SprInc lines, each needing 76 fields (indices 0 to 75); a shorter
                // row throws IndexOutOfRangeException.
                for (i = 1; i < SprInc + 1; i++) {
                    buf = sr1.ReadLine().Split(',');
                    SpringStartIndex[i] = int.Parse(buf[0]);
                    SpringEndIndex[i] = int.Parse(buf[1]);
                    ParmID[i] = int.Parse(buf[2]);
                    SpringType[i] = int.Parse(buf[3]);
                    SpringBreakFlag[i] = int.Parse(buf[4]);
                    SpringTime[i] = double.Parse(buf[5]);
                    SpringMaxRatio[i] = double.Parse(buf[6]);
                    p1[i] = int.Parse(buf[7]);
                    p2[i] = int.Parse(buf[8]);
                    SpringUnMax[i] = double.Parse(buf[9]);
                    SpringUnMin[i] = double.Parse(buf[10]);
                    SpringEnMax[i] = double.Parse(buf[11]);
                    SpringFnForce[i] = double.Parse(buf[12]);
                    D0[i] = double.Parse(buf[13]);
                    SpringFlag[i] = int.Parse(buf[14]);
                    unMax[i] = double.Parse(buf[15]);
                    unMin[i] = double.Parse(buf[16]);
                    enMax[i] = double.Parse(buf[17]);
                    enMin[i] = double.Parse(buf[18]);
                    lx0[i] = double.Parse(buf[19]);
                    mx0[i] = double.Parse(buf[20]);
                    nx0[i] = double.Parse(buf[21]);
                    ly0[i] = double.Parse(buf[22]);
                    my0[i] = double.Parse(buf[23]);
                    ny0[i] = double.Parse(buf[24]);
                    lz0[i] = double.Parse(buf[25]);
                    mz0[i] = double.Parse(buf[26]);
                    nz0[i] = double.Parse(buf[27]);
                    px1[i] = double.Parse(buf[28]);
                    px2[i] = double.Parse(buf[29]);
                    py1[i] = double.Parse(buf[30]);
                    py2[i] = double.Parse(buf[31]);
                    pz1[i] = double.Parse(buf[32]);
                    pz2[i] = double.Parse(buf[33]);
                    mx1[i] = double.Parse(buf[34]);
                    mx2[i] = double.Parse(buf[35]);
                    my1[i] = double.Parse(buf[36]);
                    my2[i] = double.Parse(buf[37]);
                    mz1[i] = double.Parse(buf[38]);
                    mz2[i] = double.Parse(buf[39]);
                    u1[i] = double.Parse(buf[40]);
                    u2[i] = double.Parse(buf[41]);
                    v1[i] = double.Parse(buf[42]);
                    v2[i] = double.Parse(buf[43]);
                    w1[i] = double.Parse(buf[44]);
                    w2[i] = double.Parse(buf[45]);
                    tx1[i] = double.Parse(buf[46]);
                    tx2[i] = double.Parse(buf[47]);
                    ty1[i] = double.Parse(buf[48]);
                    ty2[i] = double.Parse(buf[49]);
                    tz1[i] = double.Parse(buf[50]);
                    tz2[i] = double.Parse(buf[51]);
                    ry1[i] = double.Parse(buf[52]);
                    ry2[i] = double.Parse(buf[53]);
                    rz1[i] = double.Parse(buf[54]);
                    rz2[i] = double.Parse(buf[55]);
                    pf_y1[i] = int.Parse(buf[56]);
                    pf_y2[i] = int.Parse(buf[57]);
                    pf_z1[i] = int.Parse(buf[58]);
                    pf_z2[i] = int.Parse(buf[59]);
                    mf_y1[i] = int.Parse(buf[60]);
                    mf_y2[i] = int.Parse(buf[61]);
                    mf_z1[i] = int.Parse(buf[62]);
                    mf_z2[i] = int.Parse(buf[63]);
                    down_y1[i] = int.Parse(buf[64]);
                    down_y2[i] = int.Parse(buf[65]);
                    down_z1[i] = int.Parse(buf[66]);
                    down_z2[i] = int.Parse(buf[67]);
                    Mpy1_max[i] = double.Parse(buf[68]);
                    Mpy1_min[i] = double.Parse(buf[69]);
                    Mpy2_max[i] = double.Parse(buf[70]);
                    Mpy2_min[i] = double.Parse(buf[71]);
                    Mpz1_max[i] = double.Parse(buf[72]);
                    Mpz1_min[i] = double.Parse(buf[73]);
                    Mpz2_max[i] = double.Parse(buf[74]);
                    Mpz2_min[i] = double.Parse(buf[75]);
                }

                // The first index is the 1-based element or spring number. The second is the time
                // step 0 to 1000, with step 0 reserved for the initial state copied after the file
                // is closed.
                TrajX = new float[EleInc + 1, 1001];
                TrajY = new float[EleInc + 1, 1001];
                TrajZ = new float[EleInc + 1, 1001];
                TrajForceX = new float[EleInc + 1, 1001];
                TrajForceY = new float[EleInc + 1, 1001];
                TrajForceZ = new float[EleInc + 1, 1001];
                TrajBreakFlag = new int[SprInc + 1, 1001];
                t_lx0 = new float[SprInc + 1, 1001];
                t_mx0 = new float[SprInc + 1, 1001];
                t_nx0 = new float[SprInc + 1, 1001];
                t_ly0 = new float[SprInc + 1, 1001];
                t_my0 = new float[SprInc + 1, 1001];
                t_ny0 = new float[SprInc + 1, 1001];
                t_lz0 = new float[SprInc + 1, 1001];
                t_mz0 = new float[SprInc + 1, 1001];
                t_nz0 = new float[SprInc + 1, 1001];
                t_pf_y1 = new int[SprInc + 1, 1001];
                t_pf_y2 = new int[SprInc + 1, 1001];
                t_pf_z1 = new int[SprInc + 1, 1001];
                t_pf_z2 = new int[SprInc + 1, 1001];
                t_mf_y1 = new int[SprInc + 1, 1001];
                t_mf_y2 = new int[SprInc + 1, 1001];
                t_mf_z1 = new int[SprInc + 1, 1001];
                t_mf_z2 = new int[SprInc + 1, 1001];

                i = 0;

                // Each pass reads one whole time step: EleInc element lines of six fields
                // (position xyz, then force xyz), then SprInc spring lines of 18 fields. Peek only
                // checks that some text remains, so a partial final block makes ReadLine return
                // null and throw.
                while (sr1.Peek() > -1) {
                    i++;
                    // The label shows the current step counter while reading.
                    this.label5.Text = i.ToString();
                    // Read_Nmax ends as the number of the last step stored.
                    Read_Nmax = i;

                    // Step 1001 would exceed the second dimension, so the loop stops before
                    // reading it. Trace: after step 1000 is stored with data left, i becomes 1001,
                    // Read_Nmax is set to 1001 and then lowered back to 1000.
                    if (i > 1000) {
                        System.Windows.Forms.MessageBox.Show("軌跡が1000を超えました");
                        Read_Nmax = i - 1;
                        break;
                    }

                    for (j = 1; j <= EleInc; j++) {
                        buf = sr1.ReadLine().Split(',');
                        TrajX[j, i] = float.Parse(buf[0]);
                        TrajY[j, i] = float.Parse(buf[1]);
                        TrajZ[j, i] = float.Parse(buf[2]);
                        TrajForceX[j, i] = float.Parse(buf[3]);
                        TrajForceY[j, i] = float.Parse(buf[4]);
                        TrajForceZ[j, i] = float.Parse(buf[5]);
                    }

                    for (j = 1; j <= SprInc; j++) {
                        buf = sr1.ReadLine().Split(',');
                        TrajBreakFlag[j, i] = int.Parse(buf[0]);
                        t_lx0[j, i] = float.Parse(buf[1]);
                        t_mx0[j, i] = float.Parse(buf[2]);
                        t_nx0[j, i] = float.Parse(buf[3]);
                        t_ly0[j, i] = float.Parse(buf[4]);
                        t_my0[j, i] = float.Parse(buf[5]);
                        t_ny0[j, i] = float.Parse(buf[6]);
                        t_lz0[j, i] = float.Parse(buf[7]);
                        t_mz0[j, i] = float.Parse(buf[8]);
                        t_nz0[j, i] = float.Parse(buf[9]);

                        // Columns 10 to 17 are integers; a fractional value there makes int.Parse
                        // throw.
                        t_pf_y1[j, i] = int.Parse(buf[10]);
                        t_pf_y2[j, i] = int.Parse(buf[11]);
                        t_pf_z1[j, i] = int.Parse(buf[12]);
                        t_pf_z2[j, i] = int.Parse(buf[13]);
                        t_mf_y1[j, i] = int.Parse(buf[14]);
                        t_mf_y2[j, i] = int.Parse(buf[15]);
                        t_mf_z1[j, i] = int.Parse(buf[16]);
                        t_mf_z2[j, i] = int.Parse(buf[17]);
                    }

                }
                sr1.Close();

                // Step 0 of the element trajectories takes the header-row positions and forces,
                // narrowed from double to float.
                for (j = 1; j <= EleInc; j++) {
                    TrajX[j, 0] = (float)NodeX[j];
                    TrajY[j, 0] = (float)NodeY[j];
                    TrajZ[j, 0] = (float)NodeZ[j];
                    TrajForceX[j, 0] = (float)NodeForceX[j];
                    TrajForceY[j, 0] = (float)NodeForceY[j];
                    TrajForceZ[j, 0] = (float)NodeForceZ[j];
                }

                // Step 0 of the spring trajectories takes the nine lx0 to nz0 values and the eight
                // pf/mf flags from the spring rows.
                for (j = 1; j <= SprInc; j++) {
                    t_lx0[j, 0] = (float)lx0[j];
                    t_mx0[j, 0] = (float)mx0[j];
                    t_nx0[j, 0] = (float)nx0[j];
                    t_ly0[j, 0] = (float)ly0[j];
                    t_my0[j, 0] = (float)my0[j];
                    t_ny0[j, 0] = (float)ny0[j];
                    t_lz0[j, 0] = (float)lz0[j];
                    t_mz0[j, 0] = (float)mz0[j];
                    t_nz0[j, 0] = (float)nz0[j];
                    t_pf_y1[j, 0] = pf_y1[j];
                    t_pf_y2[j, 0] = pf_y2[j];
                    t_pf_z1[j, 0] = pf_z1[j];
                    t_pf_z2[j, 0] = pf_z2[j];
                    t_mf_y1[j, 0] = mf_y1[j];
                    t_mf_y2[j, 0] = mf_y2[j];
                    t_mf_z1[j, 0] = mf_z1[j];
                    t_mf_z2[j, 0] = mf_z2[j];


                }

                // This is reached only when every parse above succeeds, because an exception
                // leaves the handler before this line.
                button12.Enabled = true;
            }
        }

        /// <summary>
        /// Loads measurement data in two dialogs: a settings file, then an image-measurement CSV.
        /// </summary>
        private void button7_Click(object sender, System.EventArgs e) {
            int i, j;
            int measure_Count = 0;
            System.IO.StreamReader r1,r2;

            System.Windows.Forms.OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "INIファイル(*.ini)|*.ini|すべてのファイル(*.*)|*.*";
            ofd.Title = "設定ﾌｧｲﾙを選んでください";

            if (ofd.ShowDialog() == DialogResult.OK) {
                 // Movie.Measure is set as soon as the first dialog is accepted, before any file
                 // content is read.
                 Movie.Measure = true;
                 r1 = new System.IO.StreamReader(ofd.FileName, System.Text.Encoding.Default);
                 string[] buf;

                 // The first line's field 0 is M_max, the number of measured points. The next
                 // M_max lines each give x, y, z into M_x0/M_y0/M_z0 from index 1.
                 M_max = int.Parse(r1.ReadLine().Split(',')[0]);

                for (j = 1; j < M_max + 1; j++) {
                    buf = r1.ReadLine().Split(',');
                    M_x0[j] = double.Parse(buf[0]);
                    M_y0[j] = double.Parse(buf[1]);
                    M_z0[j] = double.Parse(buf[2]);
                }
                M_line_max = 0;
                // Every remaining line is a pair of point indices, stored from index 1 into
                // M_line1/M_line2. M_line_max counts the pairs and stays 0 if no lines remain.
                while (r1.Peek() > -1) {
                    M_line_max++;
                    buf = r1.ReadLine().Split(',');
                    M_line1[M_line_max] = int.Parse(buf[0]);
                    M_line2[M_line_max] = int.Parse(buf[1]);
                }
                r1.Close();

                ofd.Filter = "CSVファイル(*.csv)|*.csv|すべてのファイル(*.*)|*.*";
                ofd.Title = "画像計測ﾌｧｲﾙを選んでください";
                // The same dialog object is reused with a new filter and title. If this dialog is
                // cancelled, no measurements are read, but button12 is still enabled below.
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    r2 = new System.IO.StreamReader(ofd.FileName, System.Text.Encoding.Default);
                    this.textBox4.Text = ofd.FileName;
                    j = 0;
                    while (r2.Peek() > -1) {
                        j++;
                        buf = r2.ReadLine().Split(',');

                        if (j % 10 == 0) {
                            measure_Count++;
                        for (i = 1; i < M_max + 1; i++) {
                            t_M_x[i, measure_Count] = double.Parse(buf[(i - 1) * 3]) / 1000.0;
                            t_M_y[i, measure_Count] = double.Parse(buf[(i - 1) * 3 + 1]) / 1000.0;
                            t_M_z[i, measure_Count] = double.Parse(buf[(i - 1) * 3 + 2]) / 1000.0;
                           }
                         }
                   }
                r2.Close();
                }
                button12.Enabled = true;
            }
        }

        /// <summary>
        /// Loads the first trajectory file as model 1 and prepares the shared arrays before
        /// input_func reads it.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e) {
            System.Windows.Forms.OpenFileDialog ofd = new OpenFileDialog();

            ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
            ofd.Title = "軌跡ﾌｧｲﾙを選んでください";

            // model_number is set before the dialog, so it changes even if the user cancels.
            model_number = 1;

            if (ofd.ShowDialog() == DialogResult.OK) {
                this.textBox1.Text = ofd.FileName;

                System.IO.StreamReader sr1 = new System.IO.StreamReader(this.textBox1.Text, System.Text.Encoding.Default);
                string[] buf = sr1.ReadLine().Split(',');
                // Only the header line is read here, to size the arrays. Each count is scaled by
                // 20 and offset by 1000, so a header of 50,120 gives traj_array(2000, 3400).
                sr1.Close();

                //room for the models of the other rows
                traj_array(int.Parse(buf[0]) * 20 + 1000, int.Parse(buf[1]) * 20 + 1000);
                // Clearing the counts and setting the G bounds to plus or minus 100 happens before
                // input_func, so model 1 starts from empty totals.
                EleInc = 0;
                SprInc = 0;
                Gx1 = -100.0;
                Gy1 = -100.0;
                Gz1 = -100.0;
                Gx2 = 100.0;
                Gy2 = 100.0;
                Gz2 = 100.0;
                // Start x, start y and angle come from text boxes; non-numeric text makes
                // double.Parse throw before input_func is called.
                input_func(double.Parse(this.x_0.Text), double.Parse(this.y_0.Text), double.Parse(this.deg1.Text), this.textBox1.Text);
            }
        }

        private void button12_Click(object sender, System.EventArgs e) {
            // Opens Movie modally with this form as owner, so the call blocks until that window
            // closes.
            this.Movie.ShowDialog(this);
        }

        /// <summary>
        /// Loads model 2 with offsets from x1, y1 and deg2, without resetting counts or resizing
        /// arrays.
        /// </summary>
        private void button8_Click(object sender, System.EventArgs e) {
            System.Windows.Forms.OpenFileDialog ofd = new OpenFileDialog();

            ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
            ofd.Title = "軌跡ﾌｧｲﾙを選んでください";

            model_number = 2;

            if (ofd.ShowDialog() == DialogResult.OK) {
                this.textBox5.Text = ofd.FileName;
                input_func(double.Parse(this.x1.Text), double.Parse(this.y1.Text), double.Parse(this.deg2.Text), this.textBox5.Text);
            }

            // SprInc_models uses model_number minus one as its index. This line runs whether or
            // not a file was chosen, storing the current SprInc_old.
            SprInc_models[1] = SprInc_old;
        }

        private void menuItem4_Click(object sender, System.EventArgs e) {
            Application.Exit();
        }

        /// <summary>
        /// version.Show is called only while the form is undisposed, because Show on a disposed
        /// form throws ObjectDisposedException.
        /// </summary>
        private void menuItem2_Click(object sender, System.EventArgs e) {
            if (!(version.IsDisposed)) {
                version.Show();

            }
        }
        private void button5_Click(object sender, System.EventArgs e) {

        }

        /// <summary>
        /// Loads model 4 (slot 3) from x3, y3 and deg4; the button name does not follow the model
        /// order.
        /// </summary>
        private void button11_Click_1(object sender, System.EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new OpenFileDialog();

            ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
            ofd.Title = "軌跡ﾌｧｲﾙを選んでください";

            model_number = 4;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                this.textBox7.Text = ofd.FileName;
                input_func(double.Parse(this.x3.Text), double.Parse(this.y3.Text), double.Parse(this.deg4.Text), this.textBox7.Text);
            }

            // Runs even when the dialog is cancelled, like the other model handlers.
            SprInc_models[3] = SprInc_old;
        }

        /// <summary>
        /// Loads model 3 (slot 2) from x2, y2 and deg3.
        /// </summary>
        private void button9_Click(object sender, System.EventArgs e) {
            System.Windows.Forms.OpenFileDialog ofd = new OpenFileDialog();

            ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
            ofd.Title = "軌跡ﾌｧｲﾙを選んでください";

            model_number = 3;

            if (ofd.ShowDialog() == DialogResult.OK) {
                this.textBox6.Text = ofd.FileName;
                input_func(double.Parse(this.x2.Text), double.Parse(this.y2.Text), double.Parse(this.deg3.Text), this.textBox6.Text);
            }

            SprInc_models[2] = SprInc_old;

        }

        /// <summary>
        /// Loads model 5 (slot 4) from x4, y4 and deg5.
        /// </summary>
        private void button14_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new OpenFileDialog();

            ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
            ofd.Title = "軌跡ﾌｧｲﾙを選んでください";

            model_number = 5;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                this.textBox11.Text = ofd.FileName;
                input_func(double.Parse(this.x4.Text), double.Parse(this.y4.Text), double.Parse(this.deg5.Text), this.textBox11.Text);
            }
            SprInc_models[4] = SprInc_old;


        }

        /// <summary>
        /// Loads model 6 (slot 5) from x5, y5 and deg6.
        /// </summary>
        private void button15_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new OpenFileDialog();

            ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
            ofd.Title = "軌跡ﾌｧｲﾙを選んでください";

            model_number = 6;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                this.textBox14.Text = ofd.FileName;
                input_func(double.Parse(this.x5.Text), double.Parse(this.y5.Text), double.Parse(this.deg6.Text), this.textBox14.Text);
            }

            SprInc_models[5] = SprInc_old;

        }

        /// <summary>
        /// Loads model 7 (slot 6) from x6, y6 and deg7.
        /// </summary>
        private void button16_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new OpenFileDialog();

            ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
            ofd.Title = "軌跡ﾌｧｲﾙを選んでください";

            model_number = 7;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                this.textBox17.Text = ofd.FileName;
                input_func(double.Parse(this.x6.Text), double.Parse(this.y6.Text), double.Parse(this.deg7.Text), this.textBox17.Text);
            }

            SprInc_models[6] = SprInc_old;

        }

        /// <summary>
        /// Loads model 8 (slot 7) from x7, y7 and deg8.
        /// </summary>
        private void button17_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new OpenFileDialog();

            ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
            ofd.Title = "軌跡ﾌｧｲﾙを選んでください";

            model_number = 8;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                this.textBox20.Text = ofd.FileName;
                input_func(double.Parse(this.x7.Text), double.Parse(this.y7.Text), double.Parse(this.deg8.Text), this.textBox20.Text);
            }

            SprInc_models[7] = SprInc_old;

        }

        /// <summary>
        /// Loads model 9 (slot 8) from x8, y8 and deg9.
        /// </summary>
        private void button18_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new OpenFileDialog();

            ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
            ofd.Title = "軌跡ﾌｧｲﾙを選んでください";

            model_number = 9;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                this.textBox23.Text = ofd.FileName;
                input_func(double.Parse(this.x8.Text), double.Parse(this.y8.Text), double.Parse(this.deg9.Text), this.textBox23.Text);
            }

            SprInc_models[8] = SprInc_old;

        }

        /// <summary>
        /// Loads model 10 (slot 9). Its inputs come from StartX9, StartY9 and Angle10 rather than
        /// the x/y/deg boxes used by the other model handlers.
        /// </summary>
        private void button19_Click(object sender, System.EventArgs e)
        {

            System.Windows.Forms.OpenFileDialog ofd = new OpenFileDialog();

            ofd.Filter = "TRJファイル(*.trj)|*.trj|すべてのファイル(*.*)|*.*";
            ofd.Title = "軌跡ﾌｧｲﾙを選んでください";

            model_number = 10;

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                this.textBox26.Text = ofd.FileName;
                input_func(double.Parse(this.StartX9.Text), double.Parse(this.StartY9.Text), double.Parse(this.Angle10.Text), this.textBox26.Text);
            }

            SprInc_models[9] = SprInc_old;
        }

    }
}
