using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when the right-hand side of a datum assignment is not defined.
	/// </summary>
	[Serializable]
	public class UndefinedRhsDatumException : NlsException
	{
		public UndefinedRhsDatumException(string lhs, string rhs)
			: base("Cannot assign '" + rhs + "' to '" + lhs + "': '" + rhs + "' is not defined.")
		{
		}
	}
}
