using System.Windows;

namespace Desktop
{
    public partial class App : Application
    {
    }
}
