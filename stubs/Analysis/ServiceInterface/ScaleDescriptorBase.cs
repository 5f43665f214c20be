// Stand-in for the host application's library: a plot axis scale type.
namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	using Agilent.B1500.DataModels;

	/// <summary>
	/// A scale type of a plot axis, known by its name: <see cref="Linear"/> or <see cref="Log"/>.
	/// </summary>
	public abstract class ScaleDescriptorBase : IDescriptor
	{
		public static readonly ScaleDescriptorBase Linear = new LinearScaleDescriptor();

		public static readonly ScaleDescriptorBase Log = new LogScaleDescriptor();

		private readonly string name;

		internal ScaleDescriptorBase(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// Whether an axis on this scale can start or end at the value.
		/// </summary>
		internal abstract bool Accepts(double bound);

		public override string ToString()
		{
			return name;
		}
	}
}
