/*
 * Holds a rectangle, a bottom flag and an average height, with no logic.
 */
using System.Drawing;
namespace DllBasicStruct     
{
    /// <summary>
    /// 表示界面中带有小圆点的矩形
    /// 有小圆点的边代表radio选项边，可用于生成ACT操作脚本
    /// </summary>
    public class Comma
    { 
        public bool isBottom;
        public Rectangle rect;
        public int averageHeight;
    }
}
