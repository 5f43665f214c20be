// Stand-in for the host application's library: operands of unsuitable types.
namespace Agilent.B1500.Scripting.ServiceInterface
{
	using System;
	using Agilent.B1500.Nls;

	/// <summary>
	/// Thrown when an operation or assignment meets values of kinds it cannot combine.
	/// </summary>
	[Serializable]
	public class OperandTypeMismatchException : NlsException
	{
		public OperandTypeMismatchException(string message) : base(message)
		{
		}
	}
}
