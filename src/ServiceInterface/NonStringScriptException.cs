using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a script does not evaluate to a string.
	/// </summary>
	[Serializable]
	public class NonStringScriptException : NlsException
	{
		public NonStringScriptException(string script)
			: base("Script '" + script + "' does not evaluate to a string.")
		{
		}
	}
}
