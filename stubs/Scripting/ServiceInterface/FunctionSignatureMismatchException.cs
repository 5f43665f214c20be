// Stand-in for the host application's library: a function called with unsuitable arguments.
namespace Agilent.B1500.Scripting.ServiceInterface
{
	using System;
	using Agilent.B1500.Nls;

	/// <summary>
	/// Thrown when a function is given a number or kind of arguments it does not take.
	/// </summary>
	[Serializable]
	public class FunctionSignatureMismatchException : NlsException
	{
		public FunctionSignatureMismatchException() : base("The function does not take these arguments.")
		{
		}
	}
}
