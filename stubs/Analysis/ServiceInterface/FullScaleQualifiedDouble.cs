// Stand-in for the host application's library: an axis bound kept at full precision.
namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	using System;
	using Agilent.B1500.DataModels;

	/// <summary>
	/// A valid number with no resolution and unlimited significant digits.
	/// </summary>
	[Serializable]
	public class FullScaleQualifiedDouble : QualifiedDouble
	{
		public FullScaleQualifiedDouble(double value) : base(value)
		{
		}
	}
}
