using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a macro name is not a valid user-defined label.
	/// </summary>
	[Serializable]
	public class InvalidMacroNameException : NlsException
	{
		public InvalidMacroNameException(string name, Exception inner)
			: base("Macro name '" + name + "' is invalid.", inner)
		{
		}
	}
}
