// Stand-in for the host application's library: the grouping and scaling mode of a plot axis.
namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	/// <summary>
	/// The group an axis belongs to and whether it scales itself at run time.
	/// </summary>
	public interface IAxisSetup
	{
		/// <summary>
		/// Axes with the same group name share their range; null or empty means no group.
		/// </summary>
		string GroupName { get; set; }

		/// <summary>
		/// The group names known where the axis is set up.
		/// </summary>
		string[] GroupNames { get; }

		bool RunTimeAutoScale { get; set; }
	}
}
