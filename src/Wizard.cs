/*
 * Declares ForceCollapse, a delegate for handlers that receive only the sender.
 */
using System.Windows;
using FA.CommonUtil.Controls;

namespace FA.UIFrameShared
{
    public delegate void ForceCollapse(object sender);
}
