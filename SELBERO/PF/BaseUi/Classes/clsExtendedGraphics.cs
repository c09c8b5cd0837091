using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SELBERO.PF.BaseUi.Classes
{
    /// <summary>
    /// Offers additional methods for drawing with the GDI+
    /// </summary>
    public class clsExtendedGraphics
    {
        #region Additional Graphics

        /// <summary>
        /// Fills a rounded rectangle
        /// </summary>
        /// <param name="graphics">Place to draw in</param>
        /// <param name="brush">Brush</param>
        /// <param name="x">Horizontal location of rectangle</param>
        /// <param name="y">Vertical location of rectangle</param>
        /// <param name="width">Width of rectangle</param>
        /// <param name="height">Height of rectangle</param>
        /// <param name="radius">Border radius</param>
        public static void FillRoundRectangle(Graphics graphics, Brush brush, int x, int y, int width, int height, int radius)
        {
            float x1 = Convert.ToSingle(x);
            float y1 = Convert.ToSingle(y);
            float width1 = Convert.ToSingle(width);
            float height1 = Convert.ToSingle(height);
            float radius1 = Convert.ToSingle(radius);

            FillRoundRectangle(graphics, brush, x1, y1, width1, height1, radius1);
        }

        /// <summary>
        /// Fills a rounded rectangle
        /// </summary>
        /// <param name="graphics">Place to draw in</param>
        /// <param name="brush">Brush</param>
        /// <param name="x">Horizontal location of rectangle</param>
        /// <param name="y">Vertical location of rectangle</param>
        /// <param name="width">Width of rectangle</param>
        /// <param name="height">Height of rectangle </param>
        /// <param name="radius">Border radius</param>
        public static void FillRoundRectangle(Graphics graphics, Brush brush, float x, float y, float width, float height, float radius)
        {
            using (GraphicsPath gp = GetRoundedRect(new RectangleF(x, y, width, height), radius))
            {
                graphics.FillPath(brush, gp);
            }
        }

        /// <summary>
        /// Draws a rounded rectangle
        /// </summary>
        /// <param name="graphics">Place to draw in</param>
        /// <param name="pen">Pen</param>
        /// <param name="x">Horizontal location of rectangle</param>
        /// <param name="y">Vertical location of rectangle</param>
        /// <param name="width">Width of rectangle</param>
        /// <param name="height">Height of rectangle</param>
        /// <param name="radius">Border radius</param>
        public static void DrawRoundRectangle(Graphics graphics, Pen pen, int x, int y, int width, int height, int radius)
        {
            float x1 = Convert.ToSingle(x);
            float y1 = Convert.ToSingle(y);
            float width1 = Convert.ToSingle(width);
            float height1 = Convert.ToSingle(height);
            float radius1 = Convert.ToSingle(radius);

            DrawRoundRectangle(graphics, pen, x1, y1, width1, height1, radius1);
        }

        /// <summary>
        /// Draws a rounded rectangle
        /// </summary>
        /// <param name="graphics">Place to draw in</param>
        /// <param name="pen">Pen</param>
        /// <param name="x">Horizontal location of rectangle</param>
        /// <param name="y">Vertical location of rectangle</param>
        /// <param name="width">Width of rectangle</param>
        /// <param name="height">Height of rectangle </param>
        /// <param name="radius">Border radius</param>
        public static void DrawRoundRectangle(Graphics graphics, Pen pen, float x, float y, float width, float height, float radius)
        {
            using (GraphicsPath gp = GetRoundedRect(new RectangleF(x, y, width, height), radius))
            {
                graphics.DrawPath(pen, gp);
            }
        }

        /// <summary>
        /// Returns the path of a rounded rectangle
        /// </summary>
        /// <param name="baseRect">Base rectangle</param>
        /// <param name="radius">Border radius</param>
        /// <returns>Path information</returns>
        public static GraphicsPath GetRoundedRect(RectangleF baseRect, float radius)
        {
            if (radius <= 0.0F)
            {
                GraphicsPath mPath = new GraphicsPath();
                mPath.AddRectangle(baseRect);
                mPath.CloseFigure();
                return mPath;
            }

            if (radius >= (Math.Min(baseRect.Width, baseRect.Height)) / 2.0)
            {
                return GetCapsule(baseRect);
            }

            float diameter = radius * 2.0F;
            SizeF sizeF = new SizeF(diameter, diameter);
            RectangleF arc = new RectangleF(baseRect.Location, sizeF);
            GraphicsPath path = new GraphicsPath();
            path.AddArc(arc, 180, 90);
            arc.X = baseRect.Right - diameter;
            path.AddArc(arc, 270, 90);
            arc.Y = baseRect.Bottom - diameter;
            path.AddArc(arc, 0, 90);
            arc.X = baseRect.Left;
            path.AddArc(arc, 90, 90);
            path.CloseFigure();
            return path;
        }

        /// <summary>
        /// Returns a path that defines as oval
        /// </summary>
        /// <param name="baseRect">Base rectangle</param>
        /// <returns>Path information</returns>
        private static GraphicsPath GetCapsule(RectangleF baseRect)
        {
            float diameter;
            RectangleF arc;
            GraphicsPath path = new GraphicsPath();
            try
            {
                if (baseRect.Width > baseRect.Height)
                {
                    diameter = baseRect.Height;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    path.AddArc(arc, 90, 180);
                    arc.X = baseRect.Right - diameter;
                    path.AddArc(arc, 270, 180);
                }
                else if (baseRect.Width < baseRect.Height)
                {
                    diameter = baseRect.Width;
                    SizeF sizeF = new SizeF(diameter, diameter);
                    arc = new RectangleF(baseRect.Location, sizeF);
                    path.AddArc(arc, 180, 180);
                    arc.Y = baseRect.Bottom - diameter;
                    path.AddArc(arc, 0, 180);
                }
                else
                {
                    path.AddEllipse(baseRect);
                }
            }
            catch (Exception)
            {
                path.AddEllipse(baseRect);
            }
            finally
            {
                path.CloseFigure();
            }

            return path;
        }

        #endregion Additional Graphics
    }
}
