namespace Agilent.B1500.Test.Methods
{
	/// <summary>
	/// Stop condition which falses everytimes evaluated.
	/// </summary>
	public class FalseStopCondition : IStopCondition
	{
		#region Construction
		/// <summary>
		/// Falses all stop conditions.
		/// </summary>
		public FalseStopCondition()
		{
		}
		#endregion	// Construction
		#region IStopCondition Members
		/// <summary>
		/// Evaluates all stop conditions are false
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public bool Evaluate(IStopConditionData data)
		{
			// Used where a sweep must never stop early.
			return false;
		}
		#endregion	// IStopCondition Members
	}
}
