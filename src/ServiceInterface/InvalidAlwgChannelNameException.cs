using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a waveform channel name holds a forbidden character.
	/// </summary>
	[Serializable]
	public class InvalidAlwgChannelNameException : NlsException
	{
		public InvalidAlwgChannelNameException(string name, string invalidChars)
			: base("Channel name '" + name + "' contains one of the characters '"
				+ invalidChars + "' or a control character.")
		{
		}
	}
}
