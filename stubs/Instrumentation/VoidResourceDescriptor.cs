// Stand-in for the host application's library: a resource known only by its name.
namespace Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface
{
	using System;

	/// <summary>
	/// A resource descriptor that carries only a name; two are equal when their names are.
	/// </summary>
	[Serializable]
	public class VoidResourceDescriptor : IResourceDescriptor, ICloneable
	{
		private readonly string name;

		public VoidResourceDescriptor(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}

		public object Clone()
		{
			return new VoidResourceDescriptor(name);
		}

		public override bool Equals(object obj)
		{
			IResourceDescriptor other = obj as IResourceDescriptor;
			return other != null && string.Equals(name, other.Name);
		}

		public override int GetHashCode()
		{
			return (name == null) ? 0 : name.GetHashCode();
		}

		public override string ToString()
		{
			return name;
		}
	}
}
