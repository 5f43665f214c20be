using System.Collections;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Repetition count of each pattern column, from 1 to 1048576.
	/// </summary>
	public interface IAlwgPatternRepetitionList : ICollection
	{
		/// <summary>
		/// Repetition count of the given column.
		/// </summary>
		int this[int index] { get; set; }

		/// <summary>
		/// Adds a column's count and returns its index.
		/// </summary>
		int Add(int repetition);

		/// <summary>
		/// Removes the count at the given index.
		/// </summary>
		void RemoveAt(int index);

		/// <summary>
		/// Moves a count to another index.
		/// </summary>
		void MoveTo(int index, int newIndex);
	}
}
