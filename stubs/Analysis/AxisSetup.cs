// Stand-in for the host application's library: the setup of one plot axis.
namespace Agilent.B1500.Analysis.Methods
{
	using System;
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Analysis.Methods.ServiceInterface;

	/// <summary>
	/// A plot axis: its datum, scale type, range (0 to 1 on a linear scale by default), group and
	/// run-time auto-scaling.
	/// </summary>
	public class AxisSetup : IAxisSetup, IAxisNameSetup, IAxisScaleSetup, ICloneable
	{
		private DatumDescriptor descriptor;
		private ScaleDescriptorBase scaleType;
		private string scaleAlias;
		private QualifiedDoubleRange range;
		private string groupName;
		private bool runTimeAutoScale;

		public AxisSetup() : this(new DatumDescriptor())
		{
		}

		public AxisSetup(DatumDescriptor descriptor)
		{
			this.descriptor = descriptor;
			scaleType = ScaleDescriptorBase.Linear;
			range = new QualifiedDoubleRange(new FullScaleQualifiedDouble(0.0), new FullScaleQualifiedDouble(1.0));
		}

		public DatumDescriptor Descriptor
		{
			get { return descriptor; }
			set { descriptor = value; }
		}

		public ScaleDescriptorBase ScaleType
		{
			get { return scaleType; }
			set { scaleType = value; }
		}

		public string ScaleAlias
		{
			get { return scaleAlias; }
			set { scaleAlias = value; }
		}

		public QualifiedDoubleRange Range
		{
			get { return range; }
			set { range = value; }
		}

		public string GroupName
		{
			get { return groupName; }
			set { groupName = value; }
		}

		/// <summary>
		/// A lone axis knows only its own group, if any.
		/// </summary>
		public string[] GroupNames
		{
			get { return string.IsNullOrEmpty(groupName) ? new string[0] : new string[] { groupName }; }
		}

		public bool RunTimeAutoScale
		{
			get { return runTimeAutoScale; }
			set { runTimeAutoScale = value; }
		}

		public object Clone()
		{
			AxisSetup copy = new AxisSetup();
			copy.Assign(this);
			return copy;
		}

		/// <summary>
		/// Makes this axis a deep copy of another.
		/// </summary>
		public void Assign(AxisSetup x)
		{
			descriptor = (x.descriptor == null) ? null : x.descriptor.Clone();
			scaleType = x.scaleType;
			scaleAlias = x.scaleAlias;
			range = CopyRange(x.range);
			groupName = x.groupName;
			runTimeAutoScale = x.runTimeAutoScale;
		}

		/// <summary>
		/// Throws <see cref="InvalidAxisRangeException"/> unless the bounds differ and both suit the
		/// scale type; reversed bounds are put in order by ConformRange.
		/// </summary>
		public void Verify()
		{
			double min = range.MinValue.Value;
			double max = range.MaxValue.Value;
			if (min == max || !scaleType.Accepts(min) || !scaleType.Accepts(max))
				throw new InvalidAxisRangeException(min, max, scaleType.Name);
		}

		/// <summary>
		/// Takes a copy of the datum as the axis descriptor.
		/// </summary>
		public void FixUp(DatumDescriptor datum)
		{
			descriptor = datum.Clone();
		}

		/// <summary>
		/// Swaps the bounds when the minimum lies above the maximum.
		/// </summary>
		public void ConformRange()
		{
			double min = range.MinValue.Value;
			double max = range.MaxValue.Value;
			if (min > max)
			{
				range.MinValue.Value = max;
				range.MaxValue.Value = min;
			}
		}

		internal static QualifiedDoubleRange CopyRange(QualifiedDoubleRange x)
		{
			return new QualifiedDoubleRange(new FullScaleQualifiedDouble(x.MinValue.Value), new FullScaleQualifiedDouble(x.MaxValue.Value));
		}
	}
}
