/*
 * Checks the interpolation kinds of TabularData1D and TabularData2D, whose rows are x, y or x, y,
 * value. It covers a least-squares line, a quadratic, a natural spline under Auto, a polygon, 2D
 * tables with one varying column, the error codes of singular fits, and the branches of
 * Formula.LogarithmTemperatureDifference.
 */
using System;
using NormeMex.Utility.InfraMath;
using NormeMex.WarningsAndErrors;
using Xunit;

namespace ScientificComputing.Tests
{
    public class InfraMathTests
    {
        [Fact]
        public void Linear_IsALeastSquaresLineExtrapolatedAtBothEnds()
        {
            // The means are 1 and 1 and the slope is ((-1)(-1) + 0 + 1·0) / 2 = 0.5, so y = 0.5 +
            // 0.5x: 1 at x = 1, 2.5 at 4, -0.5 at -2.
            var table = new TabularData1D(Interpolation1DType.Linear, new double[,] { { 0, 0 }, { 1, 2 }, { 2, 1 } });
            Assert.Equal(1.0, table.GetValue(1), 9);
            Assert.Equal(2.5, table.GetValue(4), 9);
            Assert.Equal(-0.5, table.GetValue(-2), 9);
            Assert.Null(table.ErrorCode);
        }

        [Fact]
        public void Quadratic_FitsThreePointsAndExtrapolatesWithTheEndSlope()
        {
            // The points lie on y = x², so 1.5 gives 2.25 with slope 3; outside, the end slope
            // continues: 4 + 4·1 = 8 at x = 3 and 0 + 0·(-1) = 0 at x = -1.
            var table = new TabularData1D(Interpolation1DType.Quadratic, new double[,] { { 0, 0 }, { 1, 1 }, { 2, 4 } });
            Assert.Equal(2.25, table.GetValue(1.5, out double slope), 9);
            Assert.Equal(3.0, slope, 9);
            Assert.Equal(8.0, table.GetValue(3), 9);
            Assert.Equal(0.0, table.GetValue(-1), 9);
        }

        [Fact]
        public void Auto_WithFourPointsIsANaturalCubicSpline()
        {
            // The spline passes through every knot; 0.75 and 0.5 are its values between them.
            var table = new TabularData1D(Interpolation1DType.Auto, new double[,] { { 0, 0 }, { 1, 1 }, { 2, 0 }, { 3, 1 } });
            Assert.Equal(1.0, table.GetValue(1), 9);
            Assert.Equal(0.0, table.GetValue(2), 9);
            Assert.Equal(0.75, table.GetValue(0.5), 9);
            Assert.Equal(0.5, table.GetValue(1.5), 9);
        }

        [Fact]
        public void Polygonal_JoinsThePointsAndExtendsTheEndSegments()
        {
            // x = 2 is midway on (1,2)-(3,0), giving 1; x = 4 continues slope -1 to -1, and x = -1
            // continues the first slope 2 back to -2.
            var table = new TabularData1D(Interpolation1DType.Polygonal, new double[,] { { 0, 0 }, { 1, 2 }, { 3, 0 } });
            Assert.Equal(1.0, table.GetValue(2), 9);
            Assert.Equal(-1.0, table.GetValue(4), 9);
            Assert.Equal(-2.0, table.GetValue(-1), 9);
            Assert.Equal(0.0, table.Xmin);
            Assert.Equal(3.0, table.Xmax);
        }

        [Fact]
        public void TwoDimensionalTables_ReduceToTheVaryingColumn()
        {
            // Only x varies, so y (99) is ignored and (0,1)-(2,3) gives 2 at x = 1. In singleY
            // only y varies, so (0,1)-(4,9) gives 3 at y = 1. With equal values the result is 6
            // anywhere.
            var singleX = new TabularData2D(Interpolation1DType.Linear, new double[,] { { 0, 5, 1 }, { 2, 5, 3 } });
            Assert.Equal(2.0, singleX.GetValue(1, 99), 9);
            var singleY = new TabularData2D(Interpolation1DType.Linear, new double[,] { { 7, 0, 1 }, { 7, 4, 9 } });
            Assert.Equal(3.0, singleY.GetValue(99, 1), 9);
            var constant = new TabularData2D(Interpolation1DType.Auto, new double[,] { { 0, 0, 6 }, { 1, 2, 6 } });
            Assert.Equal(6.0, constant.GetValue(5, 5));
        }

        [Fact]
        public void TwoDimensionalTables_WhereXAndYVary_InterpolateAlongYThenX()
        {
            // The grid fits value = 2x + y: 1 + 0.25 = 1.25 at (0.5, 0.25), and 4 + 1 = 5 at (2,
            // 1), beyond the x range.
            var grid = new TabularData2D(Interpolation1DType.Auto, new double[,] { { 0, 0, 0 }, { 0, 1, 1 }, { 1, 0, 2 }, { 1, 1, 3 } });
            Assert.Equal(1.25, grid.GetValue(0.5, 0.25), 9);
            Assert.Equal(5.0, grid.GetValue(2, 1), 9);
        }

        [Fact]
        public void SingularFits_AreReportedThroughErrorCode()
        {
            // Equal x values make each fit singular, with one code per order: 0101 linear, 0102
            // quadratic, 0103 cubic. The 2D table with fixed x and y gives 0101.
            Assert.Equal(WarnErrsFixed.ERR0101, new TabularData1D(Interpolation1DType.Linear, new double[,] { { 2, 1 }, { 2, 3 } }).ErrorCode);
            Assert.Equal(WarnErrsFixed.ERR0102, new TabularData1D(Interpolation1DType.Quadratic, new double[,] { { 2, 1 }, { 2, 3 }, { 2, 4 } }).ErrorCode);
            Assert.Equal(WarnErrsFixed.ERR0103, new TabularData1D(Interpolation1DType.Cubic, new double[,] { { 2, 1 }, { 2, 3 }, { 2, 4 }, { 2, 5 } }).ErrorCode);
            Assert.Equal(WarnErrsFixed.ERR0101, new TabularData2D(Interpolation1DType.Linear, new double[,] { { 1, 2, 3 }, { 1, 2, 4 } }).ErrorCode);
        }

        [Fact]
        public void LogarithmTemperatureDifference_Branches()
        {
            // The differences are first minus third and second minus fourth. 30 and -10 have
            // opposite signs and give 0. 30 and 29 give their arithmetic mean, 29.5. 60 and 20
            // give (60 - 20) / ln 3.
            Assert.Equal(0.0, Formula.LogarithmTemperatureDifference(50, 30, 20, 40));
            Assert.Equal(29.5, Formula.LogarithmTemperatureDifference(50, 49, 20, 20), 9);
            Assert.Equal(40 / Math.Log(3), Formula.LogarithmTemperatureDifference(80, 40, 20, 20), 9);
        }
    }
}
