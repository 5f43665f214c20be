/*
 * Holds a test setup's output as four parts kept in step: a graph, a list table, a scalar table
 * and an external definition. The constructors, Clone, both SetData overloads,
 * CollectDataReference, Pack and Unpack each touch all four parts. The XmlIgnore properties expose
 * the live objects, while the serialized IO properties store clones of assigned values. Script
 * context comes from externalContextQuery, which falls back to a new ScriptContext until
 * SetExternalContextQuery supplies one.
 */
using System.Collections;
using System.Xml.Serialization;
using Agilent.B1500.Analysis.Methods;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Agilent.B1500.Nls;
using Agilent.B1500.ObjectModels;
using Agilent.B1500.Scripting;
using Agilent.B1500.Scripting.ServiceInterface;
using Agilent.B1500.Test.Methods.ServiceInterface;
using Agilent.B1500.Transport;

namespace Agilent.B1500.Test.Methods
{
	/// <summary>
	/// The output definition of a test setup.
	/// </summary>
	[XmlRoot("OutputDefinition", Namespace="Agilent.B1500.Test.Methods")]
  public class OutputDefinition : VolatileObject, IOutputDefinition, IScript, IPackable
	{
    #region Construction
		/// <summary>
		/// Default constructor.
		/// </summary>
		public OutputDefinition()
		{
			graph = new GraphicOutputDefinition();
			list = new TabularOutputDefinition();
			scalar = new TabularOutputDefinition();
			external = new ExternalOutputDefinition();
			externalContextQuery = new ScriptContextQuery(Fallback);
		}

		public OutputDefinition(DatumDescriptorSet data)
		{
			graph = new GraphicOutputDefinition(data);
			list = new TabularOutputDefinition(data);
			scalar = new TabularOutputDefinition(data);
			external = new ExternalOutputDefinition(data);
			externalContextQuery = new ScriptContextQuery(Fallback);
		}

		/// <summary>
		/// Copy constructor.
		/// </summary>
		/// <param name="x">Object to copy.</param>
		protected OutputDefinition(OutputDefinition x)
			: base(x)
		{
			graph = (GraphicOutputDefinition)x.graph.Clone();
			list = (TabularOutputDefinition)x.list.Clone();
			scalar = (TabularOutputDefinition)x.scalar.Clone();
			external = (ExternalOutputDefinition)x.external.Clone();
			// The query delegate is not copied. A clone starts with the fallback and needs
			// SetExternalContextQuery again to see the caller's context.
			externalContextQuery = new ScriptContextQuery(Fallback);
		}
		#endregion Construction

		#region IOutputDefinition
		[XmlIgnore]
		public bool Operable
		{
			get
			{
				// Reads Graph, not graph, so its X-axis check runs before Enabled is tested. With
				// the graph off, the output is operable only if the list or scalar table holds an
				// entry.
				return (Graph.Enabled || list.Count > 0 || scalar.Count > 0);
			}
		}

    [XmlIgnore]
    IGraphicOutputDefinition IOutputDefinition.Graph
    {
        get { return this.Graph; }    
    }

		/// <summary>
		/// Graphic output definition.
		/// </summary>
		[XmlIgnore]
		public virtual GraphicOutputDefinition Graph
		{
			// Reading this property can change state: an enabled graph whose X-axis datum has an
			// empty name is switched off before it is returned.
			get
			{
				// in case of deserialized model.
				if (graph.XAxis.Datum.Name.Length == 0 && graph.Enabled == true)
				{
					graph.Enabled = false;
				}
				return graph;
			}
		}

		public GraphicOutputDefinition GraphIO
		{
			get { return graph; }
			// Storing a clone means later edits to the assigned object do not reach this
			// definition, while the getter returns the live instance. ListIO, ScalarIO and
			// ExternalIO behave alike.
			set { graph = (GraphicOutputDefinition)Verify.NotNull(value).Clone(); }
		}

    [XmlIgnore]
    ITabularOutputDefinition IOutputDefinition.List
    {
        get { return this.List; }
    }
    

		/// <summary>
		/// List output definition.
		/// </summary>
		[XmlIgnore]
		public virtual TabularOutputDefinition List
		{
			get { return list; }
		}

		public TabularOutputDefinition ListIO
		{
			get { return list; }
			set { list = (TabularOutputDefinition)Verify.NotNull(value).Clone(); }
		}

    [XmlIgnore]
    ITabularOutputDefinition IOutputDefinition.Scalar
    {
        get { return this.Scalar; }
    }

    /// <summary>
		/// Scalar output definition.
		/// </summary>
		[XmlIgnore]
		public virtual TabularOutputDefinition Scalar
		{
			get { return scalar; }
		}

		public TabularOutputDefinition ScalarIO
		{
			get { return scalar; }
			set { scalar = (TabularOutputDefinition)Verify.NotNull(value).Clone(); }
		}

    #region External

    [XmlIgnore]
    IExternalOutputDefinition IOutputDefinition.External
    {
        // Goes through QueryExternal, so the external definition is given the current script
        // context each time it is read through the interface.
        get { return this.QueryExternal(); }
    }

