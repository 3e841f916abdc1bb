namespace ScenarioManager.Infrastructure.Utils
{
	// A view (model) that records the changes made while it is open.
	public interface IViewChangeRecorder
	{
		/// <summary>
		/// Read-only; implementers expose the recorder but don't let callers replace it.
		/// </summary>
		ViewChangeRecorder Recorder { get; }
	}
}
