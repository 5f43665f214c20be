/*
 * Decides whether to stop by comparing one datum's current value with a fixed threshold. A factory
 * method picks one of four strict comparisons: less or greater, on the raw values or on their
 * magnitudes. Each Evaluate call looks the datum up in the supplied data and applies that
 * comparison.
 */
using System;

using Agilent.B1500.DataModels;

namespace Agilent.B1500.Test.Methods
{
	///	<summary>
	///	Stop condition, which is satisfied when the magnitude of
	/// specified datum crosses over a specified threshold.
	///	</summary>
	public class DatumStopCondition : IStopCondition
	{
		///	<summary>
		///	Relation base class.
		///	</summary>
		private abstract class Relation
		{
			public abstract bool Evaluate(double value, double threshold);
		}
		///	<summary>
		///	Class Less.
		///	</summary>
		private class Less : Relation
		{
			public override bool Evaluate(double value, double threshold)
			{
				// double.CompareTo orders NaN below every number, so a NaN value satisfies Less
				// against any non-NaN threshold, and Greater is then false.
				return value.CompareTo(threshold) < 0;
			}
		}
		///	<summary>
		///	Class Greater.
		///	</summary>
		private class Greater : Relation
		{
			public override bool Evaluate(double value, double threshold)
			{
				return value.CompareTo(threshold) > 0;
			}
		}
		///	<summary>
		///	Class AbsoluteLess.
		///	</summary>
		private class AbsoluteLess : Relation
		{
			public override bool Evaluate(double value, double threshold)
			{
				// Both sides are compared as magnitudes, so a threshold of -1.0 behaves as 1.0. A
				// value of -0.5 satisfies AbsoluteLess, and -2.0 satisfies AbsoluteGreater.
				return Math.Abs(value).CompareTo(Math.Abs(threshold)) < 0;
			}
		}
		///	<summary>
		///	Class AbsoluteGreater.
		///	</summary>
		private class AbsoluteGreater : Relation
		{
			public override bool Evaluate(double value, double threshold)
			{
				return Math.Abs(value).CompareTo(Math.Abs(threshold)) > 0;
			}
		}

		#region Private Data
	 	private	IDatumDescriptor	datum;
	 	private	double				threshold;
	 	private	Relation			relation;
		#endregion	// Private Data
		#region Factory
		public static DatumStopCondition CreateDatumLessStopCondition(IDatumDescriptor datum, IQualifiedDouble threshold)
		{
			return new DatumStopCondition(datum, threshold, new Less());
		}
		public static DatumStopCondition CreateDatumGreaterStopCondition(IDatumDescriptor datum, IQualifiedDouble threshold)
		{
			return new DatumStopCondition(datum, threshold, new Greater());
		}
		public static DatumStopCondition CreateDatumAbsoluteLessStopCondition(IDatumDescriptor datum, IQualifiedDouble threshold)
		{
			return new DatumStopCondition(datum, threshold, new AbsoluteLess());
		}
		public static DatumStopCondition CreateDatumAbsoluteGreaterStopCondition(IDatumDescriptor datum, IQualifiedDouble threshold)
		{
			return new DatumStopCondition(datum, threshold, new AbsoluteGreater());
		}
		#endregion	// Factory
		#region Construction
		private	DatumStopCondition(IDatumDescriptor datum, IQualifiedDouble threshold, Relation relation)
		{
			Throw.ForNullArgs(datum, threshold, relation);

			this.datum = datum;
			// Only the number is kept, read once here; the threshold object itself is not
			// consulted again.
			this.threshold = threshold.Value;
			this.relation = relation;
		}
		#endregion	// Construction
		#region IStopCondition Members
		public bool Evaluate(IStopConditionData data)
		{
			// The datum's value is fetched anew on every call. A value exactly equal to the
			// threshold satisfies none of the four relations.
			return IsConditionComplete(data.Lookup(datum));
		}
		#endregion	// IStopCondition Members
		#region Private
		private bool IsConditionComplete(IQualifiedDouble target)
		{
			return relation.Evaluate(target.Value, threshold);
		}
		#endregion	// Private
	}
}
