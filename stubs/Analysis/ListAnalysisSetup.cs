// Stand-in for the host application's library: the data listed in a table after a test.
namespace Agilent.B1500.Analysis.Methods
{
	using System.Collections.ObjectModel;
	using Agilent.B1500.DataModels;

	/// <summary>
	/// The vector data shown in the list, in column order.
	/// </summary>
	public class ListAnalysisSetup : Collection<DatumDescriptor>
	{
	}
}
