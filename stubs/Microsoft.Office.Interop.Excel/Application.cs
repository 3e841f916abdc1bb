// Stand-in for the Excel primary interop assembly (Microsoft.Office.Interop.Excel): only the Excel
// application type and the members the XML-to-Excel program calls. Excel itself is a host
// program and is not rebuilt; without it, creating the application object fails as it would on a
// machine that has no Excel.
namespace Microsoft.Office.Interop.Excel
{
    public interface Application
    {
        // Folder that holds Excel.exe
        string Path { get; }

        // Closes the Excel instance
        void Quit();
    }
}
