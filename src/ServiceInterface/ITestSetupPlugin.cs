using Agilent.B1500.Analysis.Methods;
using Agilent.B1500.DataModels;
using Agilent.B1500.Scripting;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// A program step that runs a test setup.
	/// </summary>
	public interface ITestSetupPlugin
	{
		/// <summary>
		/// The bound test setup.
		/// </summary>
		ITestSetup TestSetup { get; }

		/// <summary>
		/// Prepares the bound test setup in the given script context and binds its output to the
		/// analysis suites of the selector.
		/// </summary>
		void Preprocess(
			IdentifiableScriptObjectPool pool, AnalysisSuiteSelector selector, ref SetupInfo info);

		/// <summary>
		/// Fills in the setup information of the bound test setup.
		/// </summary>
		void GetSetupInfo(ref SetupInfo info);
	}
}
