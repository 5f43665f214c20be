// Stand-in for the host application's library: a number with its precision and validity.
namespace Agilent.B1500.DataModels
{
	using System;

	/// <summary>
	/// A value with its significant digits, resolution and validity. A non-zero resolution rounds
	/// the value to a whole multiple of it.
	/// </summary>
	[Serializable]
	public class QualifiedDouble : IQualifiedDouble
	{
		private double value;
		private readonly int significantDigits;
		private readonly double resolution;
		private readonly IValidityQualifier validity;

		public QualifiedDouble(double value) : this(value, int.MaxValue, 0.0, new ValidValidityQualifier())
		{
		}

		public QualifiedDouble(double value, int significantDigits, double resolution, IValidityQualifier validity)
		{
			this.significantDigits = significantDigits;
			this.resolution = resolution;
			this.validity = (validity == null) ? new ValidValidityQualifier() : validity;
			Value = value;
		}

		public QualifiedDouble(IQualifiedDouble x)
			: this(x.Value, x.SignificantDigits, x.Resolution, x.Validity)
		{
		}

		public double Value
		{
			get { return value; }
			set { this.value = (resolution != 0.0) ? Math.Round(value / resolution) / (1.0 / resolution) : value; }
		}

		public int SignificantDigits
		{
			get { return significantDigits; }
		}

		public double Resolution
		{
			get { return resolution; }
		}

		public IValidityQualifier Validity
		{
			get { return validity; }
		}

		public override string ToString()
		{
			return value.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
