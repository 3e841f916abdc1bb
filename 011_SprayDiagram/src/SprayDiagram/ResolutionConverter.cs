/*
 * Converts between a bitmap size and a single resolution number for the current vessel type.
 * ResolutionFromInt.Get turns a number into a size whose smaller side equals that number, with the
 * other side stretched by the aspect ratio of the unwrapped surface. ResolutionConverter.Convert
 * reads the smaller side back, so for positive dimensions ConvertBack followed by Convert returns
 * the same number. Both read XMLFile.Instance.VesselType at call time, so changing the vessel type
 * changes how an existing size is interpreted.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SprayDiagram
{
    class ResolutionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // value must be a System.Drawing.Size; the cast throws for any other type.
            System.Drawing.Size v = (System.Drawing.Size)value;
            switch (XMLFile.Instance.VesselType)
            {
                case VesselTypeEnum.Type.SPHERE:
                    return (double)v.Height;
                case VesselTypeEnum.Type.VERTICAL_CYLINDER:
                    // Integer division gives 0 exactly when Height is smaller than Width, so the
                    // smaller side is returned: 628 x 200 returns 200, and a square returns its
                    // width.
                    if((v.Height / v.Width) == 0)
                    {
                        return (double)v.Height;
                    }
                    return (double)v.Width;
                case VesselTypeEnum.Type.HORIZONTAL_CYLINDER:
                    if ((v.Height / v.Width) == 0)
                    {
                        return (double)v.Height;
                    }
                    return (double)v.Width;
                case VesselTypeEnum.Type.RECTANGULAR_AREA:
                    if ((v.Height / v.Width) == 0)
                    {
                        return (double)v.Height;
                    }
                    return (double)v.Width;
                default:
                    // This matches the 4 x 4 size that ResolutionFromInt.Get falls back to.
                    return 4.0;

            }


        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Convert.ToInt32 accepts the bound value as a number or a numeric string, and the
            // size is rebuilt for whatever vessel type is current at this moment.
            return ResolutionFromInt.Get(System.Convert.ToInt32(value));
        }
    }
    static class ResolutionFromInt
    {
        public static System.Drawing.Size Get(int resolution)
        {
            double height, diameter;
            int dim_1, dim_2;
            switch (XMLFile.Instance.VesselType)
            {
                case VesselTypeEnum.Type.SPHERE:
                    // The width is twice the height, so 200 gives 400 x 200.
                    return new System.Drawing.Size(2 * resolution, resolution);

                case VesselTypeEnum.Type.VERTICAL_CYLINDER:
                    height = (XMLFile.Instance.VesselDimensions)[0];
                    diameter = (XMLFile.Instance.VesselDimensions)[1];
                    // The ratio is circumference over height. Diameter 1 and height 1 give about
                    // 3.14, so resolution 200 gives 628 x 200. At a ratio of 1 or below, the width
                    // stays at the resolution and the height is stretched instead.
                    double aspect_ratio = (Math.PI * diameter) / height;
                    if(aspect_ratio > 1.0)
                    {
                        dim_1 = Convert.ToInt32(aspect_ratio * resolution);
                        dim_2 = resolution;
                    }
                    else
                    {
                        dim_1 = resolution;
                        dim_2 = Convert.ToInt32(resolution / aspect_ratio);
                    }
                    return new System.Drawing.Size(dim_1, dim_2);
                case VesselTypeEnum.Type.HORIZONTAL_CYLINDER:
                    double length = (XMLFile.Instance.VesselDimensions)[0];
                    diameter = (XMLFile.Instance.VesselDimensions)[1];
                    // This is the same ratio as the vertical case but applied to the height, so
                    // the circumference runs down the bitmap: diameter 1 and length 1 at
                    // resolution 200 give 200 x 628.
                    double HaspectRatio = (Math.PI * diameter) / length;
                    if (HaspectRatio > 1.0)
                    {
                        dim_1 = resolution;
                        dim_2 = Convert.ToInt32(HaspectRatio * resolution);
                    }
                    else
                    {
                        dim_1 = Convert.ToInt32(resolution / HaspectRatio);
                        dim_2 = resolution;
                    }
                    return new System.Drawing.Size(dim_1, dim_2);
                case VesselTypeEnum.Type.RECTANGULAR_AREA:
                    double aL = (XMLFile.Instance.VesselDimensions)[0];
                    // The ratio is width over length. Length 4 and width 2 give 0.5, so resolution
                    // 200 becomes 400 x 200; a width larger than the length stretches the height
                    // instead.
                    double aR = ((XMLFile.Instance.VesselDimensions)[1]) / aL;
                    if (aR > 1.0)
                    {
                        dim_1 = resolution;
                        dim_2 = Convert.ToInt32(aR * resolution);
                    }
                    else
                    {
                        dim_1 = Convert.ToInt32(resolution / aR);
                        dim_2 = resolution;
                    }
                    return new System.Drawing.Size(dim_1, dim_2);



            }

            // Vessel types not handled above get a 4 x 4 bitmap.
            return new System.Drawing.Size(4, 4);
        }
    }
}
