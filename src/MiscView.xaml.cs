/*
 * Declares the unpin and close event kinds for a misc view, plus a handler delegate that receives
 * MiscViewEventArgs.
 */
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Logging;

namespace FA.UIFrameShared
{
	//Events
	public enum MiscViewEventType
	{
		Unpin,
		Close
	}

	public delegate void OnMiscViewCloseUnpin(MiscViewEventArgs args);
}
