/*
 * Pairs an integer with a rectangle and turns the pair into text and back.
 */
using System;
using System.Drawing;
namespace DllBasicStruct
{
    public class PosRect
    {
        public int pos;
        public Rectangle rect;
        public PosRect(int pos, Rectangle rect)
        {
            this.pos = pos;
            this.rect = rect;
        }
        /// <summary>
        /// Parses the text toString writes, such as 3,{X=10,Y=20,Width=30,Height=40}: the braces
        /// are removed, the split gives 3, X=10, Y=20, Width=30 and Height=40, and each Substring
        /// drops the name and equals sign. A null or empty string leaves pos at 0 and sets rect to
        /// (-1, -1, -1, -1).
        /// </summary>
        public PosRect(string posRect)
        {
            if (posRect != null && posRect.Length > 0)
            {
                posRect = posRect.Replace("{", "");
                posRect = posRect.Replace("}", "");
                string[] info = posRect.Split(',');
                this.pos = Convert.ToInt32(info[0]);
                int x = Convert.ToInt32( info[1].Substring(2)); 
                int y =  Convert.ToInt32( info[2].Substring(2)); 
                int width =  Convert.ToInt32( info[3].Substring(6));   
                int height =  Convert.ToInt32( info[4].Substring(7)); 
                this.rect = new Rectangle(x, y, width, height);
            }
            else
            {
                this.rect = new Rectangle(-1, -1, -1, -1);
            }
            
        }
        public string toString()
        {
            string info = pos.ToString() + "," + this.rect.ToString();
            return info;
        }
    }
}
