/*
 * Represents one board cell: its POS, which also carries the board's width and height for
 * neighbour checks, its type, and a blocked flag that starts false.
 */
namespace DllBasicStruct
{
    public class Chess
    {
        public enum ChessType { Empty, Black };
        public POS pos;
        bool isblocked;
        public ChessType type;
        public Chess(int x, int y, ChessType type, int width, int height)
        {
            pos = new POS(x, y, width, height);
            this.type = type;
            this.IsBlocked = false;
        }
        public bool IsBlocked
        {
            get
            {
                return isblocked;
            }
            set
            {
                isblocked = value;
            }
        }
    }
}
