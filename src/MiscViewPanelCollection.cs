/*
 * An observable list of MiscViewPanel items that adds no members.
 */
using System.Collections.ObjectModel;

namespace FA.UIFrameShared
{
    public sealed class MiscViewPanelCollection : ObservableCollection<MiscViewPanel>
    {
    }
}
