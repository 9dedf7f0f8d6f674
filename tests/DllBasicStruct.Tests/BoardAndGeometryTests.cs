/*
 * Checks the library's board and geometry types through their public members: a Board built from a
 * bitmap, POS positions with clamping and neighbour flags, Line measurements and text form,
 * PosRect text and the Offset key. Each test builds its own values, so no state is shared and the
 * tests can run in any order. Expected numbers are worked out by hand in the assertions, such as a
 * 3-4-5 line whose length is 5.
 */
using System;
using System.Drawing;
using DllBasicStruct;
using Xunit;

namespace DllBasicStruct.Tests
{
    public class BoardAndGeometryTests
    {
        [Fact]
        public void boardHasOneChessAPixelAndDarkPixelsAreBlack()
        {
            // A 3 by 2 white picture with two near-black pixels that differ only by one in red, so
            // the pair brackets the point where the Board stops counting a pixel as Black.
            Bitmap bmp = new Bitmap(3, 2);
            for (int x = 0; x < 3; x++)
                for (int y = 0; y < 2; y++)
                    bmp.SetPixel(x, y, Color.White);
            bmp.SetPixel(0, 0, Color.FromArgb(20, 20, 20));
            bmp.SetPixel(1, 0, Color.FromArgb(21, 20, 20));
            // The Board has one chess per pixel, indexed [x, y], so the 3 by 2 picture gives cells
            // up to [2, 1].
            Board board = new Board(bmp);
            Assert.Equal(Chess.ChessType.Black, board.m_Board[0, 0].type);
            Assert.Equal(Chess.ChessType.Empty, board.m_Board[1, 0].type);
            Assert.Equal(Chess.ChessType.Empty, board.m_Board[2, 1].type);
            // A cell's POS is expected to carry the board size as well as its point, and to be
            // valid.
            POS pos = board.m_Board[2, 1].pos;
            Assert.Equal(new Point(2, 1), pos.toPoint());
            Assert.Equal(3, pos.boardSizeX);
            Assert.Equal(2, pos.boardSizeY);
            Assert.True(pos.isValid);
        }

        [Fact]
        public void blockedStateIsDrawnGreenOrRedOnBlackCellsOnly()
        {
            // Two Black cells and one white with only the first blocked: the drawing should show
            // green for the blocked Black cell, red for the unblocked one, and alpha 0 for the
            // Empty cell.
            Bitmap bmp = new Bitmap(3, 1);
            bmp.SetPixel(0, 0, Color.Black);
            bmp.SetPixel(1, 0, Color.Black);
            bmp.SetPixel(2, 0, Color.White);
            Board board = new Board(bmp);
            board.setBlockState(0, 0, true);
            Bitmap drawn = board.drawBlockedState();
            Assert.Equal(new Size(3, 1), drawn.Size);
            Assert.Equal(Color.Green.ToArgb(), drawn.GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.Red.ToArgb(), drawn.GetPixel(1, 0).ToArgb());
            Assert.Equal(0, drawn.GetPixel(2, 0).A);
            // Column 3 is one past the 3-wide board, and setBlockState is expected to let the
            // array bounds exception through.
            Assert.Throws<IndexOutOfRangeException>(() => board.setBlockState(3, 0, true));
        }

        [Fact]
        public void posClampsAndConvertsToPoints()
        {
            // Coordinates are clamped to plus or minus 1e7, so 2e7 becomes 1e7 and -2e7 becomes
            // -1e7.
            POS far = new POS(2e7f, -2e7f);
            Assert.Equal(1e7f, far.X);
            Assert.Equal(-1e7f, far.Y);
            // toPoint truncates toward zero (2.7 to 2, -2.7 to -2) while toPointF keeps the
            // floats.
            POS p = new POS(2.7f, -2.7f);
            Assert.Equal(new Point(2, -2), p.toPoint());
            Assert.Equal(new PointF(2.7f, -2.7f), p.toPointF());
            // iposX and iposY round halves to even: 2.5 gives 2 and 3.5 gives 4.
            POS half = new POS(2.5f, 3.5f);
            Assert.Equal(2, half.iposX);
            Assert.Equal(4, half.iposY);
            // A POS made from coordinates alone, without a board size, is expected to be invalid.
            Assert.False(new POS(1, 1).isValid);
        }

        [Fact]
        public void posNeighboursStopAtTheBoardEdges()
        {
            // On a 64 by 64 board, (63, 0) is the top-right corner, so only the left, down and
            // left-down neighbours exist.
            POS topRight = new POS(63, 0, 64, 64);
            Assert.True(topRight.isValid);
            Assert.Equal(new[] { true, false, false, true, true, false, false, false },
                new[] { topRight.hasLeft, topRight.hasRight, topRight.hasUp, topRight.hasDown,
                    topRight.hasLeftDown, topRight.hasRightDown, topRight.hasLeftUp, topRight.hasRightUp });
            // (0, 63) is the bottom-left corner, so only the right, up and right-up neighbours
            // exist.
            POS bottomLeft = new POS(0, 63, 64, 64);
            Assert.Equal(new[] { false, true, true, false, false, false, false, true },
                new[] { bottomLeft.hasLeft, bottomLeft.hasRight, bottomLeft.hasUp, bottomLeft.hasDown,
                    bottomLeft.hasLeftDown, bottomLeft.hasRightDown, bottomLeft.hasLeftUp, bottomLeft.hasRightUp });
            // A fractional x makes the position invalid, and an invalid POS reports no neighbours
            // even where an integer x would have them.
            POS off = new POS(63.5f, 5, 64, 64);
            Assert.False(off.isValid);
            Assert.False(off.hasLeft || off.hasUp || off.hasDown || off.hasLeftUp);
        }

