/*
 * Derives an X axis from a series' loaded points and copies its range into the shared graph
 * limits.
 */
using ResultReader.DTO;
using ResultReader.Factories;
using System.Linq;

namespace ResultReader.DAO.XMLDAO
{
    /// <summary>
    /// Gets the X AxisDTO for a TitlesDTO.
    /// </summary>
    public class XDAO
    {
        public XDAO() { }

        /// <summary>
        /// Spreads the X range over count minus one steps, so 6 points from 0 to 10 give an
        /// interval of 2; with no points, Min throws.
        /// </summary>
        public AxisDTO SelectFor(TitlesDTO dto)
        {
            AxisDTO xDto = null;
            xDto = DataDtoFactory.GetXDataDto(dto.XUnitStr);
            xDto.Start = dto.XYData.Min(xy => xy.X);
            xDto.End = dto.XYData.Max(xy => xy.X);
            if (dto.XYData.Count > 1)
            {
                xDto.Interval = (xDto.End - xDto.Start) / (dto.XYData.Count - 1);
            }
            else
            {
                xDto.Interval = 1;
            }
            dto.XGraphLimits.setGraphLimits(xDto.Start, xDto.End, xDto.Interval);
            return xDto;
        }
    }
}
