/*
 * Declares a handler delegate taking a sender and event arguments.
 */
using System;
using System.IO.Pipes;
using System.Windows;

namespace NewGraphViewer
{
    public delegate void ChangedEventHandler(object sender, EventArgs e);
}
