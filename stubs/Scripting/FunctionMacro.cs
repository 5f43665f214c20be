// Stand-in for the host application's library: a named script formula.
namespace Agilent.B1500.Scripting
{
	using System;
	using Agilent.B1500.Nls;

	/// <summary>
	/// A named procedure text; an expression using the label evaluates the procedure in the pool
	/// where the label was found.
	/// </summary>
	public class FunctionMacro : IdentifiableScriptObject, IFunction
	{
		private readonly string procedure;
		private IdentifiableScriptObjectPool scope;

		public FunctionMacro(string label, string procedure) : base(label)
		{
			if (procedure == null)
				throw new ArgumentNullException("procedure");
			this.procedure = procedure;
		}

		internal string Procedure
		{
			get { return procedure; }
		}

		/// <summary>
		/// The pool the macro was last added to.
		/// </summary>
		internal IdentifiableScriptObjectPool Scope
		{
			set { scope = value; }
		}

		/// <summary>
		/// The procedure's type in the pool the macro was last added to; false before it is added
		/// or when the procedure cannot be typed there.
		/// </summary>
		public override bool IsTypedEvaluationType(Type type)
		{
			if (scope == null)
				return false;
			try
			{
				return new ExpressionParser().Parse(procedure, scope).GetTypedEvaluationType() == type;
			}
			catch (NlsException)
			{
				return false;
			}
		}
	}
}
