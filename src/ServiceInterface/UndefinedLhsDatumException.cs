using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when the left-hand side of a datum assignment is not defined.
	/// </summary>
	[Serializable]
	public class UndefinedLhsDatumException : NlsException
	{
		public UndefinedLhsDatumException(string lhs, string rhs)
			: base("Cannot assign '" + rhs + "' to '" + lhs + "': '" + lhs + "' is not defined.")
		{
		}
	}
}
