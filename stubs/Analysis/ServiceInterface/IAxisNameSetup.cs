// Stand-in for the host application's library: the datum a plot axis shows.
namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	using Agilent.B1500.DataModels;

	/// <summary>
	/// The datum an axis is named after.
	/// </summary>
	public interface IAxisNameSetup
	{
		DatumDescriptor Descriptor { get; set; }
	}
}
