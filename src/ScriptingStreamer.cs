using System;

using Agilent.B1500.DataModels;
using Agilent.B1500.Scripting;

namespace Agilent.B1500.Test.Methods
{
	/// <summary>
	/// Response stream message container, which consists of latest N signals and an object of response definition.
	/// </summary>
	public abstract class ScriptingStreamer
	{
		#region Private Data
		protected readonly	int					rank;
		protected readonly	int					bound;
		protected			int					pivot;
		protected readonly	VectorDataType		vector;
		#endregion	// Private Data
		#region Construction
		/// <summary>
		/// Sets attached response stream and the filter.
		/// </summary>
		/// <param name="attachee">Attached Stream Message Object.</param>
		/// <param name="rank">Filter</param>
		protected ScriptingStreamer(int rank, VectorDataType attachee)
		{
			if (rank < 0)
				throw new ArgumentException();
			Throw.ForNull(attachee);

			this.rank = rank;
			// The window holds bound+1 = 2*rank+1 entries; rank 0 gives a single entry with no
			// delay.
			this.bound = rank * 2;
			// -1 means no input yet; the first Shift(value) moves it to 0.
			this.pivot = -1;	// Reactivate.
			this.vector = attachee;
			((ScriptDataType)vector).Obj = CreateVector(bound + 1);
		}
		#endregion	// Construction
		#region Public Members
		public int Rank
		{
			get { return rank; }
		}
		#endregion	// Public Members
		#region Public Operations
		/// <summary>
		/// Results are reseted.
		/// </summary>
		public virtual void Reset()
		{
			pivot = -1;
		}
		/// <summary>
		/// Evaluates signal queue each time an input arrived.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		public abstract IQualifiedDouble Shift(IQualifiedDouble value);
		/// <summary>
		/// Shifts the response timely during a start delay or outputs the response.
		/// </summary>
		/// <returns>Response signal.</returns>
		public abstract IQualifiedDouble Shift();
		#endregion	// Public Operations
		#region Protected Members
		protected IQualifiedDouble[] Values
		{
			// Reads the first vector of the attached collection; the array is shared, not copied.
			get { return (((ScriptDataType)this.vector).Obj as QualifiedDoubleVectorCollection)[0]; }
		}
		#endregion	// Protected Members
		#region Protected Operations
		protected static IQualifiedDouble[] CreateValues(int length)
		{
			// Every slot holds the same NaN instance.
			return CreateValues(length, new QualifiedDouble(Double.NaN));
		}
		protected static IQualifiedDouble[] CreateValues(int length, IQualifiedDouble value)
		{
			IQualifiedDouble[]	values	= new IQualifiedDouble[length];
			for (int i = 0; i < values.Length; i++)
				values[i] = value;

			return values;
		}
		protected static QualifiedDoubleVectorCollection CreateVector(int length)
		{
			IQualifiedDouble[][]	values	= new IQualifiedDouble[1][];
			values[0] = CreateValues(length);

			return new QualifiedDoubleVectorCollection(values);
		}
		#endregion	// Protected Operations
	}
}
