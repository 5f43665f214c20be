using Agilent.B1500.DataModels;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Assignment of a test datum (right-hand side) to an external variable (left-hand side).
	/// </summary>
	public interface IDatumAssignment
	{
		/// <summary>
		/// The variable assigned to; it must belong to LhsSet.
		/// </summary>
		IDatumDescriptor Lhs { get; set; }

		/// <summary>
		/// The variables that can be assigned to.
		/// </summary>
		IDatumDescriptorSet LhsSet { get; }

		/// <summary>
		/// The datum assigned; it must belong to RhsSet.
		/// </summary>
		IDatumDescriptor Rhs { get; set; }

		/// <summary>
		/// The data that can be assigned.
		/// </summary>
		IDatumDescriptorSet RhsSet { get; }
	}
}
