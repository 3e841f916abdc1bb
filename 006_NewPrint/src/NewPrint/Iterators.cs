namespace NewPrint.Iterators
{
/// <summary>
/// Implementations keep a current page position, which Item reads and the navigation methods move.
/// </summary>
public interface IIterator
{
  // Go to the next page
  void NextPage();
  // Go to the previous page
  void PreviousPage();

  // Retrieve the current page to display
  string Item { get; }
}
}
