/*
 * Groups a rectangle, a list of POS points and a float rate; posList stays null until assigned.
 */
using System.Collections.Generic;
using System.Drawing;

namespace DllBasicStruct
{
    /// <summary>
    /// 包含区域和点列表
    /// </summary>
    public class RectPosList
    {
        public Rectangle rect;
        public List<POS> posList;
        public float radiusRate ;
        public RectPosList()
        { 
        }
    }
}
