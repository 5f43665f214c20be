using System;
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Thrown when a channel plays an empty or unassigned pattern.
	/// </summary>
	[Serializable]
	public class AlwgEmptyPatternException : NlsException
	{
		public AlwgEmptyPatternException(string channel)
			: base("Channel '" + channel + "' has an empty pattern.")
		{
		}
	}
}
