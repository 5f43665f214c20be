// Stand-in for the host application's library: a value handled by the script engine.
namespace Agilent.B1500.Scripting
{
	/// <summary>
	/// A script value; the subclass tells its kind, Obj holds the value itself.
	/// </summary>
	public abstract class ScriptDataType
	{
		private object obj;

		protected ScriptDataType(object obj)
		{
			this.obj = obj;
		}

		public object Obj
		{
			get { return obj; }
			set { obj = value; }
		}
	}
}
