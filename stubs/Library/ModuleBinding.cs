// Stand-in for the host application's library: a reference to a library module by its id.
namespace Agilent.B1500.Library
{
	using System;

	/// <summary>
	/// Refers to a function module by id; the module is looked up in the library on each use.
	/// </summary>
	public class ModuleBinding
	{
		private Guid moduleId;

		public ModuleBinding()
		{
			moduleId = Guid.Empty;
		}

		public ModuleBinding(FunctionModule module)
		{
			if (module == null)
				throw new ArgumentNullException();
			moduleId = module.ModuleId;
		}

		public ModuleBinding(Guid moduleId)
		{
			this.moduleId = moduleId;
		}

		public Guid ModuleId
		{
			get { return moduleId; }
			set { moduleId = value; }
		}

		public bool IsBindable
		{
			get { return FunctionModule.Find(moduleId) != null; }
		}

		/// <summary>
		/// The registered module of this id; InvalidOperationException when there is none.
		/// </summary>
		public FunctionModule FunctionModule
		{
			get
			{
				FunctionModule module = FunctionModule.Find(moduleId);
				if (module == null)
					throw new InvalidOperationException("No module is registered under " + moduleId + ".");
				return module;
			}
		}
	}
}
