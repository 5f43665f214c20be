/*
 * Exposes a function macro as a zero-argument function implementation, rejecting any arguments or
 * argument types with FunctionSignatureMismatchException. The macro's label is parsed by the
 * context on first use, and the resulting Expression serves all later evaluations and type
 * queries.
 */
namespace Agilent.B1500.Test.Methods
{
	using System;
	using Agilent.B1500.Scripting;
	using Agilent.B1500.Scripting.ServiceInterface;
	
	public class MacroProxy : IFunctionImplementation
	{
		#region Private Fields
		IScriptContext			context;
		FunctionMacro 			macro;
		Expression				cache;
		#endregion
		
		#region Constructors
		public MacroProxy( IScriptContext context, FunctionMacro macro )
		{
			Throw.ForNullArgs( context, macro );
			this.context	= context;
			this.macro		= macro;
			cache			= null;
		}
		#endregion
		
		#region IFunctionImplementation Members
		public void TestEvaluation( Type[] types )
		{
			if( null != types && 0 < types.Length )
				throw new FunctionSignatureMismatchException();
		}

		public ScriptDataType DoTypedEvaluation( ScriptDataType[] args )
		{
			if( null != args && 0 < args.Length )
				throw new FunctionSignatureMismatchException();
			return GetCache().DoTypedEvaluation();
		}

		public Type GetTypedEvaluationType( Type[] types )
		{
			TestEvaluation( types );
			return GetCache().GetTypedEvaluationType();
		}

		public Type[] GetPossibleTypedEvaluationTypes()
		{
			return new Type[]{ GetCache().GetTypedEvaluationType() };
		}
		#endregion
		
		#region Private Methods
		/// <summary>
		/// Parses only once; later calls reuse the cached Expression even if the context changes.
		/// </summary>
		private Expression GetCache()
		{
			if( null != cache ) return cache;
			return cache = context.Parse( macro.Label );
		}
		#endregion
	}
}
