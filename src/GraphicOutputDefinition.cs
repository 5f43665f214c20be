/*
 * Holds a graph's settings: an enabled flag, an auto-scaling flag, one X axis definition and a
 * sequence of Y axis definitions. It carries them through validation, data binding, script
 * evaluation and transport packing. When the graph is disabled, Inspect, CollectData and Evaluate
 * return without touching the axes, but SetData, Pack and Unpack still run. Pack writes each axis
 * setting under a TransportTraits key, using index 0 for X and the sequence position for each Y
 * axis. Unpack reads those keys back and rebuilds the Y axes from whichever YAxis.Data indices the
 * package holds.
 */
namespace Agilent.B1500.Test.Methods
{
	using System;
	using System.Xml.Serialization;
	using Agilent.B1500.ObjectModels;
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Analysis.Methods.ServiceInterface;
	using Agilent.B1500.Test.Methods.ServiceInterface;
	using Agilent.B1500.Transport;

	[ XmlRoot( "GraphicOutputDefinition", Namespace="Agilent.B1500.Test.Methods" ) ]
	public class GraphicOutputDefinition : VolatileObject, IGraphicOutputDefinition, IPackable, IScript
	{
		#region Private Members
		private bool					enabled;
		private bool					autoScaling;
		private AxisDatumDefinition		xAxis;
		private AxisDatumDefinitionSequence	yAxes;
		#endregion
		
		#region Constructors
		public GraphicOutputDefinition()
		{
			enabled     = true;
			autoScaling = false;

			xAxis = new AxisDatumDefinition();
			yAxes = new AxisDatumDefinitionSequence();
		}

		public GraphicOutputDefinition( DatumDescriptorSet data )
		{
			Throw.ForNull( data );

			// An empty descriptor set yields a disabled graph, so a graph built without data skips
			// inspection and evaluation until it is enabled.
			enabled     = 0 < data.Count;
			autoScaling = false;

			// The first descriptor becomes the X datum; for a set [V, I] the X axis plots V. An
			// empty set gets a fresh DatumDescriptor so xAxis is never null.
			xAxis = new AxisDatumDefinition
			(
				( 0 < data.Count ) ? data[ 0 ] : new DatumDescriptor(), data
			);
			yAxes = new AxisDatumDefinitionSequence( data );
		}

		/// <summary>
		/// Each axis is replaced by the result of its Clone, so the copy does not hold the source's
		/// axis references.
		/// </summary>
		protected GraphicOutputDefinition( GraphicOutputDefinition x ) : base( x )
		{
			enabled     = x.enabled;
			autoScaling = x.autoScaling;
			xAxis       = (AxisDatumDefinition)               x.xAxis.Clone();
			yAxes       = (AxisDatumDefinitionSequence) x.yAxes.Clone();
		}

		public override object Clone()
		{
			return new GraphicOutputDefinition( this );
		}
		#endregion
		
		#region Public Properties
		public bool Enabled
		{
			get
			{
				return enabled;
			}
			set
			{
				enabled = value;
			}
		}

		/// <summary>
		/// This read-only interface view is excluded from XML so that only the public settable
		/// XAxis is serialized.
		/// </summary>
		[ XmlIgnore]
		IAxisDatumDefinition IGraphicOutputDefinition.XAxis
		{
			get
			{
				return xAxis;
			}
		}

		public AxisDatumDefinition XAxis
		{
			get
			{
				return xAxis;
			}
			set
			{
				// Null is rejected because Inspect, CollectData, Evaluate and Pack dereference
				// xAxis without checking.
				Throw.ForNull( value );
				xAxis = value;
			}
		}

		[ XmlIgnore]
		IAxisDatumDefinitionSequence IGraphicOutputDefinition.YAxes
		{
			get
			{
				return yAxes;
			}
		}

		public AxisDatumDefinitionSequence YAxes
		{
			get
			{
				return yAxes;
			}
			set
			{
				// Null is rejected for the same reason as XAxis; Pack and CollectData index into
				// yAxes directly.
				Throw.ForNull( value );
				yAxes = value;
			}
		}

		public bool AutoScaling
		{
			get
			{
				return autoScaling;
			}
			set
			{
				autoScaling = value;
			}
		}
		#endregion
		
		#region Public Methods
		public void Inspect()
		{
			// A disabled graph skips axis validation entirely, so invalid axis settings on a
			// disabled graph raise nothing here.
			if( ! enabled ) return;
			xAxis.Inspect();
			yAxes.Inspect();
		}

