using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a waveform channel name is empty.
	/// </summary>
	[Serializable]
	public class EmptyAlwgChannelNameException : NlsException
	{
		public EmptyAlwgChannelNameException()
			: base("Channel name is empty.")
		{
		}
	}
}
