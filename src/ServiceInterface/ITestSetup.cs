using Agilent.B1500.Analysis.Methods.ServiceInterface;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// A test setup as the host sees it.
	/// </summary>
	public interface ITestSetup
	{
		/// <summary>
		/// Profile of the test setup.
		/// </summary>
		ITestSetupProfile Profile { get; }

		/// <summary>
		/// Tells whether the setup writes its output to the given analysis suite.
		/// </summary>
		bool IsBound(IAnalysisSuite suite);
	}
}
