// Stand-in for the host application's library: a script constant.
namespace Agilent.B1500.Scripting
{
	using System;

	/// <summary>
	/// A named value that scripts can read but not assign.
	/// </summary>
	public class Constant : IdentifiableScriptObject
	{
		private readonly ScriptDataType value;

		public Constant(string label, ScriptDataType value) : base(label)
		{
			if (value == null)
				throw new ArgumentNullException("value");
			this.value = value;
		}

		public ScriptDataType TypedValue
		{
			get { return value; }
		}

		public override bool IsTypedEvaluationType(Type type)
		{
			return value.GetType() == type;
		}
	}
}
