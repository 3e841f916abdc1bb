using System;

namespace Ralroro.ManageAutoBackups.Annotations
{
    /// <summary>
    /// Marks a method that raises INotifyPropertyChanged.PropertyChanged for the property named by its argument.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
