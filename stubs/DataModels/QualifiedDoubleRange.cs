// Stand-in for the host application's library: a range between two qualified numbers.
namespace Agilent.B1500.DataModels
{
	using System;

	/// <summary>
	/// A minimum and a maximum value.
	/// </summary>
	[Serializable]
	public class QualifiedDoubleRange
	{
		private IQualifiedDouble minValue;
		private IQualifiedDouble maxValue;

		public QualifiedDoubleRange(IQualifiedDouble minValue, IQualifiedDouble maxValue)
		{
			if (minValue == null || maxValue == null)
				throw new ArgumentNullException();
			this.minValue = minValue;
			this.maxValue = maxValue;
		}

		public IQualifiedDouble MinValue
		{
			get { return minValue; }
		}

		public IQualifiedDouble MaxValue
		{
			get { return maxValue; }
		}
	}
}
