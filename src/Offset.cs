/*
 * Holds x, y and an id; ToString joins them with underscores, so (3, 7, 2) prints as 3_7_2.
 */
namespace DllBasicStruct
{
    public class Offset
    {
        public int x;
        public int y;
        public int id;
        public override string ToString()
        {
            return x + "_" + y + "_" + id;
        }
        public Offset(int x, int y, int id)
        {
            this.x = x;
            this.y = y;
            this.id = id;
        }
    }
}
