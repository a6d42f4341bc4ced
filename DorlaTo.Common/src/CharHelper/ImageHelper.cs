/*
 * Loads images, renders an image into a rectangle by Windows Forms ImageLayout rules, and builds a
 * GraphicsPath from an image's non-background pixels. DrawBackgroundImage is the renderer: for
 * every layout but Tile it gets the placement from CalculateBackgroundImageRectangle, paints the
 * back colour, then draws the image clipped to clipRect. GenrateLayoutImage wraps it to produce a
 * new bitmap. NoteGraphicsPath reads pixels directly through unsafe pointers.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using DorlaTo.Common.Res;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace DorlaTo.Common.CharHelper
{
    public static class ImageHelper
    {
        public static Bitmap FromFile(string imgFile)
        {
            // Existence is checked first so a missing path raises an exception naming the file;
            // loading is left to ImageResource.FromFile.
            if (!System.IO.File.Exists(imgFile))
            {
                throw new Exception(string.Format("图片文件不存在：{0}", imgFile));
            }
            return ImageResource.FromFile(imgFile);
        }
        //创建图片的Graphics路径
        public static unsafe GraphicsPath NoteGraphicsPath(Image image)
        {
            if (image == null) { return null; }

            // The path is a union of one-pixel-high rectangles, one per horizontal run of pixels
            // that differ from the top-left pixel; runs never overlap, so the fill mode does not
            // change the covered area.
            GraphicsPath gp = new GraphicsPath(FillMode.Alternate);

            // A copy is locked so the caller's image stays untouched, and the lock format makes
            // every pixel exactly four bytes.
            Bitmap bitMap = new Bitmap(image);
            int x = bitMap.Width;
            int y = bitMap.Height;

            BitmapData bitMapData = bitMap.LockBits(new Rectangle(0, 0, x, y), ImageLockMode.ReadWrite, PixelFormat.Format32bppPArgb);

            byte* scan0 = (byte*)bitMapData.Scan0;
            // Padding bytes after a row's last pixel, added at row end so the pointer lands on the
            // next row's first pixel.
            int stride = bitMapData.Stride - x * 4;
            // The first pixel's four bytes are the background key; a pixel is shape only if any
            // byte differs, so shape pixels matching the top-left corner count as background.
            int red = scan0[0];
            int green = scan0[1];
            int blue = scan0[2];
            int alpha = scan0[3];

            // Start column of the open run, or -1 when none is open.
            int nWidth = -1;
            for (int row = 0; row < y; ++row)
            {
                for (int col = 0; col < x; ++col)
                {
                    // Outside a run a non-key pixel opens one; inside a run a key pixel closes it
                    // with a rectangle ending just before this column.
                    if (nWidth == -1)
                    {
                        if (scan0[0] != red || scan0[1] != green || scan0[2] != blue || scan0[3] != alpha)
                        { nWidth = col; }
                    }
                    else if (nWidth > -1 && scan0[0] == red && scan0[1] == green && scan0[2] == blue && scan0[3] == alpha)
                    {
                        gp.AddRectangle(new Rectangle(nWidth, row, col - nWidth, 1));
                        nWidth = -1;
                    }

                    // A run still open at the last column is closed including it, so runs never
                    // cross rows; example: width 5 with columns 2 to 4 differing gives
                    // Rectangle(2, row, 3, 1).
                    if (col == x - 1 && nWidth > -1)
                    {
                        gp.AddRectangle(new Rectangle(nWidth, row, col - nWidth + 1, 1));
                        nWidth = -1;
                    }
                    scan0 += 4;
                }
                scan0 += stride;
            }
            // The path holds only coordinates, so it stays valid after the copy is disposed; the
            // caller owns it.
            bitMap.UnlockBits(bitMapData);
            bitMap.Dispose();

            return gp;
        }
        public static Image GenrateLayoutImage(Image srcImage, int scaleWidth, int scaleHeight, Color backColor, ImageLayout imageLayout)
        {
            if (scaleHeight <= 0 || scaleWidth <= 0) return null;
            Rectangle destRect = new Rectangle(0, 0, scaleWidth, scaleHeight);
            Bitmap destImg = new Bitmap(scaleWidth, scaleHeight);
            Graphics g = Graphics.FromImage(destImg);

            // Bounds and clip are both the whole bitmap with no scroll offset, so the entire
            // result is painted; the caller owns the returned bitmap.
            DrawBackgroundImage(g, srcImage, backColor, imageLayout, destRect, destRect, new Point(0, 0), RightToLeft.No);

            g.Dispose();
            return destImg;
        }

        /// <summary>
        /// bounds is the area layout is computed against and clipRect the area painted;
        /// scrollOffset affects only Tile and rightToLeft only None.
        /// </summary>
        public static void DrawBackgroundImage(Graphics g, Image backgroundImage, Color backColor, ImageLayout backgroundImageLayout, Rectangle bounds, Rectangle clipRect, Point scrollOffset, RightToLeft rightToLeft)
        {
            if (g == null)
            {
                throw new ArgumentNullException("g");
            }

            Rectangle imageBounds;

            // Tile ignores the layout rectangle and back colour: a texture brush repeats the image
            // across clipRect, shifted by a non-zero scrollOffset.
            if (backgroundImageLayout == ImageLayout.Tile)
            {
                using (TextureBrush tb = new TextureBrush(backgroundImage, WrapMode.Tile))
                {
                    if (scrollOffset != Point.Empty)
                    {
                        Matrix transform = tb.Transform;
                        transform.Translate((float)scrollOffset.X, (float)scrollOffset.Y);
                        tb.Transform = transform;
                    }
                    g.FillRectangle(tb, clipRect);
                }
            }
            else
            {
                imageBounds = CalculateBackgroundImageRectangle(bounds, backgroundImage, backgroundImageLayout);
                // Example: clip width 300 and image width 100 add 200 to X, putting the image at
                // the right edge.
                if (rightToLeft == RightToLeft.Yes && backgroundImageLayout == ImageLayout.None)
                {
                    imageBounds.X += clipRect.Width - imageBounds.Width;
                }

                using (SolidBrush brush = new SolidBrush(backColor))
                {
                    g.FillRectangle(brush, clipRect);
                }

                // When the placed image spills outside clipRect only the overlap is drawn; Stretch
                // and Zoom scale the whole image into it, the others crop.
                if (!clipRect.Contains(imageBounds))
                {
                    if (backgroundImageLayout == ImageLayout.Stretch || backgroundImageLayout == ImageLayout.Zoom)
                    {
                        imageBounds.Intersect(clipRect);
                        g.DrawImage(backgroundImage, imageBounds);
                    }
                    else if (backgroundImageLayout == ImageLayout.None)
                    {
                        // None positions the image from clipRect's corner and draws it unscaled,
                        // taking its top-left part the size of the overlap.
                        imageBounds.Offset(clipRect.Location);
                        Rectangle newClipRect = imageBounds;
                        newClipRect.Intersect(clipRect);
                        Rectangle adjustedImageBounds = new Rectangle(Point.Empty, newClipRect.Size);
                        g.DrawImage(backgroundImage, newClipRect, adjustedImageBounds.X, adjustedImageBounds.Y, adjustedImageBounds.Width, adjustedImageBounds.Height, GraphicsUnit.Pixel);
                    }
                    else
                    {
                        // The source starts at how far the overlap begins inside the placed image,
                        // so the crop matches the placement; example: image at X -50 and clip at X
                        // 0 give source X 50.
                        Rectangle newClipRect = imageBounds;
                        newClipRect.Intersect(clipRect);
                        Rectangle adjustedImageBounds = new Rectangle(
                            new Point(newClipRect.X - imageBounds.X, newClipRect.Y - imageBounds.Y), newClipRect.Size);
                        g.DrawImage(backgroundImage, newClipRect, adjustedImageBounds.X,
                                                    adjustedImageBounds.Y, adjustedImageBounds.Width, adjustedImageBounds.Height, GraphicsUnit.Pixel);
                    }
                }
                else
                {
                    // A fully visible image is drawn whole into imageBounds; TileFlipXY makes edge
                    // samples during scaling come from mirrored pixels rather than the empty
                    // outside.
                    using (ImageAttributes wrapAttributes = new ImageAttributes())
                    {
                        wrapAttributes.SetWrapMode(WrapMode.TileFlipXY);
                        g.DrawImage(backgroundImage, imageBounds, 0, 0, backgroundImage.Width, backgroundImage.Height, GraphicsUnit.Pixel, wrapAttributes);
                    }
                }
            }
        }

        /// <summary>
        /// Starts from bounds; a null image or Tile returns bounds unchanged, and None keeps the
        /// bounds location with the image's size.
        /// </summary>
        public static Rectangle CalculateBackgroundImageRectangle(Rectangle bounds, Image backgroundImage, ImageLayout imageLayout)
        {
            Rectangle imageRectangle = bounds;

            if (backgroundImage != null)
            {
                switch (imageLayout)
                {
                    case ImageLayout.None:
                        imageRectangle.Size = backgroundImage.Size;
                        break;
                    case ImageLayout.Tile:
                        break;
                    // Centres only on an axis where bounds is larger, by half the spare space
                    // without adding bounds.X or bounds.Y; example: bounds 300x200 at the origin
                    // and image 100x50 give (100, 75, 100, 50).
                    case ImageLayout.Center:
                        imageRectangle.Size = backgroundImage.Size;
                        Size boundsSize = bounds.Size;
                        if (boundsSize.Width > imageRectangle.Width)
                        {
                            imageRectangle.X = (boundsSize.Width - imageRectangle.Width) / 2;
                        }
                        if (boundsSize.Height > imageRectangle.Height)
                        {
                            imageRectangle.Y = (boundsSize.Height - imageRectangle.Height) / 2;
                        }
                        break;
                    case ImageLayout.Stretch:
                        imageRectangle.Size = bounds.Size;
                        break;
                    // Scales by the smaller ratio so the image fits, rounds the other side by
                    // adding 0.5 before truncating, and centres on it unless that bounds
                    // coordinate is negative; example: bounds 400x200, image 100x100 give ratios 4
                    // and 2, so 200x200 at X 100.
                    case ImageLayout.Zoom:
                        Size imageSize = backgroundImage.Size;
                        float xRatio = (float)bounds.Width / (float)imageSize.Width;
                        float yRatio = (float)bounds.Height / (float)imageSize.Height;
                        if (xRatio >= yRatio)
                        {
                            imageRectangle.Height = bounds.Height;
                            imageRectangle.Width = (int)((imageSize.Width * yRatio) + 0.5);
                            if (bounds.X >= 0)
                            {
                                imageRectangle.X = (bounds.Width - imageRectangle.Width) / 2;
                            }
                        }
                        else
                        {
                            imageRectangle.Width = bounds.Width;
                            imageRectangle.Height = (int)((imageSize.Height * xRatio) + 0.5);
                            if (bounds.Y >= 0)
                            {
                                imageRectangle.Y = (bounds.Height - imageRectangle.Height) / 2;
                            }
                        }
                        break;
                }
            }

            return imageRectangle;
        }
    }
}
