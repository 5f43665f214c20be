// Stand-in for the host application's library: the scalar data shown after a test.
namespace Agilent.B1500.Analysis.Methods
{
	using System.Collections.ObjectModel;
	using Agilent.B1500.DataModels;

	/// <summary>
	/// The scalar data shown, in order.
	/// </summary>
	public class ScalarAnalysisSetup : Collection<DatumDescriptor>
	{
	}
}
