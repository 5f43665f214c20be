/*
 * Signals a stop when the value the stop-condition data hold for the given datum is NaN.
 */
namespace Agilent.B1500.Test.Methods
{
	using Agilent.B1500.DataModels;

	public class NanStopCondition : IStopCondition
	{
		#region Private Members
		IDatumDescriptor	datum;
		#endregion
		
		#region Constructors
		public NanStopCondition( IDatumDescriptor datum )
		{
			Throw.ForNull( datum );
			this.datum = datum;
		}
		#endregion
		
		#region Public Methods
		public bool Evaluate( IStopConditionData data )
		{
			return double.IsNaN( data.Lookup( datum ).Value );
		}
		#endregion
	}
}
