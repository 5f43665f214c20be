// Stand-in for the host application's library: an axis range that cannot be plotted.
namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	using System;
	using Agilent.B1500.Nls;

	/// <summary>
	/// Thrown when an axis range is empty, reversed, not finite, or not positive on a log scale.
	/// </summary>
	[Serializable]
	public class InvalidAxisRangeException : NlsException
	{
		public InvalidAxisRangeException(double minValue, double maxValue, string scale)
			: base(string.Format(System.Globalization.CultureInfo.InvariantCulture, "The axis range {0} to {1} is not usable on the {2} scale.", minValue, maxValue, scale))
		{
		}
	}
}