		/// <summary>
		/// Unlike the other methods, this rebinds both axes even when the graph is disabled, so the
		/// data stay current if it is enabled later.
		/// </summary>
		public void SetData( DatumDescriptorSet data )
		{
			Throw.ForNull( data );
			xAxis.Data = data;
			yAxes.Data = data;
		}

		public void CollectData( DatumDescriptorSet collection )
		{
			Throw.ForNull( collection );
			if( ! enabled ) return;
			if( ! collection.Contains( xAxis.Datum ) ) collection.Add( xAxis.Datum );
			for( int i = 0; i < yAxes.Count; i ++ )
			{
				if( ! collection.Contains( yAxes[ i ].Datum ) ) collection.Add( yAxes[ i ].Datum );
			}
		}

		public void Evaluate( IScriptContext context )
		{
			if( ! enabled ) return;
			xAxis.Evaluate( context );
			yAxes.Evaluate( context );
		}

		/// <summary>
		/// Everything is written regardless of the enabled flag, so Unpack can restore a disabled
		/// graph together with its axes.
		/// </summary>
		public void Pack( IParameterPack package )
		{
			Throw.ForNull( package );

			package.AddParameter( TransportTraits.Output.Graph.Enabled, 0, enabled );
			package.AddParameter( TransportTraits.Output.Graph.AutoScaling, 0, autoScaling );

			package.AddParameter( TransportTraits.Output.Graph.XAxis.Data ,  0, xAxis.Datum.Name );
			package.AddParameter( TransportTraits.Output.Graph.XAxis.Scale,  0, ( null == xAxis.ScaleScript ) ? xAxis.Scale.ToString() : xAxis.ScaleScript );
			// A non-null script takes the place of the numeric bound under the same key; Unpack
			// tells the two apart by first reading the value as a string.
			if( null != xAxis.LeftBottomScript ) package.AddParameter( TransportTraits.Output.Graph.XAxis.Left,   0, xAxis.LeftBottomScript );
			else package.AddParameter( TransportTraits.Output.Graph.XAxis.Left,   0, xAxis.LeftBottom.Value );
			if( null != xAxis.RightTopScript ) package.AddParameter( TransportTraits.Output.Graph.XAxis.Right,  0, xAxis.RightTopScript );
			else package.AddParameter( TransportTraits.Output.Graph.XAxis.Right,  0, xAxis.RightTop.Value );
			package.AddParameter( TransportTraits.Output.Graph.XAxis.RunTimeAutoScale, 0, xAxis.RunTimeAutoScale );

			// Y settings carry their sequence position as index, and Unpack uses that index to
			// regroup them per axis.
			for( int i = 0; i < yAxes.Count; i ++ )
			{
				AxisDatumDefinition item = yAxes[ i ];
				package.AddParameter( TransportTraits.Output.Graph.YAxis.Data ,  i, item.Datum.Name );
				package.AddParameter( TransportTraits.Output.Graph.YAxis.Scale,  i, ( null == item.ScaleScript ) ? item.Scale.ToString() : item.ScaleScript );
				if( null != item.LeftBottomScript ) package.AddParameter( TransportTraits.Output.Graph.YAxis.Bottom, i, item.LeftBottomScript );
				else package.AddParameter( TransportTraits.Output.Graph.YAxis.Bottom, i, item.LeftBottom.Value );
				if( null != item.RightTopScript ) package.AddParameter( TransportTraits.Output.Graph.YAxis.Top,    i, item.RightTopScript );
				else package.AddParameter( TransportTraits.Output.Graph.YAxis.Top,    i, item.RightTop.Value );
				package.AddParameter( TransportTraits.Output.Graph.YAxis.Group,  i, item.GroupName );
				package.AddParameter( TransportTraits.Output.Graph.YAxis.RunTimeAutoScale, i, item.RunTimeAutoScale );
			}
		}

