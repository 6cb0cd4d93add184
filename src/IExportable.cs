using System.Windows.Content;
using FA.CommonUtil.Controls;
using FA.CommonUtil.Views.WizardPages;

namespace FA.UIFrameShared
{
    public interface IExportable
    {
        void ExportToFile();
    }
}
