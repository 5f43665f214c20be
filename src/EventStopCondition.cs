namespace Agilent.B1500.Test.Methods
{
	/// <summary>
	/// Is satisfied at a specified event.
	/// </summary>
	public class EventStopCondition : IStopCondition
	{
		private	int	threshold;	// Target event.
		private	int	count;		// Pass-by event counter.

		#region Construction
		/// <summary>
		/// Sets the specified event as the target.
		/// </summary>
		/// <param name="threshold"></param>
		public EventStopCondition(int threshold)
		{
			this.threshold = threshold;
			this.count = 0;
		}
		#endregion	// Construction
		#region IStopCondition Members
		/// <summary>
		/// Evaluates if the target event has been arrived.
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public bool Evaluate(IStopConditionData data)
		{
			// If the target event has not been arrived.
			if (( ++count ) < threshold)
				return false;
			// If arrived.
			return true;
		}
		#endregion	// IStopCondition Members
	}
}
