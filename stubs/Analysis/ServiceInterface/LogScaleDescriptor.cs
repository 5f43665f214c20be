// Stand-in for the host application's library: the logarithmic axis scale.
namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// A logarithmic scale; bounds must be finite and positive.
	/// </summary>
	internal sealed class LogScaleDescriptor : ScaleDescriptorBase
	{
		public LogScaleDescriptor() : base("Log")
		{
		}

		internal override bool Accepts(double bound)
		{
			return bound > 0.0 && !double.IsInfinity(bound);
		}
	}
}
