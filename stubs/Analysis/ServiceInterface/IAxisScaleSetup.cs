// Stand-in for the host application's library: the scale and range of a plot axis.
namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	using Agilent.B1500.DataModels;

	/// <summary>
	/// The scale type of an axis, the script that may choose it, and the axis range.
	/// </summary>
	public interface IAxisScaleSetup
	{
		ScaleDescriptorBase ScaleType { get; set; }

		/// <summary>
		/// A script naming the scale type, evaluated at run time; null when the scale is fixed.
		/// </summary>
		string ScaleAlias { get; set; }

		QualifiedDoubleRange Range { get; set; }
	}
}
