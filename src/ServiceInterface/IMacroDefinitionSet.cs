namespace Agilent.B1500.Test.Methods.ServiceInterface
{
	/// <summary>
	/// The macros of a test setup, in order.
	/// </summary>
	public interface IMacroDefinitionSet
	{
		/// <summary>
		/// Macro at the given index.
		/// </summary>
		IMacroDefinition this[int index] { get; }

		/// <summary>
		/// Adds an empty macro.
		/// </summary>
		IMacroDefinition Add();

		int Count { get; }

		int MaxCount { get; }

		int IndexOf(IMacroDefinition item);

		/// <summary>
		/// Moves the item by step places, wrapping around the ends; returns its new index.
		/// </summary>
		int Move(IMacroDefinition item, int step);

		void Remove(IMacroDefinition item);

		void Clear();
	}
}
