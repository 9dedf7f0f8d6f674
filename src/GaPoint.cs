 
/*
 * Point whose integer coordinates are fixed at construction, since x and y have only getters, plus
 * a vertical and a horizontal Line left null until assigned.
 */
namespace DllBasicStruct 
{ 
    public class GaPoint
    {
        public Line verticalLine;
        public Line horizonLine;
 
        int _x;
        int _y;

        public int x
        {
            get 
            { 
                return _x;
            }
        }

        public int y
        {
            get {
                return _y;
            }
        }

        public GaPoint(int x, int y)
        {
            this._x = x;
            this._y = y;
        }
 
    }
}
