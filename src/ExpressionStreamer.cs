using System;

using Agilent.B1500.DataModels;
using Agilent.B1500.Scripting;
using Agilent.B1500.Test.Methods.ServiceInterface;

namespace Agilent.B1500.Test.Methods
{
	/// <summary>
	/// Responsible for calculation responses for an expression.
	/// </summary>
	public class ExpressionStreamer : ScriptingStreamer
	{
		#region Private Data
		private	IQualifiedDouble[]	buffer;		// Base element of response stream.
		private	Expression			expression;	// The expression to evaluate.
		#endregion	// Private Data
		#region Construction
		/// <summary>
		/// Sets elements responsible for calculating a response stream.
		/// </summary>
		/// <param name="rank">Filter degree. (Not any index to take a stage.)</param>
		/// <param name="attachee">Attached buffer.</param>
		/// <param name="expression">The expression to evaluate.</param>
		public ExpressionStreamer(int rank, VectorDataType attachee, Expression expression) : base(rank, attachee)
		{
			Throw.ForNullArgs(expression);	// Can't load a null pointer.

			this.buffer = null;
			this.expression = expression;
		}
		#endregion	// Construction
		#region ScriptingStreamer Implementation
		/// <summary>
		/// All elements are reset. 
		/// </summary>
		public override void Reset()
		{
			base.Reset();
			this.buffer = null;
		}
		/// <summary>
		/// Evaluates signals response each time an input arrived.
		/// </summary>
		/// <param name="value">The response (unused).</param>
		/// <returns>Response signal.</returns>
		public override IQualifiedDouble Shift(IQualifiedDouble value)
		{
			// pivot starts at -1 and saturates at bound (2*rank); output begins only once bound+1
			// inputs have arrived.
			pivot = ( ++pivot ) < bound ? pivot : bound;	// [accumulate shifts - 1]

			// If still has no output, just shifts counter.
			if (pivot < bound)
				return new QualifiedDouble(Double.NaN);

			// If has got at least 1 output, shift the response and output.
			if (buffer == null)
			{
				// The buffer aliases the attached vector, so writes here are visible through the
				// script variable.
				buffer = Values;
				IQualifiedDouble[]	temp = Evaluate();
				for (int i = 0; i < buffer.Length && i < temp.Length; i++)
					buffer[i] = temp[i];
			}
			else
			{
				// Drops the oldest entry; then only entries from rank onward are refreshed from
				// the new evaluation, older ones keep their earlier results.
				for (int i = 0; i < bound; i++)
					buffer[i] = buffer[i + 1];
				IQualifiedDouble[]	temp = Evaluate();
				for (int i = rank; i < buffer.Length && i < temp.Length; i++)
					buffer[i] = temp[i];
			}
			// Discard the outdated response and shift.
			return buffer[0];	// This have to be the freshest one.
		}

		/// <summary>
		/// Shifts the response timely during a start delay or outputs the response.
		/// </summary>
		/// <returns>Response signal.</returns>
		public override IQualifiedDouble Shift()
		{
			// Have got no output.
			if (buffer == null)
				return new QualifiedDouble(Double.NaN);

			// Have got at least 1 output, but haven't reached settings.
			if (pivot >= bound)
				return ShiftAndOutput();

			// Arrived at the required number of the response and output.
			return OutputAndShift();
		}
		#endregion	// ScriptingStreamer Implementation
		#region Private
		private IQualifiedDouble[] Evaluate()
		{
			object	value = expression.DoEvaluation();
			IQualifiedDoubleVectorCollection	vector	= value as IQualifiedDoubleVectorCollection;
			if (vector != null)
				return vector[0];
			IQualifiedDouble	scalar	= value as IQualifiedDouble;
			// A scalar result is repeated to fill the whole window of bound+1 entries.
			if (scalar != null)
				return CreateValues(bound + 1, scalar);
			throw new NonNumericScriptException(expression.ToString());		
		}
		private IQualifiedDouble ShiftAndOutput()
		{
			// Discard the outdated response and shift.
			for (int i = 0; i < bound; i++)
				buffer[i] = buffer[i + 1];
			return buffer[0];	// This have to be the freshest one.
		}
		private IQualifiedDouble OutputAndShift()
		{
			try
			{
				// The finally block shifts after the return value is taken, so the caller gets the
				// entry that was at index 0 before the shift.
				return buffer[0];
			}
			finally
			{
				for (int i = 0; i < bound; i++)
					buffer[i] = buffer[i + 1];
			}
		}
		#endregion	// Private
	}
}
