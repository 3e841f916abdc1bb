/*
 * Finds edges in a grid of flow-density samples and paints them black in a bitmap of the same
 * size. The grid is read as data[row y][column x], with its width taken from the first row. Each
 * Apply method uses a different edge measure: gradient magnitude from central differences or Sobel
 * kernels, a gradient of the Sobel magnitude, or sign changes of a Laplacian. Every difference and
 * kernel returns zero on the outer ring of the grid. The threshold given at construction scales
 * each method's cut-off.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;



namespace SprayDiagram
{
    class SobelFilter
    {
        List<List<CoordinatePixel>> data;
        /// <summary>
        /// Holds one magnitude per cell, indexed [y, x]. ConvolveGradX and ConvolveGradY read it,
        /// so it must be filled before they run.
        /// </summary>
        double[,] absGradient;
        double threshold;
        Bitmap result;

        public Bitmap Result
        {
            get
            {
                return result;
            }
        }
        int xLength, yLength;
        /// <summary>
        /// Holds the largest second-gradient magnitude seen by ApplyFilter and ApplyFilter2;
        /// ApplyGradFilter keeps its own local maximum instead.
        /// </summary>
        double maxGradient;

        /// <summary>
        /// Horizontal Sobel kernel indexed [row offset + 1, column offset + 1]: the right column
        /// minus the left column, with the centre row weighted twice.
        /// </summary>
        int[,] Gx = new int[,]{ { -1, 0, 1 },
                                { -2, 0, 2 },
                                { -1, 0, 1 } };

        /// <summary>
        /// Vertical Sobel kernel: the row above counts positive and the row below negative, so the
        /// sign runs against increasing y. Callers use only the magnitude.
        /// </summary>
        int[,] Gy = new int[,]{ { 1, 2, 1 },
                                { 0, 0, 0 },
                                { -1, -2, -1  } };

        /// <summary>
        /// The weights sum to zero, so a constant region gives 0: diagonals -1, edge neighbours 2
        /// and centre -4.
        /// </summary>
        int[,] L = new int[,]{ { -1 , 2, -1 },
                                { 2, -4, 2 },
                                { -1, 2, -1 } };


        public SobelFilter(List<List<CoordinatePixel>> data, double threshold)
        {
            this.maxGradient = 0;
            this.data = data;
            this.threshold = threshold;
            // Every row is expected to be as long as the first, and an empty outer list throws
            // here.
            this.xLength = data[0].Count;
            this.yLength = data.Count;
            this.result = new Bitmap(xLength, yLength);
        }

        public void ApplyLaplacianFilter(Bitmap targetBitmap)
        {
            var target = new double[yLength, xLength];
            double max = 0;

            //calculate the laplacian by convolution
            for (int i = 0;i < xLength;i++)
            {
                for (int j = 0; j < yLength; j++)
                {
                    // ConvolveLaplacian returns 0 for border cells; max is the largest absolute
                    // response and is used only by the threshold branch.
                    target[j,i] = ConvolveLaplacian(i, j);
                    if(Math.Abs(target[j,i]) > max)
                    {
                        max = Math.Abs(target[j, i]);
                    }
                }
            }

            // With no target bitmap, a pixel becomes black where the Laplacian changes sign
            // against a diagonal neighbour, and white otherwise.
            if (targetBitmap == null)
            {
                for(int i =0;i<xLength;i++)
                {
                    for (int j = 0; j < yLength; j++)
                    {
                        int k = 0, l = 0;
                        // Only the four diagonal neighbours (k and l each -1 or 1) are tested. The
                        // interior check keeps j + l and i + k inside the grid.
                        for (k = -1; k <= 1; k += 2)
                        {
                            for (l = -1; l <= 1; l += 2)
                            {
                                if (i != 0 && i != (xLength - 1) && j != 0 && j != (yLength - 1) && target[j, i] * target[j + l, i + k] < 0)
                                {
                                    result.SetPixel(i, j, System.Drawing.Color.Black);
                                    // The break leaves the inner loop, and the outer step turns k
                                    // = 4 into 6 and ends. Because k is then not 3, the white
                                    // branch below can tell a match from a full pass.
                                    k = 4; //Break out of the outer loop
                                    break;
                                }
                            }
                        }
                        // Both loops finish normally only when no sign change was found, which
                        // leaves k and l at 3. Border pixels always end up here and turn white.
                        if(k == 3 && l == 3)//if no break out of loop
                        {
                            result.SetPixel(i, j, System.Drawing.Color.White);
                        }
                        
                    }
                }
                return;
            }
            else
            {
                for(int i = 0; i < xLength; i++)
                {
                    for (int j = 0; j < yLength; j++)
                    {
                        // Only pixels with a positive response below threshold times the largest
                        // absolute response are blackened. Other pixels keep what targetBitmap
                        // already holds, and result is not touched in this branch.
                        if(target[j, i] < (threshold)*max)
                        {
                            if (0 < target[j, i])
                            {
                                targetBitmap.SetPixel(i, j, System.Drawing.Color.Black);
                            }
                        }
                    }
                }
            }
        }

        public void ApplyGradFilter()
        {
            // Uses central differences and draws into the result bitmap.
            ApplyGradFilter(0, null);
        }

        public void ApplyGradFilter(int option, Bitmap targetBitmap)
        {
            // Option 0 uses central differences of FlowDensity and option 1 uses the Sobel
            // kernels. Any other option leaves every magnitude, the maximum and the average at 0,
            // so the cut-off below is 0.
            absGradient = new double[yLength, xLength];

            double maxGradient = 0;
            double avgGradient = 0;

           switch (option)
            {
                case 0:
                    for (int i = 0; i < xLength; i++)
                    {
                        double local = 0;
                        for (int j = 0; j < yLength; j++)
                        {
                            absGradient[j, i] = Grad(i, j, data).Length;

                            if (absGradient[j, i] > maxGradient)
                            {
                                maxGradient = absGradient[j, i];
                            }

                            local += absGradient[j, i];
                        }
                        //update average according to convergent sequence
                        avgGradient = (i * avgGradient + (local / yLength)) / (i + 1);
                    }
                    break;
                case 1:
                    for (int i = 0; i < xLength; i++)
                    {
                        double local = 0;
                        for (int j = 0; j < yLength; j++)
                        {
                            absGradient[j, i] = ConvolveSobel(i, j, data).Length;
                            
                            if (absGradient[j, i] > maxGradient)
                            {
                                maxGradient = absGradient[j, i];
                            }
                            local += absGradient[j, i];
                        }
                        //update average according to convergent sequence
                        avgGradient = (i * avgGradient + (local / yLength)) / (i + 1);
                    }
                    break;
            }
            // The cut-off lies threshold of the way from the average to the maximum. Average 2,
            // maximum 10 and threshold 0.5 give 6, and threshold 0 marks everything above the
            // average.
            double thresh = avgGradient + (maxGradient - avgGradient) * threshold;

            //if no target bitmap is specified, draw into the result bitmap
            if (targetBitmap == null)
            {
                for (int i = 0; i < xLength; i++)
                {
                    for (int j = 0; j < yLength; j++)
                    {
                        if (absGradient[j, i] > thresh)
                        {
                            result.SetPixel(i, j, System.Drawing.Color.Black);
                        }
                        else
                        {
                            result.SetPixel(i, j, System.Drawing.Color.White);
                        }
                    }
                }
            }
            else
            {
                // Marks edges onto the caller's bitmap and leaves its other pixels unchanged. That
                // bitmap then becomes Result, so later drawing into result writes into it.
                for (int i = 0; i < xLength; i++)
                {
                    for (int j = 0; j < yLength; j++)
                    {
                        if (absGradient[j, i] > thresh)
                        {
                            targetBitmap.SetPixel(i, j, System.Drawing.Color.Black);
                        }
                    }
                }
                result = targetBitmap;
            }



        }
        public void ApplyFilter()
        {
            // Works in two passes: first the Sobel magnitude of the flow density, then the
            // central-difference gradient of that magnitude.
            this.absGradient = new double[yLength, xLength];
            double[,] secondGrad = new double[yLength, xLength];
           


            //Apply convolution
            for (int i = 0; i < xLength; i++)
            {
                for (int j = 0; j < yLength; j++)
                {
                    absGradient[j, i] = ConvolveSobel(i, j, data).Length;
                }
            }
            for (int i = 0; i < xLength; i++)
            {
                for (int j = 0; j < yLength; j++)
                {
                    secondGrad[j, i] = Grad(i, j, absGradient).Length;

                    if (secondGrad[j, i] > maxGradient)
                    {
                        maxGradient = secondGrad[j, i];
                    }
                }
            }
            for(int i = 0;i < xLength; i++)
            {
                for (int j = 0; j < yLength; j++)
                {
                    // A pixel is black only where the second gradient is positive but below
                    // threshold times its maximum. Flat areas, which are exactly 0, stay white, as
                    // do the strongest changes.
                    if(secondGrad[j,i] > 0 && secondGrad[j,i] < (maxGradient  * threshold))
                    {
                        result.SetPixel(i, j, System.Drawing.Color.Black);
                    }
                    else
                    {
                        result.SetPixel(i, j, System.Drawing.Color.White);
                    }
                }
            }
        }

        public void ApplyFilter2()
        {
            // Differs from ApplyFilter only in the second pass, which applies the Sobel kernels to
            // the magnitude grid through ConvolveGradX and ConvolveGradY. Those read absGradient,
            // so the first pass must complete before the second starts.
            this.absGradient = new double[yLength, xLength];
            double[,] secondGrad = new double[yLength, xLength];

            //Apply convolution
            for (int i = 0; i < xLength; i++)
            {
                for (int j = 0; j < yLength; j++)
                {
                    absGradient[j, i] = ConvolveSobel(i, j, data).Length;
                }
            }
            

            for (int i = 0; i < xLength; i++)
            {
                for (int j = 0; j < yLength; j++)
                {
                    secondGrad[j, i] = new Vector(ConvolveGradX(i, j), ConvolveGradY(i, j)).Length;

                    if (secondGrad[j, i] > maxGradient)
                    {
                        maxGradient = secondGrad[j, i];
                    }
                }
            }
            for (int i = 0; i < xLength; i++)
            {
                for (int j = 0; j < yLength; j++)
                {
                    if (secondGrad[j, i] > 0 && secondGrad[j, i] < (maxGradient * threshold))
                    {
                        result.SetPixel(i, j, System.Drawing.Color.Black);
                    }
                    else
                    {
                        result.SetPixel(i, j, System.Drawing.Color.White);
                    }
                }
            }
        }

        /// <summary>
        /// Takes central differences across two cells without halving: flow densities of 1 and 5 on
        /// either side in x give an x component of 4. Cells on the outer ring return a zero vector.
        /// </summary>
        Vector Grad(int x, int y, List<List<CoordinatePixel>> data)
        {
            if (x == 0 || x == xLength - 1) {
                return new Vector(0, 0);
            }
            if (y == 0 || y == yLength - 1) {
                return new Vector(0, 0);
            }

            return new Vector(
                   data[y][x + 1].FlowDensity - data[y][x - 1].FlowDensity,
                   data[y + 1][x].FlowDensity - data[y - 1][x].FlowDensity);

        }  
        /// <summary>
        /// Takes the same central difference over a [y, x] array; ApplyFilter uses it on the Sobel
        /// magnitude.
        /// </summary>
        Vector Grad(int x, int y, double[,] data)
        {
            if (x == 0 || x == xLength - 1)
            {
                return new Vector(0, 0);
            }
            if (y == 0 || y == yLength - 1)
            {
                return new Vector(0, 0);
            }

            return new Vector(
                   data[y, x + 1] - data[y, x - 1],
                   data[y + 1, x] - data[y - 1, x]);

        }

        Vector ConvolveSobel(int x, int y, List<List<CoordinatePixel>> data)
        {
            //Edge pixels
            if (x == 0 || x == xLength - 1)
            {
                return new Vector(0, 0);
            }
            if (y == 0 || y == yLength - 1)
            {
                return new Vector(0, 0);
            }

            // Accumulates both kernels in one pass over the 3 x 3 window; j is the row offset and
            // i the column offset.
            Vector temp = new Vector();
            //Convolve with window
            for (int i = -1; i <= 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                     temp.X += Gx[j + 1, i + 1] * data[y + j][x + i].FlowDensity;
                     temp.Y += Gy[j + 1, i + 1] * data[y + j][x + i].FlowDensity;
                }
            }
            return temp;

        }

        /// <summary>
        /// Computes the x component that ConvolveSobel returns together with y; ConvolveY does the
        /// same for y.
        /// </summary>
        double ConvolveX(int x, int y)
        {
            //Edge pixels
            if (x == 0 || x == xLength - 1)
            {
                return 0;
            }
            if (y == 0 || y == yLength - 1)
            {
                return 0;
            }

            double temp = 0;
            //Convolve with window
            for (int i = -1; i <= 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                    temp += Gx[j + 1, i + 1] * data[y + j][x + i].FlowDensity;
                }
            }
            return temp;

        }

        double ConvolveY(int x, int y)
        {
            //Edge pixels
            if (x == 0 || x == xLength - 1)
            {
                return 0;
            }
            if (y == 0 || y == yLength - 1)
            {
                return 0;
            }

            double temp = 0;
            //Convolve with window
            for (int i = -1; i <= 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                    temp += Gy[j + 1, i + 1] * data[y + j][x + i].FlowDensity;
                }
            }
            return temp;

        }

        /// <summary>
        /// Takes the Sobel x component of absGradient rather than of the flow data.
        /// </summary>
        double ConvolveGradX(int x, int y)
        {
            //Edge pixels
            if (x == 0 || x == xLength - 1)
            {
                return 0;
            }
            if (y == 0 || y == yLength - 1)
            {
                return 0;
            }

            double temp = 0;
            //Convolve with window
            for (int i = -1; i <= 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                    temp += Gx[j + 1, i + 1] * this.absGradient[y + j, x + i];
                }
            }
            return temp;
        }

        /// <summary>
        /// A cell of 1 surrounded by 0 gives -4, and a uniform region gives 0.
        /// </summary>
        double ConvolveLaplacian(int x, int y)
        {
            //Edge pixels
            if (x == 0 || x == xLength - 1)
            {
                return 0;
            }
            if (y == 0 || y == yLength - 1)
            {
                return 0;
            }

            double temp = 0;
            //Convolve with window
            for (int i = -1; i <= 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                    temp += L[j + 1, i + 1] * data[y + j][x + i].FlowDensity;
                }
            }
            return temp;
        }

        /// <summary>
        /// Takes the Sobel y component of absGradient and pairs with ConvolveGradX in ApplyFilter2.
        /// </summary>
        double ConvolveGradY(int x, int y)
        {
            //Edge pixels
            if (x == 0 || x == xLength - 1)
            {
                return 0;
            }
            if (y == 0 || y == yLength - 1)
            {
                return 0;
            }

            double temp = 0;
            //Convolve with window
            for (int i = -1; i <= 1; i++)
            {
                for (int j = -1; j <= 1; j++)
                {
                    temp += Gy[j + 1, i + 1] * this.absGradient[y + j, x + i];
                }
            }
            return temp;
        }

    }
}
