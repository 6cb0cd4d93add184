using System.Windows;

namespace FA.UIFrameShared.Example
{
    public partial class App : Application
    {
    }
}
