/*
 * Delegate type for handlers taking a sender and CalculationEventArgs.
 */
namespace SprayDiagram
{
    public delegate void ProgressEventHandler(object sender, CalculationEventArgs e);
}
