namespace Agilent.B1500.Test.Methods
{
	using System.Collections;

	/// <summary>
	/// Implements behaviors as a group of stop conditions.
	/// </summary>
	public class StopConditionGroup : IStopCondition
	{
		private IStopCondition condition;
		private ArrayList conditions;

		/// <summary>
		/// Initializes a new instance of the <c>StopConditionGroup</c> class.
		/// </summary>
		/// <param name="condition">Encapsulated stop condition.</param>
		public StopConditionGroup(IStopCondition condition)
		{
			Throw.ForNull(condition);
			this.condition = condition;
			this.conditions = new ArrayList();
		}

		/// <summary>
		/// Add a stop condition.
		/// </summary>
		/// <param name="condition">Stop condition to be added.</param>
		public void Add(IStopCondition condition)
		{
			Throw.ForNull(condition);
			this.conditions.Add(condition);
		}

		/// <summary>
		/// Evaluate all the conditions.
		/// </summary>
		/// <param name="data">Data to be used for the evaluation.</param>
		/// <returns>Value indicating whether all the conditions are met.</returns>
		public bool Evaluate(IStopConditionData data)
		{
			Throw.ForNull(data);
			if (!this.condition.Evaluate(data))
			{
				return false;
			}
			return this.EvaluateConditions(data);
		}

		private bool EvaluateConditions(IStopConditionData data)
		{
			bool anyUnmet = false;
			foreach (IStopCondition condition in this.conditions)
			{
				if (!condition.Evaluate(data))
				{
					anyUnmet = true;
				}
			}
			return !anyUnmet;
		}
	}
}
