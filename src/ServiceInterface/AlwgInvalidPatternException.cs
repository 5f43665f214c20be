using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a pattern has a voltage or time step that the waveform generator cannot output.
	/// </summary>
	[Serializable]
	public class AlwgInvalidPatternException : NlsException
	{
		public AlwgInvalidPatternException(string patternName)
			: base("Pattern '" + patternName + "' has a voltage or time step out of range.")
		{
		}
	}
}