    /// <summary>
		/// External output definition.
		/// </summary>
		[XmlIgnore]
		public ExternalOutputDefinition External
		{
			get { return external; }
		}

		public ExternalOutputDefinition ExternalIO
		{
			get { return external; }
			set { external = (ExternalOutputDefinition)Verify.NotNull(value).Clone(); }
		}
    #endregion

    #endregion IOutputDefinition

		#region ICloneable
		public override object Clone()
		{
			return new OutputDefinition(this);
		}
		#endregion ICloneable

		#region Methods
		public void Inspect()
		{
			graph.Inspect();
		}

		public ExternalOutputDefinition QueryExternal()
		{
			// The context is queried afresh on each call and passed to SetLhsContext, whose return
			// value becomes the result.
			return external.SetLhsContext(externalContextQuery());
		}

    #region DatumDefinition
    /// <summary>
		/// Set data for output definition.
		/// </summary>
		/// <param name="data">Data.</param>
		/// <returns>This.</returns>
		public OutputDefinition SetData(DatumDescriptorSet data)
		{
		// All four parts receive the same set object; list and scalar share it through their Data
		// properties.
		Throw.ForNull(data);
		graph.SetData(data);
		list.Data = data;
		scalar.Data = data;
		external.SetRhsSet(data);
		return this;
		}

	
		/// <summary>
		/// Set data for output definition.
		/// </summary>
		/// <param name="streaming">Streaming data.</param>
		/// <param name="flushing">Flushing data.</param>
		/// <returns>This.</returns>
		public OutputDefinition SetData(DatumDescriptorSet streaming, DatumDescriptorSet flushing)
		{
			Throw.ForNullArgs(streaming, flushing);
			graph.SetData(streaming);
			list.Data = streaming;	// list uses only streaming data.
			// The scalar set starts as a clone of streaming, so adding flushing entries leaves the
			// list's set untouched. Entries IndexOf already finds are skipped; e.g. streaming {Id,
			// Vd} and flushing {Vd, Gm} give {Id, Vd, Gm}.
			DatumDescriptorSet union = streaming.Clone();
			for (int i = 0; i < flushing.Count; i++)
			{
				if (union.IndexOf(flushing[i]) < 0)
				{
					union.Add(flushing[i]);
				}
			}
			scalar.Data = union;	// scalar uses union of the both.
			external.SetRhsSet(union);
			return this;
		}
    #endregion

    public void CollectDataReference(DatumDescriptorSet collection)
    {
      // Uses the Graph getter, so its X-axis check runs before the graph's data is collected.
      Graph.CollectData(collection);
      list.CollectData(collection);
      scalar.CollectData(collection);
			external.CollectRhs(collection);
    }

		public void SetExternalContextQuery(ScriptContextQuery query)
		{
			// A null query restores the fallback, so externalContextQuery is never null when
			// invoked.
			externalContextQuery = query ?? new ScriptContextQuery(Fallback);
		}

		public void Evaluate(IScriptContext context)
		{
			graph.Evaluate(context);
		}
		#endregion Methods

		#region We require it ...
		public virtual void Pack(IParameterPack package)
		{
			graph.Pack(package);
			// List and scalar share one type, so the traits object tells Pack which table's
			// parameters these are; Unpack must use the same pairing.
			list.Pack(new TransportTraits.Output.List(), package);
			scalar.Pack(new TransportTraits.Output.Scalar(), package);
			external.Pack(package);
		}

		public virtual void Unpack(IParameterPack package)
		{
			graph.Unpack(package);
			list.Unpack(new TransportTraits.Output.List(), package);
			scalar.Unpack(new TransportTraits.Output.Scalar(), package);
			external.Unpack(package);
		}

		public string[] QueryFunctions()
		{
			DatumDescriptorSet collection = new DatumDescriptorSet();
			IScriptContext context = externalContextQuery();
			context.CollectFunctions(collection);
			ArrayList list = new ArrayList();
			for (int i=0; i<collection.Count; i++)
			{
				list.Add(collection[i].Name);
			}
			list.Sort();
			return (string[])list.ToArray(typeof(string));
		}

		public string[] QueryVariables()
		{
			DatumDescriptorSet collection = new DatumDescriptorSet();
			IScriptContext context = externalContextQuery();
			// Constants are gathered before variables into one collection, and all names are then
			// sorted together.
			context.CollectConstants(collection);
			context.CollectVariables(collection);
			ArrayList list = new ArrayList();
			for (int i=0; i<collection.Count; i++)
			{
				list.Add(collection[i].Name);
			}
			list.Sort();
			return (string[])list.ToArray(typeof(string));
		}
		#endregion

		#region Implementation
		private static IScriptContext Fallback()
		{
			// Builds a new ScriptContext on every call, so with no query set each QueryExternal,
			// QueryFunctions or QueryVariables call works on a separate context.
			return new ScriptContext();
		}
		#endregion Implementation

		#region Data
		protected GraphicOutputDefinition graph;
		protected TabularOutputDefinition list;
		protected TabularOutputDefinition scalar;
		private ExternalOutputDefinition external;
		private ScriptContextQuery externalContextQuery;
		#endregion Data
	}
}
