using System.Resources;
using System.Windows;
using System.Windows.Content;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Logging;
using FA.Exceptions;
using FA.ServiceClients.BLLClient;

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
