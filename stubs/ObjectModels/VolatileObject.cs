// Stand-in for the host application's library: the base of its cloneable model objects.
namespace Agilent.B1500.ObjectModels
{
	using System;

	/// <summary>
	/// A model object that is copied by value through Clone.
	/// </summary>
	[Serializable]
	public abstract class VolatileObject : ICloneable
	{
		protected VolatileObject() { }

		protected VolatileObject(VolatileObject x) { }

		public abstract object Clone();
	}
}
