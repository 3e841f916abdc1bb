/*
 * Holds the spray pattern bitmaps. BitmapSource turns the one in Bitmap into a WPF image by way of
 * PNG.
 */
using System.Drawing;
using System.IO;
using System.Windows.Media.Imaging;

namespace SprayDiagram
{
    // The pictures of the spray pattern and the one on show.
    class Diagram
    {
        public Bitmap Density;
        public Bitmap Outline;
        public Bitmap DensityOutline;
        public Bitmap Bitmap;

        public BitmapSource BitmapSource
        {
            get
            {
                MemoryStream stream = new MemoryStream();
                Bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;
                // OnLoad reads the whole PNG at once, so the image no longer needs the stream
                // afterwards.
                return BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            }
        }
    }
}
