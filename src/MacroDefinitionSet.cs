/*
 * Keeps an ordered list of macros and shares one function query and one variable query across all
 * of them. Only Add enforces the limit of 20. Inspect, CollectData and CollectDataReference visit
 * macros in list order. CollectDataReference registers each macro with the context as a
 * FunctionMacro right after analysing it. Clone copies the macros but not the queries, so a cloned
 * set starts with none.
 */
namespace Agilent.B1500.Test.Methods
{
	using System;
	using System.Xml.Serialization;
	using System.Collections;
	using Agilent.B1500.InterOpModels;
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Scripting;
	using Agilent.B1500.Test.Methods.ServiceInterface;

	[ XmlRoot( "MacroDefinitionSet", Namespace="Agilent.B1500.Test.Methods" ) ]
	public class MacroDefinitionSet : AutoMarshalByRefObject, IMacroDefinitionSet, ICloneable
	{
		#region Private Members
		private const int				maxCount = 20;
		private ArrayList				 		items;
		private MacroDefinition.IdentifierQuery	functionQuery;
		private MacroDefinition.IdentifierQuery variableQuery;
		#endregion
		
		#region Constructors
		public MacroDefinitionSet()
		{
			items = new ArrayList();
			functionQuery = null;
			variableQuery = null;
		}

		protected MacroDefinitionSet( MacroDefinitionSet x )
		{
			// Each macro is cloned through its own copy constructor, which also resets its
			// queries; the set's queries likewise start as null.
			items = new ArrayList( x.CloneItems() );
			functionQuery = null;
			variableQuery = null;
		}

		public object Clone()
		{
			return new MacroDefinitionSet( this );
		}
		#endregion
		
		#region Public Properties
		public MacroDefinition[] ItemsIO
		{
			get
			{
				return (MacroDefinition[]) items.ToArray( typeof(MacroDefinition) );
			}
			set
			{
				// Items are replaced in bulk without the maxCount check, so a loaded list can be
				// larger than 20. The set's queries are passed on to the new items.
				Throw.ForNullItem( value );
				items.Clear();
				items.AddRange( value );
				SetFunctionQuery( functionQuery );
				SetVariableQuery( variableQuery );
			}
		}

		public int Count
		{
			get
			{
				return items.Count;
			}
		}

		public int MaxCount
		{
			get
			{
				return maxCount;
			}
		}

		IMacroDefinition IMacroDefinitionSet.this[ int index ]
		{
			get
			{
				return this[ index ];
			}
		}

		public MacroDefinition this[ int index ]
		{
			get
			{
				return (MacroDefinition) items[ index ];
			}
		}
		#endregion
		
		#region Public Methods
		/// <summary>
		/// Returns the first macro whose datum equals the argument, or null if none matches.
		/// </summary>
		public MacroDefinition Find( IDatumDescriptor datum )
		{
			foreach( MacroDefinition macro in items )
			{
				if( macro.Datum.Equals( datum ) ) return macro;
			}

			return null;
		}

		public void SetFunctionQuery( MacroDefinition.IdentifierQuery query )
		{
			// The query is kept so that macros added or loaded later receive it; a null query
			// becomes each macro's empty-array fallback.
			functionQuery = query;
			foreach( MacroDefinition macro in items )
			{
				macro.SetFunctionQuery( functionQuery );
			}
		}

		public void SetVariableQuery( MacroDefinition.IdentifierQuery query )
		{
			variableQuery = query;
			foreach( MacroDefinition macro in items )
			{
				macro.SetVariableQuery( variableQuery );
			}
		}

		/// <summary>
		/// Checks two things in list order: each macro against its own data set, and each name
		/// against the macros before it. The checker holds descriptors rebuilt from the names only.
		/// </summary>
		public void Inspect()
		{
			DatumDescriptorSet checker = new DatumDescriptorSet();
			for( int i = 0; i < items.Count; i ++ )
			{
				MacroDefinition macro = (MacroDefinition) items[ i ];
				macro.Inspect();
				if( checker.IndexOf( macro.Datum ) >= 0 )
				{
					throw new DuplicateMacroNameException( macro.Datum.Name );
				}
				checker.Add( new DatumDescriptor( macro.Name ) );
			}
		}

		public void SetData( IDatumDescriptorSet data )
		{
			foreach( MacroDefinition macro in items )
			{
				// Every macro receives the same data set instance.
				macro.Data = data;
			}
		}

		public void CollectDataReference( IScriptContext context, DatumDescriptorSet targets, DatumDescriptorSet collection )
		{
			for( int i = 0; i < items.Count; i ++ )
			{
				MacroDefinition macro = (MacroDefinition) items[ i ];
				macro.CollectDataReference( context, targets, collection );
				context.Add( macro.ToFunctionMacro() );
			}
		}

		public void CollectData( DatumDescriptorSet collection )
		{
			for( int i = 0; i < items.Count; i ++ )
			{
				(items[ i ] as MacroDefinition).CollectData( collection );
			}
		}

		public int IndexOf( IMacroDefinition item )
		{
			return items.IndexOf( item );
		}

		IMacroDefinition IMacroDefinitionSet.Add()
		{
			return Add();
		}

		public MacroDefinition Add()
		{
			// The new macro gets the default empty-named datum and the set's current queries.
			if( items.Count >= maxCount ) throw new InvalidOperationException();
			MacroDefinition item = new MacroDefinition();
			item.SetFunctionQuery( functionQuery );
			item.SetVariableQuery( variableQuery );
			items.Add( item );
			return item;
		}

		/// <summary>
		/// Moves an item by step positions with wraparound. With 5 items, index 4 and step 1 gives
		/// 5 % 5 = 0, moving it to the front; index 0 and step -1 gives 4. An item not in the list
		/// throws ArgumentException.
		/// </summary>
		public int Move( IMacroDefinition item, int step )
		{
			int index = items.IndexOf( item );
			if( index < 0 ) throw new ArgumentException();
			int current = CirculateIndex( index + step );

			items.RemoveAt( index );
			items.Insert( current, item );
			return current;
		}

		public void Remove( IMacroDefinition item )
		{
			// Removing an item that is not in the list does nothing.
			items.Remove( item );
		}

		public void Clear()
		{
			items.Clear();
		}
		#endregion
		
		#region Private Methods
		private MacroDefinition[] CloneItems()
		{
			MacroDefinition[] shadow = new MacroDefinition[ items.Count ];

			for( int i = 0; i < shadow.Length; i ++ )
			{
				shadow[ i ] = (MacroDefinition) ( items[ i ] as MacroDefinition ).Clone();
			}

			return shadow;
		}

		/// <summary>
		/// C# % keeps the sign of the dividend, so negative results are lifted by Count: -1 with 5
		/// items becomes 4. This is only reached from Move after the item is found, so Count is at
		/// least 1.
		/// </summary>
		private int CirculateIndex( int index )
		{
			index %= items.Count;
			return ( index >= 0 ) ? index : ( items.Count + index );
		}
		#endregion
	}
}
