namespace Ralroro.ManageAutoBackups
{
    public class App : System.Windows.Application
    {
    }
}