        [Fact]
        public void lineGeometry()
        {
            // From (4,6) to (1,2): dx 3 and dy 4 give slope 4/3, down slope 3/4, length 5 and
            // centre (2.5, 4); swapping the ends gives the same angle.
            Line line = new Line(4, 6, 1, 2);
            Assert.Equal(4f / 3, line.SlopeRate, 5);
            Assert.Equal(3f / 4, line.DownSlopeRate, 5);
            Assert.Equal(Math.Atan(4.0 / 3), line.Angle, 5);
            Assert.Equal(new Line(1, 2, 4, 6).Angle, line.Angle);
            Assert.Equal(5f, line.length);
            Assert.Equal(new PointF(2.5f, 4), line.getCenter().toPointF());
            Assert.False(line.getCenter().isValid);
            // Here p2 has the smaller x and y, so it is the left and top end; Assert.Same expects
            // the stored POS objects themselves.
            Assert.Same(line.p2, line.getLeftPoint());
            Assert.Same(line.p2, line.getTopPoint());
            Assert.Same(line.p1, line.getRightPoint());
            Assert.Same(line.p1, line.getBottomPoint());
            Assert.Equal(new Rectangle(1, 2, 3, 4), line.getRect());
            Assert.Equal(new RectangleF(1, 2, 3, 4), line.getRectF());

            // rectF keeps the fractional 1.75 and 2.5, while rect and the x, y, width and height
            // fields are expected as whole numbers (1, 2, 3, 3).
            Line frac = new Line(new RectangleF(1.75f, 2, 2.5f, 3));
            Assert.Equal(new Rectangle(1, 2, 3, 3), frac.rect);
            Assert.Equal(new RectangleF(1.75f, 2, 2.5f, 3), frac.rectF);
            Assert.Equal(new[] { 1f, 2f, 3f, 3f }, new[] { frac.x, frac.y, frac.width, frac.height });
        }

        [Fact]
        public void lineSlopesAndLengthStayFinite()
        {
            // A vertical line's slope and a horizontal line's down slope are expected to be
            // 1000000 rather than infinite, and a zero-length line reports length 0.0001.
            Assert.Equal(1000000f, new Line(0, 0, 0, 10).SlopeRate, 0);
            Assert.Equal(1000000f, new Line(0, 0, 10, 0).DownSlopeRate, 0);
            Assert.Equal(0.0001f, new Line(3, 3, 3, 3).length);
        }

        [Fact]
        public void combineRectIsCachedUntilANegativeWidthIsAssigned()
        {
            // combineRect is first worked out as (1,2,3,3) and then kept: moving p1 to x 0 leaves
            // it unchanged until a negative-width rectangle is assigned, after which it is
            // recomputed as (0,2,4,3).
            Line line = new Line(1.7f, 2, 4.2f, 5);
            Assert.Equal(new Rectangle(1, 2, 3, 3), line.combineRect);
            line.p1.posX = 0;
            Assert.Equal(new Rectangle(1, 2, 3, 3), line.combineRect);
            line.combineRect = new Rectangle(-1, -1, -1, -1);
            Assert.Equal(new Rectangle(0, 2, 4, 3), line.combineRect);
        }

        [Fact]
        public void lineTextRoundTripsAndBadTextThrows()
        {
            // ToString followed by toLine gives back both ends, negatives included; the text form
            // has five comma-separated fields, so four fields throw IndexOutOfRangeException and a
            // non-numeric field throws FormatException.
            Line line = Line.toLine(new Line(1, 2, 4, -6).ToString());
            Assert.Equal(new PointF(1, 2), line.p1.toPointF());
            Assert.Equal(new PointF(4, -6), line.p2.toPointF());
            Assert.Throws<IndexOutOfRangeException>(() => Line.toLine("1,2,3,4"));
            Assert.Throws<FormatException>(() => Line.toLine("1,2,x,4,5"));
        }

        [Fact]
        public void posRectTextRoundTripsAndEmptyTextGivesNoRect()
        {
            // The text form is pos, a comma, then Rectangle's own ToString, and reading it back
            // restores both values.
            string text = new PosRect(3, new Rectangle(10, 20, 30, 40)).toString();
            Assert.Equal("3,{X=10,Y=20,Width=30,Height=40}", text);
            PosRect read = new PosRect(text);
            Assert.Equal(3, read.pos);
            Assert.Equal(new Rectangle(10, 20, 30, 40), read.rect);
            // Null and empty text both give pos 0 and the (-1,-1,-1,-1) rectangle that stands for
            // no rectangle.
            foreach (string empty in new[] { null, "" })
            {
                PosRect none = new PosRect(empty);
                Assert.Equal(0, none.pos);
                Assert.Equal(new Rectangle(-1, -1, -1, -1), none.rect);
            }
        }

        [Fact]
        public void offsetKey()
        {
            // The key joins the three numbers with underscores.
            Assert.Equal("3_7_1", new Offset(3, 7, 1).ToString());
        }
    }
}
