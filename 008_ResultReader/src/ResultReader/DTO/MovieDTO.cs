namespace ResultReader.DTO
{
    /// <summary>
    /// The movie (distance results over time) of a movie title.
    /// </summary>
    public class MovieDTO
    {
    }
}
