// Stand-in for the host application's library: names an instrument resource such as a channel.
namespace Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface
{
	using Agilent.B1500.DataModels;

	/// <summary>
	/// Describes an instrument resource by name.
	/// </summary>
	public interface IResourceDescriptor : IDescriptor
	{
	}
}
