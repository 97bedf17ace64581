/*
 * Static GDI+ helpers that resize, crop, caption, encode and decode System.Drawing images, read
 * image bytes from database records, and format an encoded size for display. Each resize or crop
 * method allocates a new Bitmap, draws the source into it through a short-lived Graphics with
 * high-quality bicubic interpolation, and returns the bitmap, so the caller owns and disposes both
 * the source and the result. Encoding goes through MemoryStreams: SaveImageAsBytes, ReencodeBytes
 * and SaveWithQuality produce bytes in a chosen format, while BytesToImage and the record readers
 * decode bytes back into images. FormatImageSize sizes an image by the length of its
 * ImageConverter bytes.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Data;

internal sealed partial class ImageHelper
{
    /// <summary>
    /// Shrinks the image to fit inside Width x Height while keeping its aspect ratio, and never
    /// enlarges it: an image already within both limits keeps scale 1 and is copied at its own
    /// size. When either side is too large, the smaller of the two float ratios is used, so both
    /// results stay inside the box; a 400x200 image into 100x100 gives ratios 0.25 and 0.5, picks
    /// 0.25 and yields 100x50.
    /// </summary>
    public static Image ScaleToFit(System.Drawing.Image imgPhoto, float Width, float Height)
    {
        int sourceWidth = imgPhoto.Width;
        int sourceHeight = imgPhoto.Height;

        double nPercent = 1d;
        float nPercentW, nPercentH;

        if (Width < sourceWidth || Height < sourceHeight)
        {
            nPercentW = Width / sourceWidth;
            nPercentH = Height / sourceHeight;
            nPercent = nPercentW < nPercentH ? nPercentW : nPercentH;
        }

        // Convert.ToInt32 rounds to the nearest integer, sending halves to the even neighbour,
        // rather than truncating.
        int destWidth = Convert.ToInt32(sourceWidth * nPercent);
        int destHeight = Convert.ToInt32(sourceHeight * nPercent);
        Bitmap bmPhoto = new Bitmap(destWidth, destHeight);
        Graphics grPhoto = Graphics.FromImage(bmPhoto);
        grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
        grPhoto.DrawImage(imgPhoto,
            new System.Drawing.Rectangle(0, 0, destWidth, destHeight),
            new System.Drawing.Rectangle(0, 0, sourceWidth,
sourceHeight),
            System.Drawing.GraphicsUnit.Pixel);
        // Only the drawing surface is disposed here; the returned bitmap passes to the caller.
        grPhoto.Dispose();
        return bmPhoto;
    }

    /// <summary>
    /// Scales the image so its height equals Height and its width follows the same ratio, and it
    /// enlarges as well as shrinks; a 600x300 image with Height 150 gives prop 0.5 and a 300x150
    /// result. The finally block disposes the Graphics even when drawing throws, while the bitmap
    /// passes to the caller.
    /// </summary>
    public static Image ScaleToHeight(System.Drawing.Image imgPhoto, float Height)
    {
        Graphics grPhoto = null;

        try
        {
            int sourceHeight = imgPhoto.Height;
            int sourceWidth = imgPhoto.Width;
            float prop = Height / sourceHeight;
            int destWidth = Convert.ToInt32(sourceWidth * prop);
            int destHeight = Convert.ToInt32(Height);

            Bitmap bmPhoto = new Bitmap(destWidth, destHeight);
            grPhoto = Graphics.FromImage(bmPhoto);
            grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            grPhoto.DrawImage(imgPhoto,
                new System.Drawing.Rectangle(0, 0, destWidth, destHeight),
                new System.Drawing.Rectangle(0, 0, sourceWidth, sourceHeight),
                System.Drawing.GraphicsUnit.Pixel);

            return bmPhoto;
        }
        finally
        {
            if (grPhoto != null)
                grPhoto.Dispose();
        }
    }

    /// <summary>
    /// Scales the image so that its width equals Width and its height follows the same ratio. For
    /// example, a 600x300 image with Width 150 gives prop 0.25 and a 150x75 result.
    /// </summary>
    public static Image ScaleToWidth(System.Drawing.Image imgPhoto, float Width)
    {
        Graphics grPhoto = null;

        try
        {
            int sourceHeight = imgPhoto.Height;
            int sourceWidth = imgPhoto.Width;
            // This is float division, so a Width larger than the source enlarges the image.
            float prop = Width / sourceWidth;
            int destHeight = Convert.ToInt32(sourceHeight * prop);
            int destWidth = Convert.ToInt32(Width);

            Bitmap bmPhoto = new Bitmap(destWidth, destHeight);
            grPhoto = Graphics.FromImage(bmPhoto);
            grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            grPhoto.DrawImage(imgPhoto,
                new System.Drawing.Rectangle(0, 0, destWidth, destHeight),
                new System.Drawing.Rectangle(0, 0, sourceWidth, sourceHeight),
                System.Drawing.GraphicsUnit.Pixel);

            return bmPhoto;
        }
        finally
        {
            if (grPhoto != null)
                grPhoto.Dispose();
        }
    }


    /// <summary>
    /// Stretches the whole source onto exactly Width x Height, rounded to whole pixels, without
    /// keeping the aspect ratio; a 400x200 image resized to 100x100 is scaled by 0.25 across and
    /// 0.5 down.
    /// </summary>
    public static Image ResizeExact(System.Drawing.Image imgPhoto, float Width, float Height)
    {
        Graphics grPhoto = null;

        try
        {
            int sourceWidth = imgPhoto.Width;
            int sourceHeight = imgPhoto.Height;
            int destWidth = Convert.ToInt32(Width);
            int destHeight = Convert.ToInt32(Height);

            Bitmap bmPhoto = new Bitmap(destWidth, destHeight);
            grPhoto = Graphics.FromImage(bmPhoto);
            grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            grPhoto.DrawImage(imgPhoto,
                new System.Drawing.Rectangle(0, 0, destWidth, destHeight),
                new System.Drawing.Rectangle(0, 0, sourceWidth, sourceHeight),
                System.Drawing.GraphicsUnit.Pixel);

            return bmPhoto;
        }
        finally
        {
            if (grPhoto != null)
                grPhoto.Dispose();
        }
    }

    /// <summary>
    /// Copies the Width x Height block whose top-left corner is (cropX, cropY) in the source into a
    /// new 24-bit RGB bitmap at 96 dpi, at one-to-one scale because both rectangles have the same
    /// size; Width 50, Height 40, cropX 10 and cropY 20 copy source pixels x 10..59 and y 20..59.
    /// </summary>
    public static Image CropRegion(System.Drawing.Image customerPhoto, int Width, int Height, int cropX, int cropY)
    {
        Graphics grPhoto = null;
        try
        {
            // Format24bppRgb has no alpha channel, so transparency in the source does not carry
            // over to the result.
            Bitmap bmPhoto = new Bitmap(Width, Height, PixelFormat.Format24bppRgb);
            bmPhoto.SetResolution(96, 96);
            grPhoto = Graphics.FromImage(bmPhoto);

            grPhoto.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            grPhoto.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            grPhoto.DrawImage(customerPhoto, new System.Drawing.Rectangle(0, 0, Width, Height),
                 new System.Drawing.Rectangle(cropX, cropY, Width, Height),
                 System.Drawing.GraphicsUnit.Pixel);
            return bmPhoto;
        }
        finally
        {
            if (grPhoto != null)
                grPhoto.Dispose();
        }
    }
    
    /// <summary>
    /// Returns a same-size 24-bit copy of the image with a frame and caption drawn on it: white
    /// strips 5 pixels wide on the left, top and right, a 25-pixel white band along the bottom, a
    /// one-pixel black outline, and the text centred in that band. The frame is painted over the
    /// picture rather than added around it, so the outer pixels of the image are covered.
    /// </summary>
    public static Image AddCaptionedBorder(System.Drawing.Image Image, string text
        ,System.Drawing.Font drawFont)
    {
        Graphics grPhoto = null;
        try
        {
            Bitmap bmPhoto = new Bitmap(Image.Width, Image.Height, PixelFormat.Format24bppRgb);
            bmPhoto.SetResolution(96, 96);
            grPhoto = Graphics.FromImage(bmPhoto);

            grPhoto.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            grPhoto.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            grPhoto.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            grPhoto.DrawImage(Image, 
                new System.Drawing.Rectangle(0, 0, Image.Width, Image.Height),
                 new System.Drawing.Rectangle(0, 0, Image.Width, Image.Height),
                 System.Drawing.GraphicsUnit.Pixel);
            
            grPhoto.FillRectangle(
                    Brushes.White,
                    new Rectangle(0,0,5,Image.Height)
                );
            
            grPhoto.FillRectangle(
                    Brushes.White,
                    new Rectangle(0,0,Image.Width,5)
                );
            
            grPhoto.FillRectangle(
                    Brushes.White,
                    new Rectangle(Image.Width-5,0,5,Image.Height)
                );
                
            // This 25-pixel band also serves as the caption area, and the centring math below uses
            // the same 25.
            grPhoto.FillRectangle(
                    Brushes.White,
                    new Rectangle(0, Image.Height - 25, Image.Width,25)
                );
                
            // DrawRectangle covers one pixel more than the width and height it is given, so
            // Width-1 and Height-1 put the outline on the last pixel column and row.
            grPhoto.DrawRectangle(
                    Pens.Black,
                    0,0,Image.Width-1,Image.Height-1
                );
                
             SizeF sizef = grPhoto.MeasureString(text,drawFont);
             
            // Centres the measured text in the band; for a 200x100 image and text measuring 60x14,
            // xA is (200-60)/2 = 70 and yA is 75 + (25-14)/2 = 80.5.
            float xA = (Image.Width - sizef.Width) / 2;
            float yA = Image.Height - 25 + (25 - sizef.Height) / 2;
            
            grPhoto.DrawString(text, 
               drawFont ,
               Brushes.Black ,
               xA,yA);
            
            
            return bmPhoto;
        }
        finally
        {
            if (grPhoto != null)
                grPhoto.Dispose();
        }
    }

    /// <summary>
    /// Returns the bytes that ImageConverter produces for the image, which are an encoded form, so
    /// FormatImageSize reports encoded size rather than width times height.
    /// </summary>
    public static byte[] ImageToBytes(Image image)
    {
        ImageConverter converter = new ImageConverter();
        return (byte[])converter.ConvertTo(image, typeof(byte[]));
        } 
    
    
    
    /// <summary>
    /// The stream is left open because the returned image keeps reading from it for its whole
    /// lifetime.
    /// </summary>
    public static Image BytesToImage(byte[] inputByte)
    {
        MemoryStream stream = new MemoryStream(inputByte);
        return Image.FromStream(stream);
        }
    
    
    /// <summary>
    /// Reads a whole binary column in one pass: GetBytes with a null buffer returns the field
    /// length, then a second call fills a buffer of that size. The size is cast to int, so the
    /// field must be smaller than int.MaxValue bytes.
    /// </summary>
    public static Image ReadImageFromRecord(IDataRecord rd, int colIndex) {
        MemoryStream stream = new MemoryStream();

        using(BinaryWriter writer = new BinaryWriter(stream)) {

            long size = rd.GetBytes(colIndex, 0, null, 0, 0);                   // get size of record
            byte[] buffer = new byte[size];                                     // create buffer to store record
            rd.GetBytes(colIndex, 0, buffer, 0, (int) size);          // read record into buffer
            writer.Write(buffer, 0, (int) size);              // write buffer to MemoryStream
            writer.Flush();
            }
        // Disposing the BinaryWriter also closes the stream, but MemoryStream.ToArray still works
        // on a closed stream, so the image is decoded from a fresh stream over that copy.
        return Image.FromStream(new MemoryStream(stream.ToArray()));
        }

    
    
    
    /// <summary>
    /// Reads a binary column in 256-byte chunks instead of one buffer sized to the field. It
    /// returns null when the first read yields no bytes, and also when anything throws, after
    /// logging the exception.
    /// </summary>
    public static Image ReadImageInChunks(IDataRecord rd, int colIndex) {
        MemoryStream ms = null;
        BinaryWriter bw = null;
        try {
            long size = rd.GetBytes(colIndex, 0, null, 0, 0);                   // get size of record
            
            byte[] allBytes = new byte[256];                                     // create buffer to store record
            long fieldOffset = 0;
            long bytes_read = rd.GetBytes(colIndex, fieldOffset, allBytes, 0, 256);          // read record into buffer
            if(bytes_read == 0)
                return null;
            
    
            ms = new MemoryStream();
            bw = new BinaryWriter(ms);
            
            // A full chunk means more data may follow, and a short read ends the loop. For a
            // 600-byte field the reads return 256, 256 and 88, and the 88 bytes are written after
            // the loop; for exactly 512 bytes the offset check ends reading without a third call.
            while (bytes_read == 256)
            {
                bw.Write(allBytes);
                bw.Flush();
                fieldOffset += 256L;
                bytes_read = ((fieldOffset >= size) ? 0L : rd.GetBytes(colIndex, fieldOffset, allBytes, 0, 256));
            }
            if (bytes_read > 0)
            {
                bw.Write(allBytes, 0, (int)bytes_read);
                bw.Flush();
            }
            // The image is built from a copy of the buffered bytes, so closing ms in the finally
            // block does not affect it.
            return Image.FromStream(new MemoryStream(ms.ToArray()));
        }
        catch (Exception ex) {

            Logger.WriteLogWithException(StringResources.bin(206000826), ex.Message, ex);
                return null;
                }
            finally {
                if(ms != null)
                    ms.Close();
                
                if(bw != null)
                    bw.Close();
    }
}
    /// <summary>
    /// Returns null for a DBNull or empty cell; any other value must be a byte[], or the cast
    /// throws InvalidCastException.
    /// </summary>
    public static Image ReadImageFromRow(DataRow d, int columnIndex)
    {
        if (Convert.IsDBNull(d[columnIndex]))
            return null;

        byte[] data = (byte[])d[columnIndex];
        if (data.Length == 0)
            return null;

        // GDI+ needs the stream for the life of the image, so it is not disposed here.
        MemoryStream ms = new MemoryStream(data);
        ms.Write(data, 0, data.Length);
        // Write leaves the position at the end of the data, so the stream is rewound before
        // decoding.
        ms.Position = 0;

        return Image.FromStream(ms);

    }


    /// <summary>
    /// new Bitmap(image) draws the source into a fresh bitmap, so the copy does not share the
    /// input's backing stream; a null input gives null.
    /// </summary>
    public static Image CloneImage(System.Drawing.Image inputImage)
    {

        if (inputImage != null)
        {
            return new System.Drawing.Bitmap(inputImage);
        }

        return null;
    }

    /// <summary>
    /// Encodes the image into a byte array in the given format; the stream is disposed after
    /// ToArray has copied its contents.
    /// </summary>
    public static byte[] SaveImageAsBytes(Image image, ImageFormat defformat)
    {
        byte[] bytestream = null;

        using(MemoryStream stream = new MemoryStream()) {
            
            image.Save(stream,defformat);
            bytestream = stream.ToArray();
            
            }

        return bytestream;
        }

    /// <summary>
    /// Converts by a round trip: it encodes in inputformat, then decodes those bytes and encodes
    /// them again in outputformat. With a lossy inputformat, the output carries any loss from the
    /// first encoding.
    /// </summary>
    public static byte[] ConvertImageBytes(System.Drawing.Image image, ImageFormat inputformat, ImageFormat outputformat)
    {
        byte[] bytestream = null;
        
        bytestream=SaveImageAsBytes(image,inputformat);
        bytestream=ReencodeBytes(bytestream,outputformat);
        
        return bytestream;
        }

    /// <summary>
    /// Decodes the bytes with GDI+ and encodes the result in defformat; the caller's array is not
    /// changed, because only the local reference is replaced.
    /// </summary>
    public static byte[] ReencodeBytes(byte[] bytestream, ImageFormat defformat)
    {
        MemoryStream stream = new MemoryStream(bytestream);
        System.Drawing.Image image = Image.FromStream(stream);

        bytestream = null;
        using(MemoryStream convertedstream = new MemoryStream()){
            image.Save(convertedstream,defformat);
            bytestream=convertedstream.ToArray();
            
        }
        return bytestream;
        }

    /// <summary>
    /// Looks up the installed GDI+ encoder whose FormatID equals the format's Guid, and returns
    /// null when none matches.
    /// </summary>
    public static ImageCodecInfo FindEncoder(ImageFormat fmt)
    {
        var encoders = ImageCodecInfo.GetImageEncoders();
        foreach (var codec in encoders)
        {
            if (codec.FormatID == fmt.Guid)
                return codec;
        }

        return null;
    }

    /// <summary>
    /// Encodes the image with the encoder found for defformat and a single Encoder.Quality
    /// parameter set to imgQuality, then decodes the bytes into a new image, so the caller gets the
    /// image after that compression. For JPEG the quality uses a 0 to 100 scale. The returned image
    /// comes from BytesToImage and keeps its stream open.
    /// </summary>
    public static Image SaveWithQuality(Image image, ImageFormat defformat, long imgQuality)
    {
        ImageCodecInfo encoder = FindEncoder(defformat);

        Encoder qualityEnc = Encoder.Quality;
        EncoderParameters encoderPara = new EncoderParameters(1);
        EncoderParameter qualityPara = new EncoderParameter(qualityEnc,
            imgQuality);
        encoderPara.Param[0] = qualityPara;

        MemoryStream stream = new MemoryStream();
        byte[] bytestream = null;
        try
        {
            image.Save(stream,
                encoder,
                encoderPara);
            bytestream = stream.ToArray();
        }
        finally
        {
            stream.Dispose();
        }

        return BytesToImage(bytestream);
    }

    /// <summary>
    ///  convert millimetres into pixels at the given resolution
    /// </summary>
    public static int MillimetersToPixels(short resolution, int millimeters)
    {
        // pixel/inch * inch
        return Convert.ToInt32(millimeters * resolution / 25.4);
    }

    /// <summary>
    /// Formats the size of the image's ImageConverter bytes with a unit suffix and resource format
    /// strings. Below 0x400 bytes the count is printed directly; otherwise it is shifted down to
    /// the unit below the chosen one and then divided by 1024 to give a fraction. For 3,000,000
    /// bytes the megabyte branch applies, 3,000,000 &gt;&gt; 10 is 2929, and 2929 / 1024 is about
    /// 2.86 before formatting.
    /// </summary>
    public static string FormatImageSize(System.Drawing.Image image)
    {
        int data = ImageToBytes(image).Length;

        string prefix = data < 0 ? StringResources.bin(206021829) : string.Empty;
        double converted = data < 0 ? -data : data;

        string suffix;
        if (data >= 0x1000000000000000) // Exabyte
        {
            suffix = StringResources.bin(206000856);
            converted = data >> 50;
        }
        else if (data >= 0x4000000000000) // Petabyte
        {
            suffix = StringResources.bin(206000867);
            converted = data >> 40;
        }
        else if (data >= 0x10000000000) // Terabyte
        {
            suffix = StringResources.bin(206000874);
            converted = data >> 30;
        }
        else if (data >= 0x40000000) // Gigabyte
        {
            suffix = StringResources.bin(206000885);
            converted = data >> 20;
        }
        else if (data >= 0x100000) // Megabyte
        {
            suffix = StringResources.bin(206000892);
            converted = data >> 10;
        }
        else if (data >= 0x400) // Kilobyte
        {
            suffix = StringResources.bin(206000391);
            // Kilobytes need no shift: 2048 bytes becomes 2048 / 1024 = 2.
            converted = data;
        }
        else
        {
            return data.ToString(prefix + StringResources.bin(206000398)); // Byte

        }
        // converted is a double, so this division keeps the fraction that the integer shift
        // dropped.
        converted = converted / 1024; // Divide by 1024 to get fractional value
        return prefix + converted.ToString(StringResources.bin(206000408)) + suffix;

    }
    }
