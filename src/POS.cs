/*
 * Stores a float position together with the size of the board it lies on, clamping both
 * coordinates into a fixed range at construction. isValid checks that the position lies inside
 * that board. The eight has properties add a check that the neighbour in that direction is also
 * inside, so a cell on the left edge has no hasLeft, hasLeftUp or hasLeftDown.
 */
using System;
using System.Drawing;
namespace DllBasicStruct
{
    /// <summary>
    /// x:横坐标
    /// y:纵坐标
    /// </summary>
    public class POS   
    {
        public Point toPoint()
        {
            Point p = new Point((int)X, (int)Y);
            return p;
        }
        public PointF toPointF()
        {
            PointF p = new PointF(X, Y);
            return p;
        }
        public float X{
            get{
                return posX;
            }
        }
        public float Y{
            get{
                return posY;
            }
        }
        /// <summary>
        /// Convert.ToInt32 rounds to the nearest integer with halves going to even, so 2.7 gives 3
        /// and 2.5 gives 2, while toPoint truncates 2.7 to 2.
        /// </summary>
        public int iposX
        {
            get
            {
                return Convert.ToInt32(posX);
            }
        }
        public int iposY
        {
            get
            {
                return Convert.ToInt32(posY);
            }
        }
        public float posX;
        public float posY;
        public int boardSizeX;
        public int boardSizeY;
        /// <summary>
        /// Each coordinate is clamped to [minV, maxV]; with the defaults, 20000000 becomes 10000000
        /// and -20000000 becomes -10000000. Board sizes default to -1.
        /// </summary>
        public POS(float x,float y,int boardSizeX=-1,int boardSizeY=-1,int minV=-10000000,int maxV=10000000)
        {
            if (x > maxV)
                x = maxV;
            if(x<minV )
                x=minV ;
            if (y > maxV)
                y = maxV;
            if (y < minV)
                y = minV; 
            posX = x;
            posY = y;
            this.boardSizeX = boardSizeX;
            this.boardSizeY = boardSizeY;
        }
        /// <summary>
        /// Needs 0 ≤ posX ≤ boardSizeX - 1 and the same for posY; with the default size of -1 no
        /// position passes, so every has property is false as well.
        /// </summary>
        public bool isValid
        {
            get{
                return posX >= 0 && posY >= 0 && posX <= boardSizeX - 1 && posY <= boardSizeY - 1;
            }
        }
        public bool hasLeft
        {
            get{
                return isValid && posX > 0;
            }
        }
        public bool hasRight{
            get{
                return isValid && posX < boardSizeX - 1;
            }
        }
        public bool hasUp{
            get{
                return isValid && posY > 0;
            }
        }
        public bool hasDown{
            get{
                return isValid && posY < boardSizeY - 1;
            }
        }
        public bool hasLeftDown{
            get{
                return isValid && posX > 0 && posY < boardSizeY - 1;
            }
        }
        public bool hasRightDown{
            get{
                return isValid && posX < boardSizeX - 1 && posY < boardSizeY - 1;
            }
        }
        public bool hasLeftUp{
            get{
                return isValid && posX > 0 && posY > 0;
            }
        }
        public bool hasRightUp{
            get{
                return isValid && posX < boardSizeX - 1 && posY > 0;
            }
        }
    }
}
