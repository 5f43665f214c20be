// Stand-in for the host application's library: the samples of a data vector.
namespace Agilent.B1500.Transport
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;

	/// <summary>
	/// A read-only view of a data vector's samples.
	/// </summary>
	[Serializable]
	public class DataReadOnlyCollection : ReadOnlyCollection<Data>
	{
		internal DataReadOnlyCollection(IList<Data> items)
			: base(items)
		{
		}
	}
}
