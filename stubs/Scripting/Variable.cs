// Stand-in for the host application's library: a script variable.
namespace Agilent.B1500.Scripting
{
	using System;
	using Agilent.B1500.Scripting.ServiceInterface;

	/// <summary>
	/// A named value that keeps its kind; assignment replaces the value it holds.
	/// </summary>
	public class Variable : IdentifiableScriptObject
	{
		private readonly ScriptDataType value;

		public Variable(string label, ScriptDataType value) : base(label)
		{
			if (value == null)
				throw new ArgumentNullException("value");
			this.value = value;
		}

		public ScriptDataType TypedValue
		{
			get { return value; }
		}

		/// <summary>
		/// Takes over the given value's Obj; a value of another kind throws
		/// <see cref="OperandTypeMismatchException"/>.
		/// </summary>
		public void Assign(ScriptDataType value)
		{
			if (value == null)
				throw new ArgumentNullException("value");
			if (value.GetType() != this.value.GetType())
				throw new OperandTypeMismatchException("Cannot assign a " + value.GetType().Name + " value to " + Label + ", which holds a " + this.value.GetType().Name + " value.");
			this.value.Obj = value.Obj;
		}

		public override bool IsTypedEvaluationType(Type type)
		{
			return value.GetType() == type;
		}
	}
}
