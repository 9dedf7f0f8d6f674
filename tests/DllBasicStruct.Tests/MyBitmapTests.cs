/*
 * Checks MyBitmap's byte-level pixel access and its static helpers for cutting, pasting and
 * stacking pictures, in both 24 and 32 bits per pixel where the format matters. The helper
 * pictures are rebuilt fresh in each test, so an expected picture is simply drawn again with the
 * same helper and compared pixel by pixel with the result.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading.Tasks;
using DllBasicStruct;
using Xunit;

namespace DllBasicStruct.Tests
{
    public class MyBitmapTests
    {
        // Pixel (x, y) is R x*20, G y*30, B 100.
        static Bitmap drawn(int width, int height, PixelFormat format)
        {
            // Red x*20 stays within 255 up to x 12 and green y*30 up to y 8, so the 10 by 6
            // pictures used here are well inside range.
            Bitmap bmp = new Bitmap(width, height, format);
            for (int x = 0; x < width; x++)
                for (int y = 0; y < height; y++)
                    bmp.SetPixel(x, y, Color.FromArgb(x * 20, y * 30, 100));
            return bmp;
        }

        static Bitmap filled(int width, int height, PixelFormat format, Color color)
        {
            // A single colour makes any misplaced or missing pixel show up as the wrong colour.
            Bitmap bmp = new Bitmap(width, height, format);
            using (Graphics g = Graphics.FromImage(bmp))
                g.Clear(color);
            return bmp;
        }

        static void assertSameAt(Bitmap expected, int x, int y, Bitmap actual, int ax, int ay)
        {
            // Colours are compared as ARGB integers because Color equality also compares names, so
            // a named colour would not equal the same value read back.
            Assert.Equal(expected.GetPixel(x, y).ToArgb(), actual.GetPixel(ax, ay).ToArgb());
        }

        [Theory]
        [InlineData(PixelFormat.Format24bppRgb)]
        [InlineData(PixelFormat.Format32bppArgb)]
        public void pixelsReadAndWriteAsBytes(PixelFormat format)
        {
            // Pixel (3,2) is R 60, G 60, B 100, and GetPixel returns it in blue, green, red order.
            MyBitmap my = new MyBitmap(drawn(10, 6, format));
            byte b, g, r, a;
            my.GetPixel(3, 2, out b, out g, out r, out a);
            Assert.Equal(new byte[] { 100, 60, 60 }, new[] { b, g, r });
            my.SetPixel(3, 2, 1, 2, 3, 255);
            // y 6 is one past the bottom of the 6-high picture: the write is expected to be
            // ignored and the read to give all zeros.
            my.SetPixel(0, 6, 9, 9, 9, 255);
            my.GetPixel(0, 6, out b, out g, out r, out a);
            Assert.Equal(new byte[] { 0, 0, 0, 0 }, new[] { b, g, r, a });
            // The clone keeps the pixel format and holds the write at (3,2), stored as b 1, g 2, r
            // 3 and so read as RGB (3,2,1); the far corner still matches a fresh drawing.
            Bitmap clone = my.Clone();
            Assert.Equal(format, clone.PixelFormat);
            Assert.Equal(Color.FromArgb(3, 2, 1).ToArgb(), clone.GetPixel(3, 2).ToArgb());
            assertSameAt(drawn(10, 6, format), 9, 5, clone, 9, 5);
        }

        /// <summary>
        /// The 24-bit rectangle ends exactly at the bottom-right corner (7 + 3 = 10, 4 + 2 = 6),
        /// while the 32-bit one lies inside the picture.
        /// </summary>
        [Theory]
        [InlineData(PixelFormat.Format24bppRgb, 7, 4, 3, 2)]
        [InlineData(PixelFormat.Format32bppArgb, 2, 1, 4, 3)]
        public void copyImageCutsTheSourcePixels(PixelFormat format, int x, int y, int width, int height)
        {
            Bitmap source = drawn(10, 6, format);
            Bitmap cut = MyBitmap.copyImage(ref source, new Rectangle(x, y, width, height));
            Assert.Equal(new Size(width, height), cut.Size);
            for (int i = 0; i < width; i++)
                for (int j = 0; j < height; j++)
                    assertSameAt(source, x + i, y + j, cut, i, j);
        }

        [Fact]
        public void copyImageOfAnEmptyOrOutsideRectIsOneByOne()
        {
            Bitmap source = drawn(10, 6, PixelFormat.Format24bppRgb);
            // A zero width, and a rectangle running past the right edge (8 + 3 = 11 > 10), both
            // give a 1 by 1 picture instead of a cut.
            Assert.Equal(new Size(1, 1), MyBitmap.copyImage(ref source, new Rectangle(2, 2, 0, 3)).Size);
            Assert.Equal(new Size(1, 1), MyBitmap.copyImage(ref source, new Rectangle(8, 0, 3, 2)).Size);
        }

        [Fact]
        public void pastedPixelsLandAtTheAreaAndTheRestStays()
        {
            Bitmap big = filled(10, 6, PixelFormat.Format24bppRgb, Color.Blue);
            // The 3 by 2 red picture placed at (2,2) should cover x 2 to 4 and y 2 to 3, leaving
            // every other pixel blue.
            MyBitmap.copyImageToObjArea(filled(3, 2, PixelFormat.Format24bppRgb, Color.Red), ref big, 2, 2);
            for (int x = 0; x < 10; x++)
                for (int y = 0; y < 6; y++)
                {
                    bool inside = x >= 2 && x < 5 && y >= 2 && y < 4;
                    Assert.Equal((inside ? Color.Red : Color.Blue).ToArgb(), big.GetPixel(x, y).ToArgb());
                }
        }

        [Fact]
        public void pasteOutsideTheBigPictureChangesNothing()
        {
            Bitmap big = drawn(10, 6, PixelFormat.Format24bppRgb);
            // At (8,5) the 3 by 2 picture would run past both the right and bottom edges; the
            // whole paste is expected to be skipped rather than clipped.
            MyBitmap.copyImageToObjArea(filled(3, 2, PixelFormat.Format24bppRgb, Color.Red), ref big, 8, 5);
            Bitmap before = drawn(10, 6, PixelFormat.Format24bppRgb);
            for (int x = 0; x < 10; x++)
                for (int y = 0; y < 6; y++)
                    assertSameAt(before, x, y, big, x, y);
        }

        [Fact]
        public void picturesAreStackedInArgumentOrder()
        {
            // Eight 2 by 3 parts are stacked top to bottom, part i starting at y i*3, so sampling
            // at i*3+2 checks that each part's last row sits in its own place.
            Color[] colors = { Color.Red, Color.Lime, Color.Blue, Color.Yellow, Color.Cyan, Color.Magenta, Color.White, Color.Gray };
            Bitmap[] parts = new Bitmap[8];
            for (int i = 0; i < 8; i++)
                parts[i] = filled(2, 3, PixelFormat.Format32bppArgb, colors[i]);
            Bitmap four = MyBitmap.combineFourBitmap(parts[0], parts[1], parts[2], parts[3]);
            Bitmap eight = MyBitmap.combineEightBitmap(parts[0], parts[1], parts[2], parts[3], parts[4], parts[5], parts[6], parts[7]);
            Assert.Equal(new Size(2, 12), four.Size);
            Assert.Equal(new Size(2, 24), eight.Size);
            for (int i = 0; i < 8; i++)
            {
                if (i < 4)
                    Assert.Equal(colors[i].ToArgb(), four.GetPixel(1, i * 3 + 2).ToArgb());
                Assert.Equal(colors[i].ToArgb(), eight.GetPixel(1, i * 3 + 2).ToArgb());
            }
            // One null part among the eight makes combineEightBitmap return null.
            Assert.Null(MyBitmap.combineEightBitmap(parts[0], parts[1], parts[2], parts[3], parts[4], parts[5], null, parts[7]));
            // A picture that can never be cloned throws instead of retrying for ever.
            Bitmap gone = filled(2, 3, PixelFormat.Format32bppArgb, Color.Red);
            gone.Dispose();
            // Running on a task bounds the wait to five seconds; both calls must throw
            // ArgumentException, and Wait returning false fails the test.
            Assert.True(Task.Run(() =>
            {
                Assert.Throws<ArgumentException>(() => MyBitmap.combineFourBitmap(parts[0], gone, parts[2], parts[3]));
                Assert.Throws<ArgumentException>(() => MyBitmap.combineEightBitmap(parts[0], parts[1], parts[2], parts[3], parts[4], parts[5], gone, parts[7]));
            }).Wait(5000));
        }
    }
}
