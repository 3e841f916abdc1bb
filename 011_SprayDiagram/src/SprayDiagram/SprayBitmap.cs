/*
 * Wraps a GDI+ bitmap of a fixed size together with the image format it should be saved in. Save
 * writes the bitmap to filename. ToBitmapImage re-encodes it in memory for WPF, which SceneObject
 * uses as a mesh texture.
 */
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Drawing;
using System.Windows.Media;
using System.Runtime.InteropServices;

namespace SprayDiagram
{
    class SprayBitmap
    {
        public Bitmap Image;

        private ImageFormat format;

        public ImageFormat Format
        {
            get
            {
                return format;
            }
        }

        private System.Drawing.Size resolution;

        public System.Drawing.Size Resolution
        {
            get
            {
                return resolution;
            }
        }

        public string filename = null;

        /// <summary>
        /// Returns 1 when the file was written and -1 when GDI+ raised ExternalException, after
        /// showing the message. It returns 0 without trying when filename or format is null.
        /// </summary>
        public int Save()
        {
            int r;
            if(filename != null && format != null)
            {
                try
                {
                    Image.Save(filename, format);
                    r = 1;

                }
                catch (ExternalException E)
                {
                    MessageBox.Show(E.Message + "\n\nCheck you are not attempting to override an image that is in use by another program", "File not saved!", MessageBoxButton.OK);
                    r = -1;
                }
            }
            else
            {
                return 0;
            }


            return r;
        }

        public SprayBitmap(System.Drawing.Size resolution, ImageFormat format)
        {
            this.resolution = resolution;
            this.format = format;
            Image = new Bitmap(resolution.Width, resolution.Height);
        }

        public BitmapImage ToBitmapImage()
        {
            MemoryStream ms = new MemoryStream();
            // The image is encoded as BMP whatever Format holds. The stream is rewound so that
            // BitmapImage decodes from the first byte.
            Image.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
            ms.Position = 0;
            BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            bi.StreamSource = ms;
            bi.EndInit();

            return bi;
        }
    }
}
