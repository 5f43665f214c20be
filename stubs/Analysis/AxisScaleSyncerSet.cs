// Stand-in for the host application's library: the axes whose ranges are kept in step by group.
namespace Agilent.B1500.Analysis.Methods
{
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// The axes of one graph that may be grouped; axes with the same group name share their range.
	/// </summary>
	public class AxisScaleSyncerSet
	{
		private readonly List<AxisSetup> axes = new List<AxisSetup>();

		/// <summary>
		/// The distinct group names of the member axes, in order of first use.
		/// </summary>
		public string[] GroupNames
		{
			get
			{
				List<string> names = new List<string>();
				foreach (AxisSetup axis in axes)
				{
					if (!string.IsNullOrEmpty(axis.GroupName) && !names.Contains(axis.GroupName))
						names.Add(axis.GroupName);
				}
				return names.ToArray();
			}
		}

		internal void Join(AxisSetup axis)
		{
			if (!axes.Contains(axis))
				axes.Add(axis);
		}

		/// <summary>
		/// Another member in the same group as the axis, or null.
		/// </summary>
		internal AxisSetup FindPeer(AxisSetup axis)
		{
			return PeersOf(axis).FirstOrDefault();
		}

		/// <summary>
		/// Gives every other member of the axis's group a copy of its range.
		/// </summary>
		internal void Sync(AxisSetup axis)
		{
			foreach (AxisSetup other in PeersOf(axis))
				other.Range = AxisSetup.CopyRange(axis.Range);
		}

		private IEnumerable<AxisSetup> PeersOf(AxisSetup axis)
		{
			return axes.Where(other => other != axis && IsGrouped(axis, other));
		}

		private static bool IsGrouped(AxisSetup a, AxisSetup b)
		{
			return !string.IsNullOrEmpty(a.GroupName) && a.GroupName == b.GroupName;
		}
	}
}
