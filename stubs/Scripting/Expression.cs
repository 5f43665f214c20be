// Stand-in for the host application's library: a parsed script expression.
namespace Agilent.B1500.Scripting
{
	using System;

	/// <summary>
	/// A parsed expression. Names were resolved when it was parsed; values are read each time it
	/// is evaluated.
	/// </summary>
	public abstract class Expression
	{
		private string text = string.Empty;

		internal Expression()
		{
		}

		/// <summary>
		/// The Obj of the result.
		/// </summary>
		public object DoEvaluation()
		{
			return DoTypedEvaluation().Obj;
		}

		public abstract ScriptDataType DoTypedEvaluation();

		/// <summary>
		/// The <see cref="ScriptDataType"/> subclass of the result, found without evaluating.
		/// </summary>
		public abstract Type GetTypedEvaluationType();

		/// <summary>
		/// Tells whether the expression itself names the object.
		/// </summary>
		public abstract bool Contains(IdentifiableScriptObject obj);

		/// <summary>
		/// The source text.
		/// </summary>
		public override string ToString()
		{
			return text;
		}

		internal Expression WithText(string text)
		{
			this.text = text;
			return this;
		}
	}
}
