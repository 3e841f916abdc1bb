/*
 * Holds a flow density in SI units. It converts to user units with the XML file's factor, which is
 * read again at each access.
 */
namespace SprayDiagram
{
    public struct FlowDensity
    {
        private double siValue;

        public double SIValue
        {
            get { return siValue; }
        }

        public double UserUnitsValue
        {
            get { return siValue * XMLFile.Instance.ToUnitFactor; }
        }

        public FlowDensity(double siValue)
        {
            this.siValue = siValue;
        }
    }
}
