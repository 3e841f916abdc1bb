using ResultReader.DTO;
using ResultReader.Factories;

namespace ResultReader.DAO.XMLDAO
{
    /// <summary>
    /// Gets the Y AxisDTO for a TitlesDTO.
    /// </summary>
    public class YDAO
    {
        public YDAO() { }

        /// <summary>
        /// Uses only the unit string; no points are read here.
        /// </summary>
        public AxisDTO SelectFor(TitlesDTO dto)
        {
            return DataDtoFactory.GetYDataDto(dto.YUnitStr);
        }
    }
}
