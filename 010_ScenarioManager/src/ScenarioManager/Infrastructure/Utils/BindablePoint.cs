/*
 * Mutable X/Y pair that raises PropertyChanged so WPF bindings can follow edits to a point, and
 * converts implicitly to and from System.Windows.Point. Both conversions build new objects, so
 * edits made through a converted Point never reach the BindablePoint it came from.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using ScenarioManager.Annotations;

namespace ScenarioManager.Infrastructure.Utils
{
    public class BindablePoint : INotifyPropertyChanged
    {
        double _X = 1234;
        double _Y = 1234;

        public BindablePoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X
        {
            get { return _X; }
            set
            {
                if (Math.Abs(_X - value) >= 0)
                {
                    _X = value;
                    OnPropertyChanged();
                }
            }
        }

        public double Y
        {
            get { return _Y; }
            set
            {
                if (Math.Abs(_Y - value) >= 0)
                {
                    _Y = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Reads p.X and p.Y directly, so converting a null BindablePoint to Point throws
        /// NullReferenceException.
        /// </summary>
        public static implicit operator Point(BindablePoint p)
        {
            return new Point(p.X, p.Y);
        }

        public static implicit operator BindablePoint(Point p)
        {
            return new BindablePoint(p.X, p.Y);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the X setter raises the event
        /// for "X" without passing it explicitly.
        /// </summary>
        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
