using System.Collections.Generic;
using System.Windows;

namespace ScenarioManager.Infrastructure.Utils
{
	// each view is provided with a container for the purpose of recording changes during the open-session
	public class ViewChangeRecorder : DependencyObject
	{
		// This implementation assumes each view-object will be assigned a tracking container at creation.
		public Dictionary<object, object> ChangedIds
		{
			get { return (Dictionary<object, object>)GetValue(ChangedIdsProperty); }
			set { SetValue(ChangedIdsProperty, value); }
		}

		/// <summary>
		/// The metadata default is one dictionary shared by every instance never given its own.
		/// </summary>
		public static readonly DependencyProperty ChangedIdsProperty =
			DependencyProperty.Register("ChangedIds", typeof(Dictionary<object, object>), typeof(ViewChangeRecorder),
				new PropertyMetadata(new Dictionary<object, object>()));

		// call this before persisting the property value.
		// services use this to determine which properties changed so, avoid unneccessary persistence. 
		public static void TrackPropertyChanged(IViewChangeRecorder view, object id, object newValue)
		{
			// Only the first value per id is kept. A null view is ignored.
			if (view != null && !view.Recorder.ChangedIds.ContainsKey(id))
				view.Recorder.ChangedIds[id] = newValue;
		}
	}
}
