using Agilent.B1500.DataModels;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// One datum chosen out of a set of data.
	/// </summary>
	public interface IDatumDefinition
	{
		/// <summary>
		/// The chosen datum; it must belong to Data.
		/// </summary>
		IDatumDescriptor Datum { get; set; }

		/// <summary>
		/// The data to choose from.
		/// </summary>
		IDatumDescriptorSet Data { get; }
	}
}
