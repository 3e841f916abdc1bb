/*
 * Interpolates the same five-point pump curve with four interpolation types and prints the head at
 * 25, which lies between points, and at 45, beyond the last point. It then prints one log-mean
 * temperature difference.
 */
using System;
using NormeMex.Utility.InfraMath;

// Interpolates a pump curve (flow, head) and computes a log-mean temperature difference.
class Program
{
    static void Main()
    {
        var pump = new double[,] { { 0, 50 }, { 10, 48 }, { 20, 42 }, { 30, 32 }, { 40, 18 } };
        foreach (Interpolation1DType type in new[] { Interpolation1DType.Linear, Interpolation1DType.Quadratic, Interpolation1DType.Polygonal, Interpolation1DType.CubicSpline })
        {
            var table = new TabularData1D(type, pump);
            Console.WriteLine($"{type,-12} head at 25: {table.GetValue(25):F3}  at 45: {table.GetValue(45):F3}");
        }
        Console.WriteLine($"LMTD (90->60 against 20->30): {Formula.LogarithmTemperatureDifference(90, 60, 20, 30):F3}");
    }
}
