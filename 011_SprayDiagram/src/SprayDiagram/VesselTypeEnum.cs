/*
 * Lists the four vessel shapes that the XML loader maps type strings onto.
 */
namespace SprayDiagram
{
    static class VesselTypeEnum
    {
        public enum Type
        {
            SPHERE,
            VERTICAL_CYLINDER,
            HORIZONTAL_CYLINDER,
            RECTANGULAR_AREA
        }
    }
}
