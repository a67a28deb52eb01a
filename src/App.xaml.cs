using System.Windows;

namespace RALMEREN
{
    public partial class App : Application
    {
    }
}
