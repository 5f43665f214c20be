// Stand-in for the host application's library: objects handed to the host across application domains.
namespace Agilent.B1500.InterOpModels
{
	using System;

	/// <summary>
	/// A marshal-by-reference object whose lease never expires.
	/// </summary>
	[Serializable]
	public class AutoMarshalByRefObject : MarshalByRefObject
	{
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
