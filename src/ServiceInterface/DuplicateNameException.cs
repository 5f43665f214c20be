using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a pattern or channel name is already in use.
	/// </summary>
	[Serializable]
	public class DuplicateNameException : NlsException
	{
		public DuplicateNameException(string name)
			: base("Name '" + name + "' is already in use.")
		{
		}
	}
}
