using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a script does not evaluate to waveform generator data.
	/// </summary>
	[Serializable]
	public class NonAlwgDataScriptException : NlsException
	{
		public NonAlwgDataScriptException(string script)
			: base("Script '" + script + "' does not evaluate to waveform generator data.")
		{
		}
	}
}
