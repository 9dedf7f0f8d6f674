/*
 * Models a segment between two POS endpoints and derives its geometry on demand: slope, inverse
 * slope, angle, length, centre and bounding rectangles. Most properties recompute from p1 and p2
 * on each read, so moving an endpoint changes them at once. combineRect is the exception, since it
 * is computed once and then kept.
 */
using System;
using System.Drawing;
namespace DllBasicStruct
{ 
    public class Line
    {
         public int matchedTime = 0; //被匹配到的次数
         public POS p1;
         public POS p2;
         /// <summary>
         /// A negative width marks the rectangle as not yet computed; the getter fills it in on
         /// first read.
         /// </summary>
         private Rectangle _combineRect = new Rectangle(-1, -1, -1, -1);
        /// <summary>
        /// 组合的区域包括,开始点，到终止点的区域，用于屏蔽无用区域。
        /// </summary>
        public Rectangle combineRect
        {
            // Builds the box spanned by both endpoints, with each coordinate truncated to int: p1
            // (10, 5) and p2 (3, 8) give (3, 5, 7, 3). Later moves of p1 or p2 leave it unchanged
            // unless a rectangle of negative width is assigned.
            get
            {
                if (this._combineRect.Width < 0)
                {
                    int x = (int)getMin(p1.X, p2.X);
                    int y = (int)getMin(p1.Y, p2.Y);
                    int right = (int)getMax(p1.X, p2.X);
                    int bot = (int)getMax(p1.Y, p2.Y);
                    _combineRect = new Rectangle(x, y, right - x, bot - y);
                    return _combineRect;
                }
                else
                { 
                    return this._combineRect;
                }
            }
            set 
            {  
                _combineRect = value; 
            }
        }
        /// <summary>
        /// These endpoints get a board size of 64 by 64, which sets the bounds their isValid and
        /// has checks use; the POS constructor keeps the endpoints as given instead.
        /// </summary>
        public Line(int x1, int y1, int x2, int y2)
        {
            p1 = new POS(x1, y1, 64, 64);
            p2 = new POS(x2, y2, 64, 64);
        }

