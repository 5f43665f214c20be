// Stand-in for the host application's library: a number with its precision and validity.
namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// A value with its significant digits, resolution and validity.
	/// </summary>
	public interface IQualifiedDouble
	{
		double Value { get; set; }

		int SignificantDigits { get; }

		double Resolution { get; }

		IValidityQualifier Validity { get; }
	}
}
