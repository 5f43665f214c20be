// Stand-in for the host application's library: a scale name that names no known scale.
namespace Agilent.B1500.Analysis.Methods.ServiceInterface
{
	using System;
	using System.Collections.Generic;
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Nls;

	/// <summary>
	/// Thrown when an axis scale is given by a name that is none of the options.
	/// </summary>
	[Serializable]
	public class AxisScaleOutOfOptionsException : NlsException
	{
		public AxisScaleOutOfOptionsException(string scale, IDescriptorSet options)
			: base(string.Format("The axis scale '{0}' is none of: {1}.", scale, ListNames(options)))
		{
		}

		private static string ListNames(IDescriptorSet options)
		{
			List<string> names = new List<string>();
			foreach (IDescriptor option in options)
				names.Add(option.Name);
			return string.Join(", ", names.ToArray());
		}
	}
}
