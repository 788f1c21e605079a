// Stand-in for the Synapse service's SwapMouseButtonsClient (reads whether a mouse is set up for the right hand).
using System;
using Contract.Common;
using Contract.SwapMouseButtonsLib;

namespace Ixtelin.Synapse3.MouseLib
{
	public class SwapMouseButtonsClient : IDisposable
	{
		public SwapMouseButtons GetByDeviceHandle(long handle)
		{
			return ServiceStore.GetSwapMouseButtons(handle);
		}

		public void Dispose()
		{
		}
	}
}
