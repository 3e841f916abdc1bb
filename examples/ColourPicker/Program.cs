using System;
using System.Windows;
using System.Windows.Controls;
using ColourPickerLibrary;

// A window hosting the colour picker; the chosen colour is shown in the title.
class Program
{
    [STAThread]
    static void Main()
    {
        var picker = new ColourUserControl();
        var window = new Window { Title = "Colour picker", Width = 320, Height = 300, Content = new StackPanel { Children = { picker } } };
        picker.PropertyChanged += (s, e) => { if (e.PropertyName == "SelectedBrush") window.Title = "Colour picker: " + picker.SelectedBrush; };
        new Application().Run(window);
    }
}
