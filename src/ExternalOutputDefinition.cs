using System;

using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Scripting;
using Agilent.B1500.Scripting.ServiceInterface;
using Agilent.B1500.Scripting.Program.ServiceInterface;
using Agilent.B1500.Test.Methods.ServiceInterface;
using Agilent.B1500.Transport;

using System.Xml.Serialization;

namespace Agilent.B1500.Test.Methods
{
	///	<summary>
	///	External Output Definition. Specifies definition of the external input.
	///	</summary>
	[XmlRoot("ExternalOutputDefinition", Namespace = "Agilent.B1500.Test.Methods")]
	public class ExternalOutputDefinition : AutoMarshalByRefObject, IExternalOutputDefinition, IPackable, ICloneable
	{
		#region Private Data
		/// <summary>
		/// Each definition owns its sequence: the copy constructor and AssignmentsIO both store
		/// clones.
		/// </summary>
		private	DatumAssignmentSequence	assignments;	// Gets serialized by definition.
		private	IScriptContext			context;		// Does not get serialized.
		#endregion	// Private Data
		#region Construction
		public ExternalOutputDefinition()
		{
			assignments = new DatumAssignmentSequence();
			context = new ScriptContext();
		}
		public ExternalOutputDefinition(DatumDescriptorSet rhsSet)
		{
			Throw.ForNull(rhsSet);

			assignments = new DatumAssignmentSequence();
			assignments.RhsSet = rhsSet;
			context = new ScriptContext();
		}
		protected ExternalOutputDefinition(ExternalOutputDefinition x)
		{
			assignments = (DatumAssignmentSequence)x.assignments.Clone();
			context = new ScriptContext();
		}
		#endregion	// Construction
		#region Public Members
		/// <summary>
		/// Output is enabled only once an LHS context supplied at least one variable.
		/// </summary>
		public bool Enabled
		{
			get { return assignments.LhsSet.Count > 0; }
		}

		[XmlIgnore]
		IDatumAssignmentSequence IExternalOutputDefinition.Assignments
		{
			get { return Assignments; }
		}
		[XmlIgnore]
		public DatumAssignmentSequence Assignments
		{
			get { return assignments; }
		}
		public DatumAssignmentSequence AssignmentsIO
		{
			get { return assignments; }									// Custom serialization.
			// The stored sequence is a clone, so later edits to the passed object do not reach
			// this definition.
			set { assignments = (DatumAssignmentSequence)Verify.NotNull(value).Clone(); }	// Custom serialization.
		}
		#endregion	// External Members
		#region ICloneable Members
		public object Clone()
		{
			return new ExternalOutputDefinition(this);
		}
		#endregion	// ICloneable Members
		#region Protocol
		public ExternalOutputDefinition SetLhsContext(IScriptContext context)
		{
			Throw.ForNull(context);

			this.context = context;
			// The LHS choices are rebuilt from the new context's scalars and vectors, and every
			// existing row is given the new set.
			UpdateLhsSet();

			return this;
		}
		public void SetRhsSet(DatumDescriptorSet rhsSet)
		{
			Throw.ForNull(rhsSet);
			assignments.RhsSet = rhsSet;
		}

		public void CollectRhs(DatumDescriptorSet collection)
		{
			Throw.ForNull(collection);
			// Adds each distinct RHS once, preserving first-seen order.
			for (int i = 0; i < assignments.Count; i++)
				if (false == collection.Contains(assignments[i].Rhs))
					collection.Add(assignments[i].Rhs);
		}
		#endregion	// Protocol
		#region Operations
		/// <summary>
		/// Rows run in sequence order; the first failing row throws and later rows are not
		/// assigned.
		/// </summary>
		public void Assign(IScriptContext lhsCtxt, IScriptContext rhsCtxt)
		{
			for (int i = 0; i < assignments.Count; i++)
				assignments[i].Assign(lhsCtxt, rhsCtxt);
		}
		#endregion	// Operations
		#region IPackable Members
		/// <summary>
		/// Packes myself into a <see cref="IParameterPack"/> object.
		/// </summary>
		/// <param name="package">Package to pack into.</param>
		/// <exception cref="ArgumentNullException">If argument is null.</exception>
		public void Pack(IParameterPack package)
		{
			Throw.ForNull(package);

			// Parameters are keyed by row position, which Unpack uses to pair LHS with RHS.
			for (int i = 0; i < assignments.Count; i++)
			{
				package.AddParameter(TransportTraits.Output.External.Lhs, i, assignments[i].Lhs.Name);
				package.AddParameter(TransportTraits.Output.External.Rhs, i, assignments[i].Rhs.Name);
			}
		}
		/// <summary>
		/// Unpacks myself from a specified package.
		/// Parameters in the package is searched sequentially.
		/// </summary>
		/// <param name="package">Package to unpack from.</param>
		/// <exception cref="ArgumentNullException">If argument is null.</exception>
		public void Unpack(IParameterPack package)
		{
			Throw.ForNull(package);

			// Gets output parameter list candidates.
			int[]	idxLhs = package.Parameters.IndicesOf(TransportTraits.Output.External.Lhs);

			// Searches parameter list candidates.
			DatumAssignment[]	das = new DatumAssignment[idxLhs.Length];
			for (int i = 0; i < idxLhs.Length; i++)
			{
				Parameter	p	= package.Parameters[idxLhs[i]];
				int				index	= p.Index;
				DatumAssignment	da		= new DatumAssignment();

				string	lhs	= null;
				p.GetValue(ref lhs);
				// Rows are built with empty sets, so any LHS and RHS names are accepted as-is.
				da.Lhs = new DatumDescriptor(lhs);

				// If both index-matched LHS and RHS exist, set RHS item name.
				// If RHS item name doesn't exist, leave it blank.
				if ((p = package.Parameters[TransportTraits.Output.External.Rhs, index]) != null)
				{
					string	rhs	= null;
					p.GetValue(ref rhs);
					da.Rhs = new DatumDescriptor(rhs);
				}

				das[i] = da;
			}
			// Unpacked rows do not get this sequence's LHS or RHS sets.
			assignments.ItemsIO = das;	// Custom serialization.
		}
		#endregion	// IPackable Members
		#region Private
		private void UpdateLhsSet()
		{
			DatumDescriptorSet	set = new DatumDescriptorSet();

			context.CollectScalars(set);
			context.CollectVectors(set);

			assignments.LhsSet = set;
		}
		#endregion	// Private
	}
}
