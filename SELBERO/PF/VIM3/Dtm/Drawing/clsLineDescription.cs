/*
 * Holds the start and end points of one line; both are fixed by the constructor and cannot be
 * changed afterwards.
 */
using System.Drawing;


namespace SELBERO.PF.VIM3.Dtm.Drawing
{
    class clsLineDescription
    {
        public clsLineDescription(Point startpoint, Point endpoint)
        {
            StartPoint = startpoint;
            EndPoint = endpoint;
        }

        public Point StartPoint { get; private set; }

        public Point EndPoint { get; private set; }

    }
}
