using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when the procedure of a macro refers to the macro itself.
	/// </summary>
	[Serializable]
	public class RecursiveMacroProcedureException : NlsException
	{
		public RecursiveMacroProcedureException(string name, string procedure)
			: base("Procedure '" + procedure + "' of macro '" + name
				+ "' refers to the macro itself.")
		{
		}
	}
}
