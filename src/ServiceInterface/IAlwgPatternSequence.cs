using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// The patterns played on one channel, one per column.
	/// </summary>
	public interface IAlwgPatternSequence
	{
		/// <summary>
		/// The channel.
		/// </summary>
		IResourceDescriptor Channel { get; }

		/// <summary>
		/// Number of columns.
		/// </summary>
		int Length { get; }

		/// <summary>
		/// Pattern of the given column.
		/// </summary>
		IAlwgPattern this[int index] { get; set; }
	}
}
