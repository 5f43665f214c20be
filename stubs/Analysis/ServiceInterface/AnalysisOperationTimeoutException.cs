// Stand-in for the host application's library: an analysis suite that stayed busy too long.
namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	using System;
	using Agilent.B1500.Nls;

	/// <summary>
	/// Thrown when an analysis operation still holds the suite after the given time.
	/// </summary>
	[Serializable]
	public class AnalysisOperationTimeoutException : NlsException
	{
		public AnalysisOperationTimeoutException(int seconds)
			: base(string.Format("The analysis operation did not finish within {0} seconds.", seconds))
		{
		}
	}
}
