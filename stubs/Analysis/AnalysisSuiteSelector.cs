// Stand-in for the host application's library: picks the analysis suite a test setup binds to.
namespace Agilent.B1500.Analysis.Methods
{
	using System;

	/// <summary>
	/// Selects one analysis suite for a test setup to bind its output to.
	/// </summary>
	public class AnalysisSuiteSelector
	{
		private readonly AnalysisSuite suite;

		public AnalysisSuiteSelector(AnalysisSuite suite)
		{
			this.suite = suite;
		}

		public AnalysisSuite Suite
		{
			get { return suite; }
		}

		/// <summary>
		/// Waits until no analysis operation holds the selected suite.
		/// </summary>
		public bool WaitForOperation(TimeSpan timeout)
		{
			return suite.WaitForOperation(timeout);
		}
	}
}
