using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when the procedure of a macro cannot be analysed.
	/// </summary>
	[Serializable]
	public class InvalidMacroProcedureException : NlsException
	{
		public InvalidMacroProcedureException(string name, string procedure, Exception inner)
			: base("Procedure '" + procedure + "' of macro '" + name + "' is invalid.", inner)
		{
		}
	}
}
