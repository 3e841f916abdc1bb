using System.ComponentModel;

namespace ScenarioManager.Infrastructure.Utils
{
	// Property change notification that can tell whether a handler is already attached.
	public interface ICheckedNotifyPropertyChanged : INotifyPropertyChanged
	{
		bool HasPropChgdHandler(PropertyChangedEventHandler hndlr);
	}
}
