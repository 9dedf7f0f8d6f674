/*
 * Turns a bitmap into a grid of Chess cells, one per pixel, indexed [x, y] with x across the width
 * and y down the height. Dark pixels become Black cells and all others Empty. Callers then mark
 * cells through setBlockState, and drawBlockedState paints each Black cell green when it is
 * blocked and red when it is not.
 */
using System.Drawing;
using System.Drawing.Imaging;
namespace DllBasicStruct
{
    public class Board
    {
        public int boardSizeX;
        public int boardSizeY;
        Bitmap map;
        public Chess[,] m_Board;
        public Board(Bitmap map)
        {
            this.map = map;
            boardSizeX = map.Width;
            boardSizeY = map.Height;
            m_Board = new Chess[boardSizeX, boardSizeY];
            for (int i = 0; i < boardSizeX; i++)
                for (int j = 0; j < boardSizeY; j++)
                {
                    Chess.ChessType type;
                    Color color=map.GetPixel(i,j);
                    // A pixel is Black when its red, green and blue sum to 60 or less: (20, 20,
                    // 20) sums to 60 and is Black, while (21, 20, 20) is Empty.
                    if (color.R + color.G + color.B <= 60)
                        type = Chess.ChessType.Black;
                    else
                        type = Chess.ChessType.Empty;
                    m_Board[i, j] = new Chess(i, j, type, boardSizeX, boardSizeY);
                } 
        }
        public void setBlockState(int x, int y, bool tf)
        {
            m_Board[x, y].IsBlocked = tf;
        }
        public Bitmap drawBlockedState()
        {
            Bitmap map = new Bitmap(boardSizeX, boardSizeY);
            for (int i = 0; i < boardSizeX; i++)
                for (int j = 0; j < boardSizeY; j++)
                {
                    // Empty cells are never drawn, so their pixels keep whatever the new bitmap
                    // starts with.
                    if (m_Board[i, j].type == Chess.ChessType.Black)
                    {
                        if (m_Board[i, j].IsBlocked)
                            map.SetPixel(i, j, Color.Green);
                        else
                            map.SetPixel(i, j, Color.Red);
                    }
                }
            return map;
        }
    }
}
