using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a test setup name is longer than the limit.
	/// </summary>
	[Serializable]
	public class TooLongTestSetupNameException : NlsException
	{
		public TooLongTestSetupNameException(int maxLength)
			: base("Test setup name is longer than " + maxLength + " characters.")
		{
		}
	}
}
