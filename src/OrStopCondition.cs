/*
 * Combines two stop conditions so that the result is true when either one evaluates true.
 */
using Agilent.B1500.Nls;

namespace Agilent.B1500.Test.Methods
{
	/// <summary>
	/// OR algorithm for stop condition.
	/// </summary>
	public class OrStopCondition : IStopCondition
	{
		#region Construction
		public OrStopCondition(IStopCondition lhs, IStopCondition rhs)
		{
			Throw.ForNullArgs(lhs, rhs);
			this.lhs = lhs;
			this.rhs = rhs;
		}
		#endregion Construction

		#region IStopCondition
		public bool Evaluate(IStopConditionData data)
		{
			// The || short-circuits: when lhs returns true, rhs is not evaluated for that data.
			return (lhs.Evaluate(data) || rhs.Evaluate(data));
		}
		#endregion IStopCondition

		#region Data
		private IStopCondition lhs;
		private IStopCondition rhs;
		#endregion Data
	}
}
