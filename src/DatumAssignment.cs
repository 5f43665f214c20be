/*
 * Holds one assignment from a right-hand datum to a left-hand datum and performs it between two
 * script contexts. Each side can be limited to a set of allowed descriptors. When a side's set has
 * entries, setting that side stores the set's own element at the index Verify.ContainedIn returns.
 * Otherwise any non-null descriptor is stored. Assign resolves the left name as a variable in one
 * context and evaluates the right name in the other. Lookup and type failures become exceptions
 * naming both datums.
 */
using System;

using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Scripting;
using Agilent.B1500.Scripting.Program.ServiceInterface;
using Agilent.B1500.Scripting.ServiceInterface;
using Agilent.B1500.Test.Methods.ServiceInterface;

using System.Xml.Serialization;

namespace Agilent.B1500.Test.Methods
{
	/// <summary>
	///	Datum assignment. Specifies a single datum assignment.
	/// </summary>
	[XmlRoot("DatumAssignment", Namespace = "Agilent.B1500.Test.Methods")]
	public class DatumAssignment : AutoMarshalByRefObject, IDatumAssignment, ICloneable
	{
		#region Private Data
		private	DatumDescriptor		lhs;	// Gets serialized by custom methods.
		private	DatumDescriptorSet	lhsSet;	// Does not get serialized.
		private	DatumDescriptor		rhs;	// Gets serialized by custom methods.
		private	DatumDescriptorSet	rhsSet;	// Does not get serialized.
		#endregion	// Private Data
		#region Public Constructor
		/// <summary>
		///	Default Constructor.
		/// </summary>
		public DatumAssignment() : this(new DatumDescriptor(), new DatumDescriptorSet(), new DatumDescriptor(), new DatumDescriptorSet()) {}

		public DatumAssignment(DatumDescriptor lhs) : this(lhs, new DatumDescriptorSet(), new DatumDescriptor(), new DatumDescriptorSet()) {}

		public DatumAssignment(DatumDescriptor lhs, DatumDescriptor rhs) : this(lhs, new DatumDescriptorSet(), rhs, new DatumDescriptorSet()) {}
		public DatumAssignment(DatumDescriptor lhs, DatumDescriptorSet lhsSet, DatumDescriptor rhs, DatumDescriptorSet rhsSet)
		{
			// Each of the four must be non-null; the shorter constructors fill in the missing ones
			// with new objects.
			Throw.ForNullArgs(lhs, lhsSet, rhs, rhsSet);

			this.lhs = lhs;
			this.lhsSet = lhsSet;
			this.rhs = rhs;
			this.rhsSet = rhsSet;
		}

		/// <summary>
		/// Clone uses this copy constructor; it takes the source's four field values as they are,
		/// without the null checks of the public constructor.
		/// </summary>
		protected DatumAssignment(DatumAssignment x)
		{
			lhs = x.lhs;
			lhsSet = x.lhsSet;
			rhs = x.rhs;
			rhsSet = x.rhsSet;
		}
		#endregion	// Public Constructor
		#region Public Properties
		[XmlIgnore]
		IDatumDescriptor IDatumAssignment.Lhs
		{
			get { return Lhs; }
			// The interface path checks membership even when lhsSet has no entries, unlike the
			// public Lhs setter below.
			set { Lhs = lhsSet[Verify.ContainedIn(lhsSet, value)]; }
		}
		public virtual DatumDescriptor Lhs
		{
			get { return lhs; }
			set
			{
				if (lhsSet.Count > 0)
					lhs	= lhsSet[Verify.ContainedIn(lhsSet, value)];
				else
				{
					Throw.ForNull(value);
					lhs = value;
				}
			}
		}

		[XmlIgnore]
		IDatumDescriptorSet IDatumAssignment.LhsSet
		{
			get { return LhsSet; }
		}
		[XmlIgnore]
		public DatumDescriptorSet LhsSet
		{
			get { return lhsSet; }
			set
			{
				Throw.ForNull(value);
				lhsSet = value;
			}
		}

		[XmlIgnore]
		IDatumDescriptor IDatumAssignment.Rhs
		{
			get { return Rhs; }
			set { Rhs = rhsSet[Verify.ContainedIn(rhsSet, value)]; }
		}
		public virtual DatumDescriptor Rhs
		{
			get { return rhs; }
			set
			{
				// Same rule as Lhs: while rhsSet has entries only a member is accepted, and the
				// stored object comes from the set.
				if (rhsSet.Count > 0)
					rhs	= rhsSet[Verify.ContainedIn(rhsSet, value)];
				else
				{
					Throw.ForNull(value);
					rhs = value;
				}
			}
		}

		[XmlIgnore]
		IDatumDescriptorSet IDatumAssignment.RhsSet
		{
			get { return RhsSet; }
		}
		[XmlIgnore]
		public DatumDescriptorSet RhsSet
		{
			get { return rhsSet; }
			set
			{
				Throw.ForNull(value);
				rhsSet = value;
			}
		}
		#endregion	// Public Interface
		#region ICloneable Members
		public object Clone()
		{
			return new DatumAssignment(this);
		}
		#endregion	// ICloneable Members
		#region Public Operations
		public void Assign(IScriptContext lhsCtxt, IScriptContext rhsCtxt)
		{
			Throw.ForNullArgs(lhsCtxt, rhsCtxt);
			// Nothing is assigned when either name is empty, so a pair with a blank side is
			// skipped without error.
			if (lhs.Name.Length == 0 || rhs.Name.Length == 0)
				return;

			Variable	lhsVariable	= lhsCtxt.LookUpVariable(lhs.Name);
			if (null == lhsVariable)	// Can't assign to a non-existing LHS variable.
				throw new UndefinedLhsDatumException(lhs.Name, rhs.Name);
			Assign(lhsVariable, rhsCtxt);
		}
		#endregion	// Public Operations
		#region Private
		/// <summary>
		/// The right name is evaluated in rhsCtxt. Only the two listed script exceptions are
		/// translated, and any other failure propagates unchanged.
		/// </summary>
		private void Assign(Variable lhsVariable, IScriptContext rhsCtxt)
		{
			try
			{
				lhsVariable.Assign(rhsCtxt.EvaluateAsScriptDataType(rhs.Name));
			}
			catch (UndefinedSymbolException)	// Can't find RHS variable.
			{
				throw new UndefinedRhsDatumException(lhs.Name, rhs.Name);
			}
			catch (OperandTypeMismatchException)
			{
				// Incompatible types between two datums. Can't assign RHS to LHS.
				throw new TypeMismatchingDatumAssignmentException(lhs.Name, rhs.Name);
			}
		}
		#endregion	// Private
	}
}
