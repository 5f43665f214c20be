// Stand-in for the host application's library: a script names an unknown symbol.
namespace Agilent.B1500.Scripting.ServiceInterface
{
	using System;
	using Agilent.B1500.Nls;

	/// <summary>
	/// Thrown when a script refers to a name that no pool in scope defines.
	/// </summary>
	[Serializable]
	public class UndefinedSymbolException : NlsException
	{
		public UndefinedSymbolException(string name) : base("Undefined symbol: " + name)
		{
		}
	}
}
