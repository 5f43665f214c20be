using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when the pattern sequence has no column.
	/// </summary>
	[Serializable]
	public class AlwgEmptySequenceException : NlsException
	{
		public AlwgEmptySequenceException()
			: base("The pattern sequence has no column.")
		{
		}
	}
}
