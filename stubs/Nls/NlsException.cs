// Stand-in for the host application's library: the base of its localizable exceptions.
namespace Agilent.B1500.Nls
{
	using System;

	/// <summary>
	/// Base of the exceptions whose message the host shows to the user.
	/// </summary>
	[Serializable]
	public class NlsException : Exception
	{
		public NlsException(string message) : base(message) { }

		public NlsException(string message, Exception inner) : base(message, inner) { }
	}
}
