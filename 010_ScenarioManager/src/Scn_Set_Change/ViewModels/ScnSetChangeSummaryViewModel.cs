/*
 * Carries no state or behaviour; its only member is an empty constructor.
 */
namespace ScenarioManager.ViewModels
{
    public class ScnSetChangeSummaryViewModel
    {
        public ScnSetChangeSummaryViewModel()
        {

        }
    }
}
