// Stand-in for the host application's library: what a test setup sees of an analysis suite.
namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	using System;

	/// <summary>
	/// An analysis suite that test setups bind their output to.
	/// </summary>
	public interface IAnalysisSuite
	{
		/// <summary>
		/// Waits until no analysis operation holds the suite; false when the timeout elapses first.
		/// </summary>
		bool WaitForOperation(TimeSpan timeout);
	}
}
