// Stand-in for the host application's library: the modules that its library keeps.
namespace Agilent.B1500.Library
{
	using System;
	using System.Collections.Generic;
	using Agilent.B1500.InterOpModels;
	using Agilent.B1500.Library.ServiceInterface;

	/// <summary>
	/// A module of the host's library. Each instance gets an id and registers itself, so a
	/// binding can find it again by that id. This stand-in keeps modules in memory only.
	/// </summary>
	public abstract class FunctionModule : AutoMarshalByRefObject
	{
		private static readonly Dictionary<Guid, FunctionModule> registry = new Dictionary<Guid, FunctionModule>();

		private readonly Guid moduleId;
		private ModuleProperties properties;
		private DateTime lastWriteTime;

		protected FunctionModule()
		{
			moduleId = Guid.NewGuid();
			lock (registry)
			{
				registry[moduleId] = this;
			}
		}

		public Guid ModuleId
		{
			get { return moduleId; }
		}

		public ModuleProperties Properties
		{
			get { return properties; }
		}

		public void SetProperty(ModuleProperties property)
		{
			properties |= property;
		}

		/// <summary>
		/// Stores the module: runs the save hook and stamps the write time.
		/// </summary>
		public void Save()
		{
			OnSave();
			lastWriteTime = DateTime.Now;
		}

		protected virtual void OnSave()
		{
		}

		public DateTime GetLastWriteTime()
		{
			return lastWriteTime;
		}

		/// <summary>
		/// Sizes of the files that hold the module; in memory there are none.
		/// </summary>
		public List<long> GetFileSize()
		{
			return new List<long>();
		}

		public List<long> GetChildrenFileSize()
		{
			return new List<long>();
		}

		internal static FunctionModule Find(Guid id)
		{
			FunctionModule module;
			lock (registry)
			{
				registry.TryGetValue(id, out module);
			}
			return module;
		}
	}
}
