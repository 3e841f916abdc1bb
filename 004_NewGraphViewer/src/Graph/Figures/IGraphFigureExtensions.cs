using NewGraphViewer.Graph;
using System.Collections.Generic;

namespace GraphViewer.Graph.Annotation
{
    public static class IGraphFigureExtensions
    {
        /// <summary>
        /// Recalculates and updates the visuals of all of this figure's dependents.
        /// </summary>
        /// <param name="figure"></param>
        public static void RecalculateAllDependents(this IGraphFigure figure)
        {
            // Refreshes direct dependents only; this does not recurse into their own dependents.
            figure.Dependents.ForEach(f =>
            {
                f.RecalculateAndUpdateVisual();
            });
        }

        /// <summary>
        /// Recalculates and updates the visuals of this figure.
        /// </summary>
        /// <param name="figure"></param>
        public static void RecalculateAndUpdateVisual(this IGraphFigure figure)
        {
            // Order matters: UpdateVisual draws from the values that Recalculate has just
            // computed.
            figure.Recalculate();
            figure.UpdateVisual();
        }

        /// <summary>
        /// Registers this figure with its dependencies.
        /// This should be done after its Dependencies property has been assigned.
        /// </summary>
        /// <param name="figure"></param>
        public static void RegisterWithDependencies(this IGraphFigure figure)
        {
            figure.AddDependencies(figure.Dependencies);
        }

        /// <summary>
        /// Adds the specified figure as a dependent of the dependencies
        /// </summary>
        /// <param name="figure"></param>
        /// <param name="dependencies"></param>
        public static void AddDependencies(this IGraphFigure figure, IEnumerable<IGraphFigure> dependencies)
        {
            // A null figure or no dependencies leaves every list untouched.
            if (figure == null || dependencies.IsEmpty())
                return;
            foreach (IGraphFigure dependency in dependencies)
            {
                // Registration is one-way; the figure's own Dependencies are not changed here.
                dependency.Dependents.Add(figure);
            }
        }
    }
}
