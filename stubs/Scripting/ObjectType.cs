// Stand-in for the host application's library: a script value of any other kind.
namespace Agilent.B1500.Scripting
{
	/// <summary>
	/// A script value holding any other object, such as a descriptor; it takes part in no
	/// arithmetic.
	/// </summary>
	public sealed class ObjectType : ScriptDataType
	{
		public ObjectType(object value) : base(value)
		{
		}
	}
}
