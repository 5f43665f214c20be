/*
 * Defines a user macro as a named datum plus procedure text, with checks for bad names, duplicates
 * and self-reference. The constructors and DatumIO setter validate names through Verify.
 * CollectDataReference analyses the procedure in a script context and merges the data it
 * references into a shared collection. ToFunctionMacro produces the form that gets registered with
 * the context. The identifier queries default to an empty-array fallback, so Query methods can
 * invoke them without null checks.
 */
namespace Agilent.B1500.Test.Methods
{
	using System;
	using System.Xml.Serialization;
	using Agilent.B1500.InterOpModels;
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Scripting;
	using Agilent.B1500.Scripting.ServiceInterface;
	using Agilent.B1500.Test.Methods.ServiceInterface;

	[ XmlRoot( "MacroDefinition", Namespace="Agilent.B1500.Test.Methods" ) ]
	public class MacroDefinition : AutoMarshalByRefObject, IMacroDefinition, ICloneable
	{
		public delegate string[] IdentifierQuery();

		#region Private Fields
		private DatumDescriptor		datum;
		private string			procedure;
		private IDatumDescriptorSet	data;
		private IdentifierQuery		functionQuery;
		private IdentifierQuery		variableQuery;
		#endregion
		
		#region Constructors
		public MacroDefinition() : this( CreateDefaultDatumDescriptor(), null )
		{
		}

		public MacroDefinition( DatumDescriptor datum, string procedure )
		{
			Throw.ForNull( datum );

			// Here the trimmed result of Verify is discarded, so an invalid name throws but a
			// valid name is stored untrimmed.
			Verify( datum.Name );
			this.datum		= datum;
			this.procedure	= ( null != procedure ) ? procedure : string.Empty;
			data			= new DatumDescriptorSet();
			functionQuery	= new IdentifierQuery( Fallback );
			variableQuery	= new IdentifierQuery( Fallback );
		}

		/// <summary>
		/// Only the datum and procedure are copied. The clone starts with an empty data set and
		/// fallback queries, so its owner must reassign those.
		/// </summary>
		protected MacroDefinition( MacroDefinition x )
		{
			datum		= x.datum.Clone();
			procedure	= x.procedure;
			data		= new DatumDescriptorSet();
			functionQuery	= new IdentifierQuery( Fallback );
			variableQuery	= new IdentifierQuery( Fallback );
		}

		public object Clone()
		{
			return new MacroDefinition( this );
		}
		#endregion
		
		#region Public Properties
		public DatumDescriptor DatumIO
		{
			get
			{
				return datum;
			}
			set
			{
				Throw.ForNull( value );
				Verify( value.Name );
				// A clone is stored rather than the caller's reference.
				datum = value.Clone();
			}
		}

		[ XmlIgnore ]
		public IDatumDescriptor Datum
		{
			get
			{
				return datum;
			}
		}

		[ XmlIgnore ]
		public string Name
		{
			get
			{
				return datum.Name;
			}
			set
			{
				// Stores the trimmed name; null or whitespace becomes an empty string without
				// raising an error.
				datum.Name = Verify( value );
			}
		}

		[ XmlIgnore ]
		public string Unit
		{
			get
			{
				return datum.UnitString;
			}
			set
			{
				datum.UnitString = value;
			}
		}

		public string Procedure
		{
			get
			{
				return procedure;
			}
			set
			{
				procedure = ( null != value ) ? value : string.Empty;
			}
		}

		[ XmlIgnore ]
		public IDatumDescriptorSet Data
		{
			get
			{
				return data;
			}
			set
			{
				Throw.ForNull( value );
				data = value;
			}
		}
		#endregion
		
		#region Public Methods
		public void SetFunctionQuery( IdentifierQuery query )
		{
			// A null query is replaced by Fallback, so QueryFunctions returns an empty array
			// instead of failing.
			functionQuery = ( null != query ) ? query : new IdentifierQuery( Fallback );
		}

		public string[] QueryFunctions()
		{
			return functionQuery();
		}

		public void SetVariableQuery( IdentifierQuery query )
		{
			variableQuery = ( null != query ) ? query : new IdentifierQuery( Fallback );
		}

		public string[] QueryVariables()
		{
			return variableQuery();
		}

		public void Inspect()
		{
			// Throws when the assigned data set already contains this macro's datum, meaning the
			// macro name collides with existing data.
			if( 0 <= data.IndexOf( datum ) )
			{
				throw new DuplicateMacroNameException( datum.Name );
			}
		}

		public void CollectDataReference( IScriptContext context, DatumDescriptorSet targets, DatumDescriptorSet collection )
		{
			Throw.ForNullArgs( context, targets, collection );
			// Works on a clone so the caller's targets stay unchanged. The macro's own datum is
			// added so that a reference to it inside the procedure shows up in partial.
			DatumDescriptorSet	clone = targets.Clone();
			if( clone.IndexOf( datum ) < 0 )
			{
				clone.Add( datum );
			}
			else
			{
				throw new DuplicateMacroNameException( datum.Name );
			}

			DatumDescriptorSet partial = new DatumDescriptorSet();
			try
			{
				context.AnalyzeReference( procedure, clone, partial );
			}
			catch( Agilent.B1500.Nls.NlsException ex )
			{
				throw new InvalidMacroProcedureException( datum.Name, procedure, ex );
			}

			// If the procedure's references include the macro itself, the macro refers to its own
			// result, which is rejected.
			if( partial.IndexOf( datum ) >= 0 )
			{
				throw new RecursiveMacroProcedureException( datum.Name, procedure );
			}

			// Referenced data are merged into collection without duplicates, keeping first-seen
			// order.
			for( int i = 0; i < partial.Count; i ++ )
			{
				DatumDescriptor item = partial[ i ];
				if( 0 > collection.IndexOf( item ) )
				{
					collection.Add( item );
				}
			}
		}

		public void CollectData( DatumDescriptorSet collection )
		{
			Throw.ForNull( collection );

			// A second macro with the same datum already in collection is rejected here rather
			// than silently merged.
			if( 0 <= collection.IndexOf( datum ) )
			{
				throw new DuplicateMacroNameException( datum.Name );
			}

			collection.Add( datum );
		}

		public FunctionMacro ToFunctionMacro()
		{
			return new FunctionMacro( datum.Name, procedure );
		}
		#endregion
		
		#region Private Static Methods
		private static string Verify( string symbol )
		{
			// Null or whitespace-only input returns an empty string without the label check. Input
			// " x " is trimmed to "x" and then checked.
			if( null == symbol || 0 == ( symbol = symbol.Trim() ).Length )
			{
				return string.Empty;
			}

			try
			{
				IdentifiableScriptObject.AssertLabelAsUserDefinedObject( symbol );
			}
			catch( InvalidLabelAsUserDefinedObjectException ex )
			{
				throw new InvalidMacroNameException( symbol, ex );
			}

			return symbol;
		}

		private static string[] Fallback()
		{
			return new string[ 0 ];
		}

		private static DatumDescriptor CreateDefaultDatumDescriptor()
		{
			// The default datum has an empty name, no physical unit and a range of 0 to 1.
			return new DatumDescriptor
			(
				string.Empty, string.Empty, PhysicalUnit.None, new QualifiedDoubleRange
				(
					new QualifiedDouble( 0 ), new QualifiedDouble( 1 )
				)
			);
		}
		#endregion
	}
}
