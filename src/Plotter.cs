/*
 * Projects 3D points to screen coordinates by rotating about z by -thetaC and tilting by 1.57 -
 * phaiC, then scaling by nearZ/farZ about (Xmax, Ymax). The drawing helpers map those coordinates
 * into the picture box by its size over the Xmax-Xmin and Ymax-Ymin spans. All state is static, so
 * callers set bounds, angles and sizes first and read ScreenX and ScreenY right after each
 * projection.
 */
using System;
using System.Windows.Forms;
namespace wallstat1
{
    public class Plotter
    {
        public static double Xmax, Ymax, Xmin, Ymin, thetaC,phaiC, fov,ProjectionNear,ProjectionFar,nearZ,farZ,ScreenX,ScreenY;
        public static System.Drawing.Font objfont = new System.Drawing.Font("ＭＳ Ｐゴシック", 8);
        public static float PictureBoxWidth, PictureBoxHeight;
        public static double[] cnt = new double[3];
        public static bool walk = false;
        /// <summary>
        /// The result goes to ScreenX and ScreenY. This also copies nearZ and farZ into
        /// ProjectionNear and ProjectionFar, which g_circle reads.
        /// </summary>
        public static void Project3DTo2D(double x, double y, double z)
        {
            double planeX;
            double planeY;
            double RzxA = -thetaC;
            double RzxB;
            double RzxC;
            double RyzA = 1.57 - phaiC;
            ProjectionFar = farZ;
            ProjectionNear = nearZ;

            RzxB = x * Math.Cos(RzxA) - y * Math.Sin(RzxA);
            RzxC = x * Math.Sin(RzxA) + y * Math.Cos(RzxA);
            // Since sin(0)=0 and cos(0)=1, planeX equals RzxC and planeY equals
            // -RzxB·cos(RyzA)+z·sin(RyzA); with phaiC=1.57, planeY is just z.
            planeX = -RzxB * Math.Sin(0) + RzxC * Math.Cos(0);
            planeY = -RzxB * Math.Cos(0) * Math.Cos(RyzA) - RzxC * Math.Sin(0) * Math.Cos(RyzA) + z * Math.Sin(RyzA);

            ScreenX = Xmax + ProjectionNear / ProjectionFar * planeX;
            ScreenY = Ymax - ProjectionNear / ProjectionFar * planeY;
        }
        public static void g_line(System.Drawing.Pen Pens,System.Drawing.Graphics g, double x1, double y1, double x2, double y2)
        {
            g.DrawLine(Pens, (float)(x1 / (Xmax - Xmin) * PictureBoxWidth), (float)(y1 / (Ymax - Ymin) * PictureBoxHeight), (float)(x2 / (Xmax - Xmin) * PictureBoxWidth), (float)(y2 / (Ymax - Ymin) * PictureBoxHeight));
        }
        public static void g_circle(System.Drawing.Pen Pens, System.Drawing.Graphics g, double x1, double y1, double r)
        {
            // The diameter r·near/far is not scaled by the picture box, and half of it is
            // subtracted so the circle centres on the point.
            g.DrawEllipse(Pens, (float)(x1 / (Xmax - Xmin) * PictureBoxWidth - r* ProjectionNear/ ProjectionFar /2), (float)(y1 / (Ymax - Ymin) * PictureBoxHeight -  r* ProjectionNear/ ProjectionFar /2),
                                (float)(  r* ProjectionNear/ ProjectionFar), (float)( r* ProjectionNear/ ProjectionFar));
        }
        public static void g_string(System.Drawing.Graphics g, System.Drawing.Brush brush, double x1, double y1, int i, double off_x, double off_y)
        {
            g.DrawString(i.ToString(), objfont, brush, (float)(x1 / (Xmax - Xmin) * PictureBoxWidth +off_x), (float)(y1 / (Ymax - Ymin) * PictureBoxHeight - off_y));
        }
    }
}
