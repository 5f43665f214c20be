// Stand-in for the host application's library: finds a descriptor by name.
namespace Agilent.B1500.DataModels
{
	/// <summary>
	/// Looks a descriptor up by name in a set.
	/// </summary>
	public static class DescriptorFinder
	{
		public static IDescriptor Find(string name, IDescriptorSet set)
		{
			if (name == null || set == null)
				return null;
			foreach (IDescriptor item in set)
			{
				if (item.Name == name)
					return item;
			}
			return null;
		}
	}
}
