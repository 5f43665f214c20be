using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a macro name is already taken by a datum or another macro.
	/// </summary>
	[Serializable]
	public class DuplicateMacroNameException : NlsException
	{
		public DuplicateMacroNameException(string name)
			: base("Macro name '" + name + "' is already in use.")
		{
		}
	}
}