        public Line(float x1, float y1, float x2, float y2)
        {
            p1 = new POS(x1, y1, 64, 64);
            p2 = new POS(x2, y2, 64, 64);
        }
        public Line(Point p1, Point p2)
        {
            this.p1 = new POS(p1.X, p1.Y,64,64);
            this.p2 = new POS(p2.X, p2.Y,64,64);
        }
        public Line(POS p1, POS p2)
        {
            this.p1 = p1;
            this.p2 = p2;
        }
        public Line(Rectangle rect)
        {
            p1 = new POS(rect.X, rect.Y,64,64);
            p2 = new POS(rect.X + rect.Width, rect.Y + rect.Height,64,64);
        }
        public Line(RectangleF rect)
        {
            p1 = new POS(rect.X, rect.Y,64,64);
            p2 = new POS(rect.X + rect.Width, rect.Y + rect.Height,64,64);
        }
        public override string ToString()
        {
            return p1.X + "," + p1.Y + "," + p2.X + "," + p2.Y + "," + this.SlopeRate +",            "+ this.length;
        }
        public float SlopeRate
        {
            get
            {
                return getSlopeRate(p1, p2);
            }
        }
        public float DownSlopeRate
        {
            get
            {
                return getDownSlopeRate(p1, p2);
            }
        }
        /// <summary>
        /// Math.Atan returns radians between -π/2 and π/2, so the angle does not tell the two
        /// directions along the segment apart.
        /// </summary>
        public float Angle
        {
            get
            {
                return (float)(Math.Atan(SlopeRate));
            }
        }
        private float getDownSlopeRate(POS p1, POS p2)
        {
            float diffY = p2.Y - p1.Y;
            float diffX = p2.X - p1.X;
            if (diffY == 0)
                diffY = 0.00001f;
            return diffX / diffY;
        }
        /// <summary>
        /// Returns dy / dx, replacing a zero dx with 0.00001, so a vertical segment gives a large
        /// finite value rather than infinity: a rise of 2 gives 200000, and a zero-length segment
        /// gives 0 rather than NaN. getDownSlopeRate does the same with dx and dy swapped.
        /// </summary>
        private float getSlopeRate(POS p1, POS p2)
        {
            float diffY = p2.Y - p1.Y;
            float diffX = p2.X - p1.X;
            if (diffX == 0)
                diffX = 0.00001f;
            return diffY / diffX;
        }
        private float getMin(float x1, float x2)
        {
            if (x1 < x2)
                return x1;
            else
                return x2;
        }
        private float getMax(float x1, float x2)
        {
            if (x1 > x2)
                return x1;
            else
                return x2;
        }
        public RectangleF getRectF()
        {
            float left = getLeftPoint().X;
            float top = getTopPoint().Y;
            float right = getRightPoint().X;
            float bot = getBottomPoint().Y;
            return new RectangleF(left, top, right - left, bot - top);
        }  
        /// <summary>
        /// Uses the left, top, right and bottom endpoints, so the result is the box of the two
        /// points whatever their order; getRect truncates each edge to int first, so p1 (1.7, 2)
        /// and p2 (4.2, 6) give (1, 2, 3, 4).
        /// </summary>
        public Rectangle getRect()
        {
            int left = (int)getLeftPoint().X;
            int top = (int)getTopPoint().Y;
            int right = (int)getRightPoint().X;
            int bot = (int)getBottomPoint().Y;
            return new Rectangle(left, top, right - left, bot - top);
        }
        /// <summary>
        /// On equal Y, getBottomPoint and getTopPoint both return p2; on equal X, getLeftPoint and
        /// getRightPoint do too.
        /// </summary>
        public POS getBottomPoint()
        {
            if (this.p1.Y > this.p2.Y)
                return p1;
            return p2;
        }
        public POS getTopPoint()
        {
            if (this.p1.Y < this.p2.Y)
                return p1;
            return p2;
        }
        public POS getLeftPoint()
        {
            if (this.p1.X < this.p2.X)
                return p1;
            return p2;
        }
        public POS getRightPoint()
        {
            if (this.p1.X > this.p2.X)
                return p1;
            return p2;
        }
        /// <summary>
        /// 直线长度
        /// </summary>
        public float length
        {
            // Never returns 0: equal endpoints give 0.0001, while (0, 0) to (3, 4) gives 5.
            get
            {
                float len = (float)Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y));
                if (len == 0)
                    len = 0.0001f;
                return len;
            }
        }
        /// <summary>
        /// Averages the endpoints; the new POS keeps the default board size of -1.
        /// </summary>
        public POS getCenter()
        {
            float xx = (p1.X + p2.X)/2 ;
            float yy = (p1.Y + p2.Y) / 2;
            return new POS(xx, yy);
        }
        /// <summary>
        /// Reads the first four comma-separated fields as integer coordinates; text Convert.ToInt32
        /// cannot parse, such as 1.5, throws FormatException, and fewer than five fields throws
        /// IndexOutOfRangeException.
        /// </summary>
        public static Line toLine(string str)
        {
            string[] strarray = str.Split(',');
            int x1 = Convert.ToInt32(strarray[0]);
            int y1 = Convert.ToInt32(strarray[1]);
            int x2 = Convert.ToInt32(strarray[2]);
            int y2 = Convert.ToInt32(strarray[3]);
            float len = Convert.ToSingle(strarray[4]);
            Line line = new Line(x1, y1, x2, y2);
            return line;
        }
        public RectangleF rectF
        {
            get
            {
                return getRectF();
            }
        } 
        public Rectangle rect
        {
            get
            {
                return this.getRect();
            }
        }
        /// <summary>
        /// x, y, width and height all read getRect, so they are whole numbers even for float
        /// endpoints.
        /// </summary>
        public float x
        {
            get
            {
                return this.getRect().X;
            }
        }
        public float y
        {
            get
            {
                return this.getRect().Y;
            }
        }
        public float width
        {
            get
            {
                return this.getRect().Width;
            }
        }
        public float height
        {
            get
            {
                return this.getRect().Height;
            }
        }
    }
}
