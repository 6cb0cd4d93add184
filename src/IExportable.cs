/*
 * Declares a single contract for types that can export their data to a file.
 */
using FA.CommonUtil.Controls;

namespace FA.UIFrameShared
{
    public interface IExportable
    {
        void ExportToFile();
    }
}
