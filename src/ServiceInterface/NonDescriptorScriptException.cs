using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a script does not evaluate to a descriptor.
	/// </summary>
	[Serializable]
	public class NonDescriptorScriptException : NlsException
	{
		public NonDescriptorScriptException(string script)
			: base("Script '" + script + "' does not evaluate to a descriptor.")
		{
		}
	}
}