		/// <summary>
		/// Keys missing from the package leave the current value untouched, except the Y axes,
		/// which are cleared and rebuilt from the package alone.
		/// </summary>
		public void Unpack( IParameterPack package )
		{
			Throw.ForNull( package );

			Parameter p = package.Parameters[ TransportTraits.Output.Graph.Enabled ];
			if( null != p ) p.GetValue( ref enabled );

			p = package.Parameters[ TransportTraits.Output.Graph.AutoScaling ];
			if( null != p ) p.GetValue( ref autoScaling );

			p = package.Parameters[ TransportTraits.Output.Graph.XAxis.Data ];
			if( null != p )
			{
				string x = null;
				p.GetValue( ref x );
				// The datum is rebuilt from its name only; any other descriptor details must come
				// from a later SetData.
				xAxis.Datum = new DatumDescriptor( x );
			}

			p = package.Parameters[ TransportTraits.Output.Graph.XAxis.Scale ];
			if( null != p )
			{
				string x = null;
				p.GetValue( ref x );
				// A name that matches a known scale type restores Scale; anything else is kept as
				// script text, mirroring Pack, which writes Scale.ToString() or ScaleScript.
				ScaleDescriptorBase scale = ScaleTypeSet.Find( x );
				if( null != scale ) xAxis.Scale = scale;
				else xAxis.ScaleScript = x;
			}

			p = package.Parameters[ TransportTraits.Output.Graph.XAxis.Left ];
			if( null != p )
			{
				string x = null;
				p.GetValue( ref x );
				// A non-null string means a script was packed; otherwise the same parameter is
				// read as a double, starting from the current bound.
				if( null != x )
				{
					xAxis.LeftBottomScript = x;
				}
				else
				{
					double d = xAxis.LeftBottom.Value;
					p.GetValue( ref d );
					xAxis.LeftBottom = new FullScaleQualifiedDouble( d );
				}
			}

			p = package.Parameters[ TransportTraits.Output.Graph.XAxis.Right ];
			if( null != p )
			{
				string x = null;
				p.GetValue( ref x );
				if( null != x )
				{
					xAxis.RightTopScript = x;
				}
				else
				{
					double d = xAxis.RightTop.Value;
					p.GetValue( ref d );
					xAxis.RightTop = new FullScaleQualifiedDouble( d );
				}
			}

			p = package.Parameters[ TransportTraits.Output.Graph.XAxis.RunTimeAutoScale ];
			if( null != p )
			{
				bool b = false;
				p.GetValue( ref b );
				xAxis.RunTimeAutoScale = b;
			}

			// Because the axes are cleared first, a package without any YAxis.Data entries leaves
			// the graph with no Y axes.
			yAxes.Clear();
			// One Y axis is built per Data entry, in the order the indices are returned.
			int[] indices = package.Parameters.IndicesOf( TransportTraits.Output.Graph.YAxis.Data );
			for( int i = 0; i < indices.Length; i ++ )
			{
				AxisDatumDefinition y = new AxisDatumDefinition();

				p = package.Parameters[ indices[ i ] ];
				// The remaining settings are looked up by the entry's own Index j rather than the
				// loop counter. Packed indices 0 and 2 therefore still pair each axis with its own
				// scale and bounds.
				int j = p.Index;
				{
					string x = null;
					p.GetValue( ref x );
					y.Datum = new DatumDescriptor( x );
				}

				p = package.Parameters[ TransportTraits.Output.Graph.YAxis.Scale,  j ];
				if( null != p )
				{
					string x = null;
					p.GetValue( ref x );
					ScaleDescriptorBase scale = ScaleTypeSet.Find( x );
					if( null != scale ) y.Scale = scale;
					else y.ScaleScript = x;
				}

				p = package.Parameters[ TransportTraits.Output.Graph.YAxis.Bottom, j ];
				if( null != p )
				{
					string x = null;
					p.GetValue( ref x );
					if( null != x )
					{
						y.LeftBottomScript = x;
					}
					else
					{
						double d = y.LeftBottom.Value;
						p.GetValue( ref d );
						y.LeftBottom = new FullScaleQualifiedDouble( d );
					}
				}

				p = package.Parameters[ TransportTraits.Output.Graph.YAxis.Top, j ];
				if( null != p )
				{
					string x = null;
					p.GetValue( ref x );
					if( null != x )
					{
						y.RightTopScript = x;
					}
					else
					{
						double d = y.RightTop.Value;
						p.GetValue( ref d );
						y.RightTop = new FullScaleQualifiedDouble( d );
					}
				}

				p = package.Parameters[ TransportTraits.Output.Graph.YAxis.Group, j ];
				if( null != p )
				{
					string x = null;
					p.GetValue( ref x );
					// A null group name keeps the new axis's default GroupName.
					if( null != x ) y.GroupName = x;
				}

				p = package.Parameters[ TransportTraits.Output.Graph.YAxis.RunTimeAutoScale, j ];
				if( null != p )
				{
					bool b = false;
					p.GetValue( ref b );
					y.RunTimeAutoScale = b;
				}

				// Axes are appended in Data-entry order, so their positions in yAxes may differ
				// from the packed indices j.
				yAxes.Add( y );
			}
		}
		#endregion
	}
}
