/*
 * Wraps a fixed NumericType so it can stand where a function implementation is expected. It
 * accepts only a call with no arguments and yields the wrapped value for that call.
 */
using System;
using Agilent.B1500.Nls;
using Agilent.B1500.Scripting;
using Agilent.B1500.Scripting.ServiceInterface;

namespace Agilent.B1500.Test.Methods
{
	/// <summary>
	/// Scalar proxy that pretends a function macro object.
	/// </summary>
	public class ScalarProxy : IFunctionImplementation
	{
		#region Construction
		public ScalarProxy(NumericType value)
		{
			Throw.ForNull(value);
			this.value = value;
		}
		#endregion Construction

		#region IFunctionImplementation
		public void TestEvaluation(Type[] types)
		{
			// Null and empty type arrays both mean a bare reference with no arguments; any
			// argument makes the signature mismatch. DoTypedEvaluation applies the same rule.
			if (types == null || types.Length == 0)
			{
				// OK. "var" alone.
				return;
			}
			throw new FunctionSignatureMismatchException();
		}

		public ScriptDataType DoTypedEvaluation(ScriptDataType[] args)
		{
			if (!(args == null || args.Length == 0))
			{
				throw new FunctionSignatureMismatchException();
			}
			return value;
		}

		public Type GetTypedEvaluationType(Type[] types)
		{
			// Validates exactly as TestEvaluation does before reporting NumericType.
			TestEvaluation(types);
			return typeof(NumericType);
		}

		public Type[] GetPossibleTypedEvaluationTypes()
		{
			return new Type[] { typeof(NumericType) };
		}
		#endregion IFunctionImplementation

		#region Data
		private NumericType value;
		#endregion Data
	}
}
