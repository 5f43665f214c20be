using Agilent.B1500.DataModels;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// A graph axis showing one datum, with its scale and range.
	/// </summary>
	public interface IAxisDatumDefinition : IDatumDefinition
	{
		/// <summary>
		/// Name of the group whose axes share one range.
		/// </summary>
		string GroupName { get; set; }

		/// <summary>
		/// Names of the groups that can be chosen.
		/// </summary>
		string[] GroupNames { get; }

		/// <summary>
		/// Whether the range follows the data while the test runs.
		/// </summary>
		bool RunTimeAutoScale { get; set; }

		/// <summary>
		/// Scale type of the axis.
		/// </summary>
		IDescriptor Scale { get; set; }

		/// <summary>
		/// Lower end of the range.
		/// </summary>
		IQualifiedDouble LeftBottom { get; set; }

		/// <summary>
		/// Upper end of the range.
		/// </summary>
		IQualifiedDouble RightTop { get; set; }

		/// <summary>
		/// The scales to choose from.
		/// </summary>
		IDescriptorSet Scales { get; }

		/// <summary>
		/// Scripts evaluated at run time in place of the scale and the bounds; null when unused.
		/// </summary>
		string ScaleScript { get; set; }

		string LeftBottomScript { get; set; }

		string RightTopScript { get; set; }
	}
}
