// Stand-in for the host application's library: an axis bound kept at full precision.
namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	using System;
	using Agilent.B1500.DataModels;

	/// <summary>
	/// A valid number with no resolution and unlimited significant digits.
	/// </summary>
	[Serializable]
	public class FullScaleQualifiedDouble : IQualifiedDouble
	{
		private static readonly IValidityQualifier valid = new ValidValidityQualifier();

		private double value;

		public FullScaleQualifiedDouble(double value)
		{
			this.value = value;
		}

		public double Value
		{
			get { return value; }
			set { this.value = value; }
		}

		public int SignificantDigits
		{
			get { return int.MaxValue; }
		}

		public double Resolution
		{
			get { return 0.0; }
		}

		public IValidityQualifier Validity
		{
			get { return valid; }
		}

		public override string ToString()
		{
			return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
