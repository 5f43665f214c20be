// Stand-in for the host application's library: the scale types a plot axis can take.
namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	using System.Collections;
	using Agilent.B1500.DataModels;

	/// <summary>
	/// The linear and log scales, in that order.
	/// </summary>
	public class ScaleTypeSet : IDescriptorSet
	{
		private static readonly ScaleDescriptorBase[] items = { ScaleDescriptorBase.Linear, ScaleDescriptorBase.Log };

		/// <summary>
		/// The scale of that name, or null.
		/// </summary>
		public static ScaleDescriptorBase Find(string name)
		{
			return (ScaleDescriptorBase)DescriptorFinder.Find(name, new ScaleTypeSet());
		}

		public int Count
		{
			get { return items.Length; }
		}

		public int IndexOf(IDescriptor item)
		{
			for (int i = 0; i < items.Length; i++)
			{
				if (item != null && items[i].Name == item.Name)
					return i;
			}
			return -1;
		}

		public bool Contains(IDescriptor item)
		{
			return IndexOf(item) >= 0;
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
