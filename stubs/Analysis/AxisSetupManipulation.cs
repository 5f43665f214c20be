// Stand-in for the host application's library: edits an axis while keeping its group in step.
namespace Agilent.B1500.Analysis.Methods
{
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Analysis.Methods.ServiceInterface;

	/// <summary>
	/// Forwards to an axis that it enrolls in a syncer set. Setting the range (for instance to
	/// itself after changing a bound) copies it to the other axes of the group, and joining a
	/// group takes the group's range.
	/// </summary>
	public class AxisSetupManipulation : IAxisSetup, IAxisNameSetup, IAxisScaleSetup
	{
		private readonly AxisSetup axis;
		private readonly AxisScaleSyncerSet syncers;

		public AxisSetupManipulation(AxisSetup axis, AxisScaleSyncerSet syncers)
		{
			this.axis = axis;
			this.syncers = syncers;
			syncers.Join(axis);
		}

		public string GroupName
		{
			get { return axis.GroupName; }
			set
			{
				axis.GroupName = value;
				AxisSetup peer = syncers.FindPeer(axis);
				if (peer != null)
					axis.Range = AxisSetup.CopyRange(peer.Range);
			}
		}

		public string[] GroupNames
		{
			get { return syncers.GroupNames; }
		}

		public bool RunTimeAutoScale
		{
			get { return axis.RunTimeAutoScale; }
			set { axis.RunTimeAutoScale = value; }
		}

		public DatumDescriptor Descriptor
		{
			get { return axis.Descriptor; }
			set { axis.Descriptor = value; }
		}

		public ScaleDescriptorBase ScaleType
		{
			get { return axis.ScaleType; }
			set { axis.ScaleType = value; }
		}

		public string ScaleAlias
		{
			get { return axis.ScaleAlias; }
			set { axis.ScaleAlias = value; }
		}

		public QualifiedDoubleRange Range
		{
			get { return axis.Range; }
			set
			{
				axis.Range = value;
				syncers.Sync(axis);
			}
		}
	}
}
