using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// Pattern sequences of all channels, with one repetition count per column.
	/// </summary>
	public interface IAlwgPatternSequenceList
	{
		/// <summary>
		/// Repetition count of each column.
		/// </summary>
		IAlwgPatternRepetitionList RepetitionList { get; }

		/// <summary>
		/// Pattern filling unassigned cells.
		/// </summary>
		IAlwgPattern DefaultPattern { get; }

		/// <summary>
		/// Number of columns.
		/// </summary>
		int SequenceLength { get; }

		/// <summary>
		/// Number of channels.
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Sequence at the given index.
		/// </summary>
		IAlwgPatternSequence this[int index] { get; }

		/// <summary>
		/// Sequence of the given channel.
		/// </summary>
		IAlwgPatternSequence this[IResourceDescriptor channel] { get; }

		/// <summary>
		/// Adds a channel filled with the default pattern.
		/// </summary>
		void Add(IResourceDescriptor channel);

		/// <summary>
		/// Tells whether the channel has a sequence.
		/// </summary>
		bool Contains(IResourceDescriptor channel);

		/// <summary>
		/// Index of the sequence of the channel, or -1.
		/// </summary>
		int IndexOf(IResourceDescriptor channel);

		/// <summary>
		/// Moves a sequence to another index.
		/// </summary>
		void MoveTo(int oldIndex, int newIndex);

		/// <summary>
		/// Removes the sequence at the given index.
		/// </summary>
		void RemoveAt(int index);

		/// <summary>
		/// Gives a sequence another channel.
		/// </summary>
		void Rename(IResourceDescriptor oldChannel, IResourceDescriptor newChannel);

		/// <summary>
		/// Adds a column with the given repetition count.
		/// </summary>
		void AddColumn(int repetition);

		/// <summary>
		/// Removes the column at the given index.
		/// </summary>
		void RemoveColumnAt(int index);

		/// <summary>
		/// Moves a column to another index.
		/// </summary>
		void MoveColumnTo(int oldIndex, int newIndex);
	}
}
