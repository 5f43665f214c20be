// Stand-in for the host application's library: a plug-in that failed while running.
namespace Agilent.B1500.Scripting.Program.ServiceInterface
{
	using System;
	using Agilent.B1500.Nls;

	/// <summary>
	/// Thrown when a running plug-in ends abnormally; the cause is the inner exception.
	/// </summary>
	[Serializable]
	public class PluginAbendException : NlsException
	{
		public PluginAbendException(Exception inner)
			: base("The plug-in ended abnormally: " + (inner == null ? string.Empty : inner.Message), inner)
		{
		}
	}
}
