// Stand-in for the host application's library: declares the parts of a library module.
namespace Agilent.B1500.Library
{
	using System;

	/// <summary>
	/// Names the code, data and profile parts of a function module.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false)]
	public class FunctionModuleAttribute : Attribute
	{
		private readonly Type code;
		private readonly Type data;
		private readonly Type profile;

		public FunctionModuleAttribute(Type code, Type data, Type profile)
		{
			this.code = code;
			this.data = data;
			this.profile = profile;
			ModificationControl = true;
		}

		public Type Code
		{
			get { return code; }
		}

		public Type Data
		{
			get { return data; }
		}

		public Type Profile
		{
			get { return profile; }
		}

		public bool ModificationControl { get; set; }
	}
}
