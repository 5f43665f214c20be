using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a waveform pattern name is empty.
	/// </summary>
	[Serializable]
	public class EmptyAlwgPatternNameException : NlsException
	{
		public EmptyAlwgPatternNameException()
			: base("Pattern name is empty.")
		{
		}
	}
}
