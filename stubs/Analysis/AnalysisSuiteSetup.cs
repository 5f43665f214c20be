// Stand-in for the host application's library: the whole setup of an analysis suite.
namespace Agilent.B1500.Analysis.Methods
{
	/// <summary>
	/// The title, the vector outputs and the scalar output of an analysis suite.
	/// </summary>
	public class AnalysisSuiteSetup
	{
		private readonly VectorAnalysisSetup vector = new VectorAnalysisSetup();
		private readonly ScalarAnalysisSetup scalar = new ScalarAnalysisSetup();

		public AnalysisSuiteSetup()
		{
			Title = string.Empty;
		}

		public string Title { get; set; }

		public VectorAnalysisSetup Vector
		{
			get { return vector; }
		}

		public ScalarAnalysisSetup Scalar
		{
			get { return scalar; }
		}
	}
}
