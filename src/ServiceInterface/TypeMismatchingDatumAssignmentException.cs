using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when the two sides of a datum assignment have different types.
	/// </summary>
	[Serializable]
	public class TypeMismatchingDatumAssignmentException : NlsException
	{
		public TypeMismatchingDatumAssignmentException(string lhs, string rhs)
			: base("Cannot assign '" + rhs + "' to '" + lhs + "': their types do not match.")
		{
		}
	}
}
