// Stand-in for the host application's library: how vector data is shown after a test.
namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// The graph and list of vector data, and the data stream they show.
	/// </summary>
	public class VectorAnalysisSetup
	{
		private readonly GraphAnalysisSetup graph = new GraphAnalysisSetup();
		private readonly ListAnalysisSetup list = new ListAnalysisSetup();

		public GraphAnalysisSetup Graph
		{
			get { return graph; }
		}

		public ListAnalysisSetup List
		{
			get { return list; }
		}

		/// <summary>
		/// The stream last given to <see cref="AnalysisSuite.SetDataStream"/>, or null.
		/// </summary>
		public NamedDataStream Stream { get; internal set; }
	}
}
