using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when the waveforms of a channel need more vectors than the waveform memory holds.
	/// </summary>
	[Serializable]
	public class AlwgWaveformMemoryOutOfRangeException : NlsException
	{
		public AlwgWaveformMemoryOutOfRangeException(string channel, int vectorCount, int maxVectorCount)
			: base("Channel '" + channel + "' needs " + vectorCount + " vectors; at most "
				+ maxVectorCount + " fit in the waveform memory.")
		{
		}
	}
}
