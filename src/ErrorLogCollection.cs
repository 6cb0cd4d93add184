/*
 * Observable list of operation status entries that notifies bound views of changes.
 */
using System.Collections.ObjectModel;
using FA.CommonUtil.Controls;

namespace FA.UIFrameShared
{
    public class ErrorLogCollection:ObservableCollection<FAOperationStatusInfo>
    {
    }
}
