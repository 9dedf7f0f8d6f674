/*
 * Copies bitmap pixels into a managed byte array so single pixels can be read and written there,
 * and offers static helpers that cut a rectangle from a bitmap, paste a small bitmap into a larger
 * one, or stack four or eight bitmaps vertically. Each transfer between a bitmap and an array goes
 * through LockBits, Marshal.Copy, then UnlockBits. An instance's stride, bitDepth and byte array
 * are set once by the constructor and shared by SetPixel, GetPixel and Clone. SetPixel edits stay
 * in the array and reach a Bitmap only through Clone. Pixel (x, y) starts at byte y * stride + x *
 * bitDepth, stored blue, green, red, then alpha.
 */
using System;
using System.Drawing; 
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DllBasicStruct  
{
    public class MyBitmap
    {
        /// <summary>
        /// Holds stride * Height bytes copied from the source, row padding included.
        /// </summary>
        private byte[] _bitmap;
        public int Width;
        public int Height;
        /// <summary>
        /// Bytes per row as GDI+ reports it, which can exceed Width * bitDepth because rows are
        /// padded to a multiple of four; a 5-pixel-wide 24bpp row has 15 pixel bytes and a stride
        /// of 16.
        /// </summary>
        private int stride;
        /// <summary>
        /// 3 for 24bpp RGB and 4 for every other format, so any other format is read as four bytes
        /// per pixel.
        /// </summary>
        private int bitDepth;

        public MyBitmap(Bitmap bmp)
        {           
            Width  = bmp.Width;
            Height = bmp.Height;
            // Locking in the bitmap's own format gives its raw bytes without conversion; the array
            // is a copy, so the bitmap is unlocked once it is filled and later changes on either
            // side do not reach the other.
            BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                    ImageLockMode.ReadWrite, bmp.PixelFormat);
            if (bmp.PixelFormat == PixelFormat.Format24bppRgb) {
                bitDepth = 3;
            } else {                
                bitDepth = 4;
            }
            stride  = bmpData.Stride;
            IntPtr Scan0 = bmpData.Scan0;
            int Length = stride * bmp.Height;

            _bitmap = new byte[Length];
            System.Runtime.InteropServices.Marshal.Copy(Scan0, _bitmap, 0, Length);
            bmp.UnlockBits(bmpData);
        }
        /// <summary>
        /// 将小图复制到大图的指定位置
        /// </summary>
        /// <param name="lbmp"></param>
        /// <param name="bmp"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public static void copyImageToObjArea(Bitmap lbmp, ref Bitmap bmp, int x, int y)
        {
            // Pastes lbmp into bmp with its top-left pixel at (x, y). It returns without drawing
            // when x or y is negative, lbmp has no area, or lbmp would run past bmp's right or
            // bottom edge; a 10 by 10 lbmp at (95, 0) on a 100-wide bmp stops here, since 105
            // exceeds 100.
            try
            {
                Rectangle rect = new Rectangle(x, y, lbmp.Width, lbmp.Height);
                if (rect.Height <= 0 || rect.Width <= 0 || rect.X < 0 || rect.Y < 0)
                    return;
                if (rect.X + rect.Width > bmp.Width || rect.Y + rect.Height > bmp.Height)
                    return; 
                //得到小尺寸图片
                BitmapData lbmpData = lbmp.LockBits(new Rectangle(0, 0, lbmp.Width, lbmp.Height),
                ImageLockMode.ReadWrite, lbmp.PixelFormat);
                int strideTmp = lbmpData.Stride;
                IntPtr Scan0Tmp = lbmpData.Scan0;
                int LengthTmp = strideTmp * lbmp.Height;
                // lbmp's whole locked buffer, padding included, is copied out and lbmp unlocked
                // before bmp is locked, so only one bitmap is locked at a time.
                byte[] bitmapTmp = new byte[LengthTmp];
                System.Runtime.InteropServices.Marshal.Copy(Scan0Tmp, bitmapTmp, 0, LengthTmp);
                lbmp.UnlockBits(lbmpData); 
                //得到待复制图片
                BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                                 ImageLockMode.ReadWrite, bmp.PixelFormat);
                // The byte count per pixel comes from bmp's format and is used both for the target
                // offset and for the bytes copied from each lbmp row.
                int bitDepth=0;
                if (bmp.PixelFormat == PixelFormat.Format24bppRgb)
                {
                    bitDepth = 3;
                }
                else
                {
                    bitDepth = 4;
                }
                // tmpStep is bmp's stride, so the paste starts at byte y * tmpStep + x * bitDepth:
                // with a stride of 400 at 4 bytes per pixel, (10, 3) starts at 1240, and each
                // later row starts 400 bytes further on.
                int tmpStep = bmpData.Stride;
                IntPtr tmpScan0 = bmpData.Scan0;
                
                //复制小图像到待复制图像中
                int  offset = rect.Y * tmpStep + rect.X * bitDepth;
                int i = 0;
                for (i = rect.Y; i < rect.Y + rect.Height; i++)
                {
                    try
                    {
                        int sourceIndex = (i - rect.Y) * strideTmp; 
                        // Each row copies only its pixels' bytes, not lbmp's row padding, starting
                        // at the target pixel. A failing row is skipped and the others still copy.
                        System.Runtime.InteropServices.Marshal.Copy(bitmapTmp, sourceIndex, tmpScan0 + offset + (i - rect.Y) * tmpStep, rect.Width * bitDepth);
                    }
                    catch
                    {
                    }
                }
                // Unlocking commits the pasted bytes, so the bitmap passed in is changed in place.
                bmp.UnlockBits(bmpData);
            }
            catch (Exception e)
            {
                // Exceptions outside the row loop are printed to the console and not rethrown, so
                // the caller gets no exception.
                Console.WriteLine(e.Message + e.StackTrace);
            }
        }
        /// <summary>
        /// 从大图中复制指定区域，生成一张新的小图
        /// </summary>
        /// <param name="bmp"></param>
        /// <param name="rect"></param>
        public static Bitmap copyImage(ref Bitmap bmp, Rectangle rect)
        {
            // Returns rect cut from bmp as a new bitmap in bmp's pixel format. An empty or
            // out-of-bounds rect, or any exception, gives a 1 by 1 bitmap instead.
            try
            {    
                if (rect.Height <= 0 || rect.Width <= 0 || rect.X < 0 || rect.Y < 0)
                    return new Bitmap(1,1);
                if (rect.X + rect.Width > bmp.Width || rect.Y + rect.Height > bmp.Height)
                    return new Bitmap(1, 1);  
                //得到带复制图像
                BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                                 ImageLockMode.ReadWrite, bmp.PixelFormat);
                int bitDepth = 0;
                if (bmp.PixelFormat == PixelFormat.Format24bppRgb)
                {
                    bitDepth = 3;
                }
                else
                { 
                    bitDepth = 4;
                }
                int tmpStep = bmpData.Stride;
                IntPtr tmpScan0 = bmpData.Scan0;
                int tmpLength = tmpStep * bmp.Height;
                // The whole source buffer is copied out and bmp unlocked before the new bitmap is
                // locked, so the row copies below read only the array.
                byte[] tmpbyte = new byte[tmpLength];
                System.Runtime.InteropServices.Marshal.Copy(tmpScan0, tmpbyte, 0, tmpLength); 
                bmp.UnlockBits(bmpData);
                //复制小图像到待复制图像中
                Bitmap tmpbmp = new Bitmap(rect.Width, rect.Height, bmp.PixelFormat);
                // The new bitmap shares bmp's format, so both use the same bitDepth and a row of
                // rect.Width pixels has the same byte count in each.
                BitmapData tmpbmpData = tmpbmp.LockBits(new Rectangle(0, 0, rect.Width, rect.Height),
                         ImageLockMode.ReadWrite, tmpbmp.PixelFormat);
                int tmpbmpStep = tmpbmpData.Stride;
                IntPtr tmpbmpScan0 = tmpbmpData.Scan0;
                // offsetBmp is the first byte of rect's top-left pixel in the source array; at 3
                // bytes per pixel with a stride of 60, rect (4, 2, 3, 2) starts at 2 * 60 + 4 * 3
                // = 132 and copies 9 bytes to destination row 0, then 9 bytes from byte 192 to row
                // 1.
                int offsetBmp = rect.Y * tmpStep + rect.X * bitDepth;
                int i = 0;
                for (i = rect.Y; i < rect.Y + rect.Height; i++)
                {
                    try
                    {
                        int targetIndex = (i - rect.Y) * tmpbmpStep;
                        // Each destination row receives its pixels' bytes from the matching source
                        // row. A failing row is skipped.
                        System.Runtime.InteropServices.Marshal.Copy(tmpbyte, (offsetBmp + tmpStep * (i - rect.Y)), tmpbmpScan0 + targetIndex, rect.Width * bitDepth);
                    }
                    catch
                    {
                    }
                }
                // The cut-out is returned unlocked and belongs to the caller; the source pixels
                // are only read.
                tmpbmp.UnlockBits(tmpbmpData);

                return tmpbmp;
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message + e.StackTrace);
                return new Bitmap(1,1);
            }
        }
        /// <summary>
        /// Rebuilds a Bitmap from the byte array, as 24bpp RGB when bitDepth is 3 and otherwise as
        /// 32bpp ARGB, so a source in another four-byte format comes back as ARGB. The copy writes
        /// stride * Height bytes using the stride saved from the source, padding included, and
        /// carries any SetPixel edits.
        /// </summary>
        public Bitmap Clone()
        {
            Bitmap bmp;
            if (bitDepth == 3) {
                bmp = new Bitmap(Width, Height, PixelFormat.Format24bppRgb);
            } else {
                bmp = new Bitmap(Width, Height, PixelFormat.Format32bppArgb);
            }
            BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                ImageLockMode.ReadWrite, bmp.PixelFormat);
            IntPtr Scan0 = bmpData.Scan0;
            int Length = stride * bmp.Height;

            System.Runtime.InteropServices.Marshal.Copy(_bitmap, 0, Scan0, Length);
            bmp.UnlockBits(bmpData);
            return bmp;
        }

        /// <summary>
        /// 将4张图片纵向组合成一张图片
        /// </summary>
        /// <param name="b1"></param>
        /// <param name="b2"></param>
        /// <param name="b3"></param>
        /// <param name="b4"></param>
        /// <returns></returns>
        public static Bitmap combineFourBitmap(Bitmap b1, Bitmap b2, Bitmap b3, Bitmap b4)
        {
            // Repeats while a bitmap is busy until all four Clone calls succeed, so the locks below
            // touch only copies and the callers' bitmaps are never locked. Any other exception,
            // such as for a null or disposed bitmap, reaches the caller.
            bool done = false;
            while(!done)
            {
                try
                {
                    b1 = (Bitmap)b1.Clone();
                    b2 = (Bitmap)b2.Clone();
                    b3 = (Bitmap)b3.Clone();
                    b4 = (Bitmap)b4.Clone();
                    done = true;
                }
                catch (InvalidOperationException)
                {
                }
            }
            // The result is b1's width and four times b1's height in the default 32bpp ARGB format
            // of new Bitmap, so 100 by 50 inputs give a 100 by 200 image.
            Bitmap bmp = new Bitmap(b1.Width, b1.Height * 4);
            
            BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
            // Step0, the output stride, is used as the row length of every block, and each input
            // is locked in the output's format, so GDI+ converts its pixels to that format; a
            // 100-pixel row is 400 bytes.
            int Step0 = bmpData.Stride;
            IntPtr Scan00 = bmpData.Scan0;
            int Length0 = Step0 * b1.Height*4;
            byte[] bitmapBytes0 = new byte[Length0];
            //转成字节组
            BitmapData bmpData1 = b1.LockBits(new Rectangle(0, 0, b1.Width, b1.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
            IntPtr Scan01 = bmpData1.Scan0;
            // Each block holds Step0 times its own height in bytes, so with 50-row inputs and a
            // 400-byte stride each block is 20000 bytes.
            int Length01 = Step0 * b1.Height;
            byte[] bitmapBytes01 = new byte[Length01];
            System.Runtime.InteropServices.Marshal.Copy(Scan01, bitmapBytes01, 0, Length01);
            b1.UnlockBits(bmpData1);
            BitmapData bmpData2 = b2.LockBits(new Rectangle(0, 0, b2.Width, b2.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
            IntPtr Scan02 = bmpData2.Scan0;
            int Length02 = Step0 * b2.Height;
            byte[] bitmapBytes02 = new byte[Length02];
            System.Runtime.InteropServices.Marshal.Copy(Scan02, bitmapBytes02, 0, Length02);
            b2.UnlockBits(bmpData2);
            BitmapData bmpData3 = b3.LockBits(new Rectangle(0, 0, b3.Width, b3.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
            IntPtr Scan03 = bmpData3.Scan0;
            int Length03 = Step0 * b3.Height;
            byte[] bitmapBytes03 = new byte[Length03];
            System.Runtime.InteropServices.Marshal.Copy(Scan03, bitmapBytes03, 0, Length03);
            b3.UnlockBits(bmpData3);
            BitmapData bmpData4 = b4.LockBits(new Rectangle(0, 0, b4.Width, b4.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
            IntPtr Scan04 = bmpData4.Scan0;
            int Length04 = Step0 * b4.Height;
            byte[] bitmapBytes04 = new byte[Length04];
            System.Runtime.InteropServices.Marshal.Copy(Scan04, bitmapBytes04, 0, Length04);
            b4.UnlockBits(bmpData4);
            //拷贝到字节组中
            Buffer.BlockCopy(bitmapBytes01, 0, bitmapBytes0, 0, Length01);
            // Blocks are laid end to end in argument order, each starting where the previous one
            // ended, so b1 fills the top rows and b4 the bottom; with 20000-byte blocks, b2 starts
            // at byte 20000, which is row 50.
            Buffer.BlockCopy(bitmapBytes02, 0, bitmapBytes0, Length01, Length02);
            Buffer.BlockCopy(bitmapBytes03, 0, bitmapBytes0, Length01 + Length02, Length03);
            Buffer.BlockCopy(bitmapBytes04, 0, bitmapBytes0, Length01 + Length02 + Length03, Length04);
            //数据转成图像
            System.Runtime.InteropServices.Marshal.Copy(bitmapBytes0, 0, Scan00, Length0);
            bmp.UnlockBits(bmpData);
            // Only the four clones are disposed; the bitmaps passed in stay open and unchanged.
            b1.Dispose(); b2.Dispose(); b3.Dispose(); b4.Dispose();
            return bmp;
        }
        /// <summary>
        /// 将8张图片纵向组合成一张图片
        /// </summary>
        /// <param name="b1"></param>
        /// <param name="b2"></param>
        /// <param name="b3"></param>
        /// <param name="b4"></param>
        /// <returns></returns>
        public static Bitmap combineEightBitmap(Bitmap b1, Bitmap b2, Bitmap b3, Bitmap b4, Bitmap b5, Bitmap b6, Bitmap b7, Bitmap b8)
        {
            // Any null argument returns null before cloning. Otherwise cloning repeats while a
            // bitmap is busy until all eight succeed, as in combineFourBitmap.
            bool done=false;
            while(!done)
            {
                try
                {
                    if(b1==null || b2==null || b3==null || b4==null || b5==null || b6==null || b7==null || b8==null)
                    {
                        done=true;
                        return null;
                    }
                    b1 = (Bitmap)b1.Clone();
                    b2 = (Bitmap)b2.Clone();
                    b3 = (Bitmap)b3.Clone();
                    b4 = (Bitmap)b4.Clone();
                    b5 = (Bitmap)b5.Clone();
                    b6 = (Bitmap)b6.Clone();
                    b7 = (Bitmap)b7.Clone();
                    b8 = (Bitmap)b8.Clone();
                    done = true;
                }
                catch (InvalidOperationException)
                {
                }
            }
            // Same layout as combineFourBitmap with eight blocks: the result is b1's width and
            // eight times b1's height, so 100 by 50 inputs give 100 by 400.
            Bitmap bmp = new Bitmap(b1.Width, b1.Height * 8); 

            BitmapData bmpData = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
            int Step0 = bmpData.Stride;
            IntPtr Scan00 = bmpData.Scan0;
            int Length0 = Step0 * b1.Height * 8;
            byte[] bitmapBytes0 = new byte[Length0];
            //转成字节组
            BitmapData bmpData1 = b1.LockBits(new Rectangle(0, 0, b1.Width, b1.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
            IntPtr Scan01 = bmpData1.Scan0;
            int Length01 = Step0 * b1.Height;
            byte[] bitmapBytes01 = new byte[Length01];
            System.Runtime.InteropServices.Marshal.Copy(Scan01, bitmapBytes01, 0, Length01);
            b1.UnlockBits(bmpData1);
            BitmapData bmpData2 = b2.LockBits(new Rectangle(0, 0, b2.Width, b2.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
            IntPtr Scan02 = bmpData2.Scan0;
            int Length02 = Step0 * b2.Height;
            byte[] bitmapBytes02 = new byte[Length02];
            System.Runtime.InteropServices.Marshal.Copy(Scan02, bitmapBytes02, 0, Length02);
            b2.UnlockBits(bmpData2);
            BitmapData bmpData3 = b3.LockBits(new Rectangle(0, 0, b3.Width, b3.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
            IntPtr Scan03 = bmpData3.Scan0;
            int Length03 = Step0 * b3.Height;
            byte[] bitmapBytes03 = new byte[Length03];
            System.Runtime.InteropServices.Marshal.Copy(Scan03, bitmapBytes03, 0, Length03);
            b3.UnlockBits(bmpData3);
            BitmapData bmpData4 = b4.LockBits(new Rectangle(0, 0, b4.Width, b4.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
            IntPtr Scan04 = bmpData4.Scan0;
            int Length04 = Step0 * b4.Height;
            byte[] bitmapBytes04 = new byte[Length04];
            System.Runtime.InteropServices.Marshal.Copy(Scan04, bitmapBytes04, 0, Length04);
            b4.UnlockBits(bmpData4);
            BitmapData bmpData5 = b5.LockBits(new Rectangle(0, 0, b5.Width, b5.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
            IntPtr Scan05 = bmpData5.Scan0;
            int Length05 = Step0 * b5.Height;
            byte[] bitmapBytes05 = new byte[Length05];
            System.Runtime.InteropServices.Marshal.Copy(Scan05, bitmapBytes05, 0, Length05);
            b5.UnlockBits(bmpData5);
            BitmapData bmpData6 = b6.LockBits(new Rectangle(0, 0, b6.Width, b6.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
            IntPtr Scan06 = bmpData6.Scan0;
            int Length06 = Step0 * b6.Height;
            byte[] bitmapBytes06 = new byte[Length06];
            System.Runtime.InteropServices.Marshal.Copy(Scan06, bitmapBytes06, 0, Length06);
            b6.UnlockBits(bmpData6);
            BitmapData bmpData7 = b7.LockBits(new Rectangle(0, 0, b7.Width, b7.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
            IntPtr Scan07 = bmpData7.Scan0;
            int Length07 = Step0 * b7.Height;
            byte[] bitmapBytes07 = new byte[Length07];
            System.Runtime.InteropServices.Marshal.Copy(Scan07, bitmapBytes07, 0, Length07);
            b7.UnlockBits(bmpData7);
            BitmapData bmpData8 = b8.LockBits(new Rectangle(0, 0, b8.Width, b8.Height), ImageLockMode.ReadWrite, bmp.PixelFormat);
            IntPtr Scan08 = bmpData8.Scan0;
            int Length08 = Step0 * b8.Height;
            byte[] bitmapBytes08 = new byte[Length08];
            System.Runtime.InteropServices.Marshal.Copy(Scan08, bitmapBytes08, 0, Length08);
            b8.UnlockBits(bmpData8);
            //拷贝到字节组中
            Buffer.BlockCopy(bitmapBytes01, 0, bitmapBytes0, 0, Length01);
            // Each block starts at the sum of the earlier block lengths; with 50-row inputs and a
            // 400-byte stride, b5 starts at 4 * 20000 = 80000 bytes, which is row 200.
            Buffer.BlockCopy(bitmapBytes02, 0, bitmapBytes0, Length01, Length02);
            Buffer.BlockCopy(bitmapBytes03, 0, bitmapBytes0, Length01 + Length02, Length03);
            Buffer.BlockCopy(bitmapBytes04, 0, bitmapBytes0, Length01 + Length02 + Length03, Length04);
            Buffer.BlockCopy(bitmapBytes05, 0, bitmapBytes0, Length01 + Length02 + Length03 + Length04, Length05);
            Buffer.BlockCopy(bitmapBytes06, 0, bitmapBytes0, Length01 + Length02 + Length03 + Length04 + Length05, Length06);
            Buffer.BlockCopy(bitmapBytes07, 0, bitmapBytes0, Length01 + Length02 + Length03 + Length04 + Length05 + Length06, Length07);
            Buffer.BlockCopy(bitmapBytes08, 0, bitmapBytes0, Length01 + Length02 + Length03 + Length04 + Length05 + Length06 + Length07, Length08);
            //数据转成图像
            System.Runtime.InteropServices.Marshal.Copy(bitmapBytes0, 0, Scan00, Length0);
            bmp.UnlockBits(bmpData);
            // Only the eight clones are disposed; the bitmaps passed in remain the caller's.
            b1.Dispose(); b2.Dispose(); b3.Dispose(); b4.Dispose();
            b5.Dispose(); b6.Dispose(); b7.Dispose(); b8.Dispose();
            return bmp;
        }
        /// <summary>
        /// Writes blue, green and red at byte y * stride + x * bitDepth, and writes alpha only when
        /// bitDepth is 4; at a stride of 16 and 3 bytes per pixel, (2, 1) writes bytes 22 to 24. A
        /// start offset at or past the array's end is ignored.
        /// </summary>
        public void SetPixel(int x,int y,byte b,byte g,byte r,byte a) {
            int step = y * stride + x * bitDepth;
            if (step >= _bitmap.Length) {        
                return;
            }
            if (bitDepth == 3) {
                _bitmap[step] = b;
                _bitmap[step + 1] = g;
                _bitmap[step + 2] = r;
            } else {
                _bitmap[step] = b;
                _bitmap[step + 1] = g;
                _bitmap[step + 2] = r;
                _bitmap[step + 3] = a;
            }
        }

        /// <summary>
        /// Reads the same layout; a start offset at or past the end yields 0 for all four outputs,
        /// and at 3 bytes per pixel alpha is always 0.
        /// </summary>
        public void GetPixel(int x , int y, out byte b, out byte g, out byte r, out byte a ) {
            int step = y * stride + x * bitDepth;
            if (step >= _bitmap.Length) {
                b = 0x00;
                g = 0x00;
                r = 0x00;
                a = 0x00;
                return;
            }
            if (bitDepth == 4) {
                b = _bitmap[step];
                g = _bitmap[step + 1];
                r = _bitmap[step + 2];
                a = _bitmap[step + 3];
            } else {
                b = _bitmap[step];
                g = _bitmap[step + 1];
                r = _bitmap[step + 2];
                a = 0x00;
            }
        }
    }
}
