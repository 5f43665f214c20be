/*
 * Shifts values through the Values buffer inherited from ScriptingStreamer, using the base's pivot
 * and bound. Adding a value fills the next slot until pivot reaches bound; after that it drops the
 * head and appends at bound. Shift without a value only moves the contents down by one.
 */
namespace Agilent.B1500.Test.Methods
{
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Scripting;

	public class ImmediateStreamer : ScriptingStreamer
	{
		#region Private Members
		readonly IQualifiedDouble[]	buffer;
		#endregion
		
		#region Constructors
		public ImmediateStreamer( int rank, VectorDataType attachee ) : base( rank, attachee )
		{
			buffer = Values;
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// Returns buffer[0] after the insert, which is the oldest value still held.
		/// </summary>
		public override IQualifiedDouble Shift( IQualifiedDouble value )
		{
			if( pivot < bound )
			{
				pivot ++;
			}
			else
			{
				for( int i = 0; i < bound; i ++ )
				{
					buffer[ i ] = buffer[ i + 1 ];
				}
			}

			buffer[ pivot ] = value;
			return buffer[ 0 ];
		}

		public override IQualifiedDouble Shift()
		{
			// When the buffer is full, the shift happens before the read, so the new head is
			// returned. Otherwise the current head is returned and the contents then move down.
			return ( pivot >= bound ) ? ShiftAndOutput() : OutputAndShift();
		}

		private IQualifiedDouble ShiftAndOutput()
		{
			for( int i = 0; i < bound; i ++ ) buffer[ i ] = buffer[ i + 1 ];
			return buffer[ 0 ];
		}
		private IQualifiedDouble OutputAndShift()
		{
			try
			{
				return buffer[ 0 ];
			}
			finally
			{
				for( int i = 0; i < bound; i ++ ) buffer[ i ] = buffer[ i + 1 ];
			}
		}
		#endregion
	}
}
