// Stand-in for the Synapse service's OnBoardMemClient (the client for a device's on-board memory).
using System;

namespace Ixtelin.Synapse3.Common
{
	public class OnBoardMemClient : IDisposable
	{
		public void Dispose()
		{
		}
	}
}
