using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a script does not evaluate to a numeric vector.
	/// </summary>
	[Serializable]
	public class NonNumericVectorScriptException : NlsException
	{
		public NonNumericVectorScriptException(string script)
			: base("Script '" + script + "' does not evaluate to a numeric vector.")
		{
		}
	}
}
