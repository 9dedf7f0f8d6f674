/*
 * Pairs a string key with a rectangle; the constructor stores both as passed.
 */
using System.Drawing;
namespace DllBasicStruct
{
    public class KeyRect
    {
        public string key;
        public Rectangle rect;
        public KeyRect(string key, Rectangle rect)
        {
            this.key = key;
            this.rect = rect;
        }
    }
}
