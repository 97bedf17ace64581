/*
 * Resizes, crops and frames GDI+ images, and turns an image into bytes. Each drawing method reads
 * the source size and works out the target size. It then creates a new Bitmap and draws the source
 * into it with high-quality bicubic interpolation, through a Graphics object it disposes before
 * returning. The source image is left unchanged, and the returned Bitmap belongs to the caller,
 * who must dispose it. The methods share no state, so results can be chained, for example resizing
 * first and then adding a caption frame.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Data;
using System.IO;
using System.Drawing.Drawing2D;

internal sealed partial class ImageHelper
{
    /// <summary>
    /// Fungsi untuk mendapatkan image yang di-resize
    /// </summary>
    /// <param name="image">Image object</param>
    /// <param name="maxWidth">Ukuran width</param>
    /// <param name="maxHeight">Ukuran height</param>
    /// <returns>Image object</returns>
    public static Image ResizeToFit(Image image, float maxWidth, float maxHeight)
    {
        // Only shrinks, keeping the aspect ratio; an image already inside the box comes back as a
        // same-size copy and is never enlarged.
        int origWidth, origHeight;
        origWidth = image.Width;
        origHeight = image.Height;

        double scaling = 1.0;
        if (maxWidth < origWidth || maxHeight < origHeight)
        {
            float widthScaling = maxWidth / origWidth;
            float heightScaling = maxHeight / origHeight;

            // The smaller factor wins so both sides fit: 800x600 into 400x400 gives 0.5 and 0.667,
            // so 0.5 and a 400x300 result.
            scaling = widthScaling < heightScaling ? widthScaling : heightScaling;
        }

        int newWidth, newHeight;
        // Convert.ToInt32 rounds to the nearest integer, with halves going to the even number,
        // rather than truncating.
        newWidth = Convert.ToInt32(origWidth * scaling);
        newHeight = Convert.ToInt32(origHeight * scaling);

        Bitmap newImage = new Bitmap(newWidth, newHeight);
        Graphics imgGraph = Graphics.FromImage(newImage);
        imgGraph.InterpolationMode = InterpolationMode.HighQualityBicubic;
        imgGraph.DrawImage(image, new Rectangle(0, 0, newWidth, newHeight), new Rectangle(0, 0, origWidth, origHeight),
            GraphicsUnit.Pixel);
        imgGraph.Dispose();

        return newImage;
    }


    /// <summary>
    /// Sets the height to maxHeight and scales the width by the same factor, so the image may grow
    /// as well as shrink: 800x600 with maxHeight 300 gives scaling 0.5 and 400x300.
    /// </summary>
    public static Image ResizeByHeight(Image image, float maxHeight)
    {
        Graphics g = null;

        try
        {
            int originalHeight = image.Height;
            int originalWidth = image.Width;
            float scaling;
            int newWidth, newHeight;

            scaling = maxHeight / originalHeight;

            newWidth = Convert.ToInt32(originalWidth * scaling);
            newHeight = Convert.ToInt32(maxHeight);

            Bitmap newImage = new Bitmap(newWidth, newHeight);
            g = Graphics.FromImage(newImage);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(image, new Rectangle(0, 0, newWidth, newHeight), new Rectangle(0, 0, originalWidth,
                originalHeight), GraphicsUnit.Pixel);

            return newImage;
        }
        finally
        {
            // Only the Graphics is disposed here; the Bitmap is handed to the caller.
            if (g != null) g.Dispose();
        }
    }


    /// <summary>
    /// Works like ResizeByHeight but driven by the width: 800x600 with maxWidth 200 gives scaling
    /// 0.25 and 200x150.
    /// </summary>
    public static Image ResizeByWidth(Image image, float maxWidth)
    {
        Graphics g = null;

        try
        {
            int originalHeight = image.Height;
            int originalWidth = image.Width;
            float scaling;
            int newWidth, newHeight;

            scaling = maxWidth / originalWidth;

            newWidth = Convert.ToInt32(maxWidth);
            newHeight = Convert.ToInt32(originalHeight * scaling);

            Bitmap newImage = new Bitmap(newWidth, newHeight);
            g = Graphics.FromImage(newImage);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(image, new Rectangle(0, 0, newWidth, newHeight), new Rectangle(0, 0, originalWidth,
                originalHeight), GraphicsUnit.Pixel);

            return newImage;
        }
        finally
        {
            if (g != null) g.Dispose();
        }
    }


    /// <summary>
    /// Stretches the whole source to exactly maxWidth by maxHeight, ignoring the aspect ratio.
    /// </summary>
    public static Image ResizeToSize(Image image, float maxWidth, float maxHeight)
    {
        Graphics g = null;

        try
        {
            int originalWidth = image.Width;
            int originalHeight = image.Height;

            int newWidth = Convert.ToInt32(maxWidth);
            int newHeight = Convert.ToInt32(maxHeight);

            Bitmap newImage = new Bitmap(newWidth, newHeight);
            g = Graphics.FromImage(newImage);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.DrawImage(image, new Rectangle(0, 0, newWidth, newHeight), new Rectangle(0, 0, originalWidth,
                originalHeight), GraphicsUnit.Pixel);

            return newImage;
        }
        finally
        {
            if (g != null) g.Dispose();
        }
    }

    /// <summary>
    /// Copies the width by height region starting at (x, y) in the source, pixel for pixel with no
    /// scaling, into a new 96-dpi 24-bit RGB bitmap, so any alpha channel is dropped.
    /// </summary>
    public static Image CropImage(Image img, int width, int height, int x, int y)
    {
        Graphics g = null;

        try
        {
            Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            bmp.SetResolution(96f, 96f);

            g = Graphics.FromImage(bmp);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            g.DrawImage(img, new Rectangle(0, 0, width, height), new Rectangle(x, y, width, height),
                GraphicsUnit.Pixel);

            return bmp;
        }
        finally
        {
            if (g != null)
                g.Dispose();
        }
    }

    /// <summary>
    /// Draws the frame over the image rather than around it, so the output keeps the input size and
    /// the image's edges are covered.
    /// </summary>
    public static Image AddCaptionFrame(Image img, string footer, Font font)
    {
        Graphics g = null;

        try
        {
            int width = img.Width;
            int height = img.Height;

            Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
            bmp.SetResolution(96f, 96f);

            g = Graphics.FromImage(bmp);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            g.DrawImage(img, new Rectangle(0, 0, width, height), new Rectangle(0, 0, width, height),
                GraphicsUnit.Pixel);

            // White bands 5 px wide go on the left, top and right, and a 25 px strip at the bottom
            // holds the caption; a 1 px black outline is drawn on top.
            g.FillRectangle(Brushes.White, new Rectangle(0, 0, 5, height));
            g.FillRectangle(Brushes.White, new Rectangle(0, 0, width, 5));
            g.FillRectangle(Brushes.White, new Rectangle(width - 5, 0, 5, height));
            g.FillRectangle(Brushes.White, new Rectangle(0, height - 25, width, 25));
            g.DrawRectangle(Pens.Black, 0, 0, width - 1, height - 1);

            SizeF stringSize = new SizeF();
            stringSize = g.MeasureString(footer, font);

            // Centers the text in the bottom strip: a 200x150 image with an 80x14 caption gives x
            // = 60 and y = 125 + 5.5 = 130.5; text wider than the image gets a negative x and is
            // cut off on both sides.
            float x = (width - stringSize.Width) / 2;
            float y = (height - 25) + (25 - stringSize.Height) / 2;

            g.DrawString(footer, font, Brushes.Black, x, y);

            return bmp;
        }
        finally
        {
            if (g != null)
                g.Dispose();
        }
    }

    /// <summary>
    /// Fungsi untuk mendapatkan byte array dari image
    /// </summary>
    /// <param name="image">Image object</param>
    /// <returns>byte array</returns>
    public static byte[] ToBytes(Image image)
    {
        // ImageConverter serializes the whole image to a byte array in one call.
        ImageConverter converter = new ImageConverter();
        return (byte[])converter.ConvertTo(image, typeof(byte[]));
    }
}
