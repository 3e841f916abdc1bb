/*
 * Delegate type for callbacks that receive a count of completed iterations.
 */
namespace SprayDiagram
{
    public delegate void SetGeometryDelegate(int iterationsComplete);
}
