// Stand-in for the host application's library: a script that does not parse.
namespace Agilent.B1500.Scripting.ServiceInterface
{
	using System;
	using Agilent.B1500.Nls;

	/// <summary>
	/// Thrown when a script's text breaks the expression grammar.
	/// </summary>
	[Serializable]
	public class ScriptSyntaxException : NlsException
	{
		public ScriptSyntaxException(string script, int position)
			: base("Syntax error at position " + position + " in: " + script)
		{
		}
	}
}
