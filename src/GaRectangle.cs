/*
 * Holds a rectangle and two GaPoint fields, all unset on construction.
 */
using System.Drawing;
namespace DllBasicStruct
{
    public class GaRectangle
    {
        public Rectangle rect;
        public GaPoint p1;
        public GaPoint p2;
        public GaRectangle()
        {
        }
    }
}
