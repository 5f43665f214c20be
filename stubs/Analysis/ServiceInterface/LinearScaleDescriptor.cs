// Stand-in for the host application's library: the linear axis scale.
namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	using System;

	/// <summary>
	/// A linear scale; any finite bound will do.
	/// </summary>
	internal sealed class LinearScaleDescriptor : ScaleDescriptorBase
	{
		public LinearScaleDescriptor() : base("Linear")
		{
		}

		internal override bool Accepts(double bound)
		{
			return !double.IsNaN(bound) && !double.IsInfinity(bound);
		}
	}
}
