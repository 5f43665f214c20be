// Stand-in for the host application's library: a datum's name and unit.
namespace Agilent.B1500.DataModels
{
	using System;

	/// <summary>
	/// Names a datum and its unit; two descriptors are equal when their names are.
	/// </summary>
	[Serializable]
	public class DatumDescriptor : IDatumDescriptor, ICloneable
	{
		private string name;
		private string unitString;

		public DatumDescriptor() : this(string.Empty)
		{
		}

		public DatumDescriptor(string name) : this(name, PhysicalUnit.None)
		{
		}

		public DatumDescriptor(IDatumDescriptor x) : this(x.Name)
		{
			unitString = x.UnitString;
		}

		public DatumDescriptor(string name, PhysicalUnit unit)
		{
			this.name = (name == null) ? string.Empty : name;
			unitString = unit.ToString();
		}

		/// <summary>
		/// The label and range describe the datum for display only; this stand-in keeps the name
		/// and unit.
		/// </summary>
		public DatumDescriptor(string name, string label, PhysicalUnit unit, QualifiedDoubleRange range) : this(name, unit)
		{
		}

		public string Name
		{
			get { return name; }
			set { name = (value == null) ? string.Empty : value; }
		}

		public string UnitString
		{
			get { return unitString; }
			set { unitString = (value == null) ? string.Empty : value; }
		}

		public DatumDescriptor Clone()
		{
			return new DatumDescriptor(this);
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		public override bool Equals(object obj)
		{
			IDescriptor other = obj as IDescriptor;
			return other != null && string.Equals(name, other.Name);
		}

		public override int GetHashCode()
		{
			return name.GetHashCode();
		}

		public override string ToString()
		{
			return name;
		}
	}
}
