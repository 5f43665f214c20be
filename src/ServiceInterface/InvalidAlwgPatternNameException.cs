using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a waveform pattern name holds a forbidden character.
	/// </summary>
	[Serializable]
	public class InvalidAlwgPatternNameException : NlsException
	{
		public InvalidAlwgPatternNameException(string name, string invalidChars)
			: base("Pattern name '" + name + "' contains one of the characters '"
				+ invalidChars + "' or a control character.")
		{
		}
	}
}
