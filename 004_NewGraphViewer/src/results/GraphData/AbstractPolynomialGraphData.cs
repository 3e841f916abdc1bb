/*
 * Evaluates a polynomial whose coefficients, lowest power first, are set through Coefficients.
 * QElementFunctor adds one power-product term of a point to a running total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

#nullable enable

namespace GraphViewer.Graph.Results
{
    public abstract class AbstractPolynomialGraphData : AbstractPointGraphData
    {
        public int Order { get; set; }

        public AbstractPolynomialGraphData(int order)
        {
            Order = order;
        }

        private List<double> m_coeffVector = new List<double>();

        public override List<double>? Coefficients
        {
            get
            {
                return m_coeffVector;
            }

            set
            {
                // getY reads this list directly, so the value assigned must not be null.
                m_coeffVector = value!;
            }
        }

        public override double getY(double x)
        {
            double y = 0;
            // The degree follows the list length, not Order. Coefficients [1, 0, 2] at x = 3 give
            // 1 + 2·9 = 19; zero terms skip Math.Pow, and an empty list gives 0.
            for (int power = 0; power < m_coeffVector.Count(); power++)
            {
                if (m_coeffVector[power] != 0)
                {
                    y += m_coeffVector[power] * Math.Pow(x, power);
                }
            }

            return y;
        }

        private int mNCoeffs;

        private double[,] A = null!;
        private double[,] b = null!;
    }

    public class QElementFunctor
    {
        public QElementFunctor(int firstPower, int secondPower)
        {
            FirstPower = firstPower;
            SecondPower = secondPower;
        }

        public int FirstPower { get; set; }
        public int SecondPower { get; set; }

        public double Function(double d, Point p)
        {
            // Powers (2, 1), point (3, 2) and d = 5 give 5 + 9·2 = 23.
            return d + Math.Pow(p.X, FirstPower) * Math.Pow(p.Y, SecondPower);
        }
    }
}
