/*
 * Pairs a rectangle with a string; the parameterless constructor leaves rect empty and content
 * null, and the other stores both.
 */
using System.Drawing;
namespace DllBasicStruct
{
    /// <summary>
    /// 文字的矩形圆
    /// </summary>
    public class RectString
    {
        public Rectangle rect;
        public string content;
        public RectString(Rectangle rect, string str)
        {
            this.rect = rect;
            this.content = str;
        }
        public RectString()
        { 

        }
    }
}
