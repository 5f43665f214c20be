using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a test setup name is empty after trimming.
	/// </summary>
	[Serializable]
	public class InvalidTestSetupNameException : NlsException
	{
		public InvalidTestSetupNameException()
			: base("Test setup name is empty.")
		{
		}
	}
}
