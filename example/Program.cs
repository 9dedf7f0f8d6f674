using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DllBasicStruct;

namespace Example
{
    /// <summary>
    /// Builds a Board from the picture at args[0], blocks its first Black cell, and saves the
    /// blocked state and the picture's top-left quarter beside the input.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            Bitmap bmp = (Bitmap)Image.FromFile(args[0]);
            Board board = new Board(bmp);
            int black = 0;
            for (int i = 0; i < board.boardSizeX; i++)
                for (int j = 0; j < board.boardSizeY; j++)
                {
                    if (board.m_Board[i, j].type == Chess.ChessType.Black)
                    {
                        if (black == 0)
                            board.setBlockState(i, j, true);
                        black++;
                    }
                }
            string stem = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(args[0])), Path.GetFileNameWithoutExtension(args[0]));
            board.drawBlockedState().Save(stem + ".blocked.png", ImageFormat.Png);
            MyBitmap.copyImage(ref bmp, new Rectangle(0, 0, bmp.Width / 2, bmp.Height / 2)).Save(stem + ".quarter.png", ImageFormat.Png);
            Console.WriteLine("Black cells: " + black);
        }
    }
}
