/*
 * Keeps an ordered, size-capped list of AxisDatumDefinition items that share one
 * DatumDescriptorSet and one AxisScaleSyncerSet. Items fetched or added through the
 * IAxisDatumDefinitionSequence interface are bound to the shared syncers by PresetScaleGrouping,
 * whereas the public indexer and Add return them unbound. Remove and Clear unbind items before
 * dropping them. Move rotates an item's position circularly, and Evaluate and Inspect pass through
 * to every item in list order.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

using Agilent.B1500.ObjectModels;
using Agilent.B1500.DataModels;
using Agilent.B1500.Analysis.Methods;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.Test.Methods.ServiceInterface;

namespace Agilent.B1500.Test.Methods
{
  [XmlRoot( "AxisDatumDefinitionSequence", Namespace="Agilent.B1500.Test.Methods" )]
  public class AxisDatumDefinitionSequence : VolatileObject, 
                                             IAxisDatumDefinitionSequence,
                                             IScript
  {    
    // Constructors & Destructor
    public AxisDatumDefinitionSequence()
    {
      data  = new DatumDescriptorSet();
      items = new ArrayList();      
      syncers = new AxisScaleSyncerSet();
    }
    public AxisDatumDefinitionSequence( DatumDescriptorSet data )
    {
      Throw.ForNull( data );

      this.data = data;
      items = new ArrayList();      
      syncers = new AxisScaleSyncerSet();
    }
    protected AxisDatumDefinitionSequence( AxisDatumDefinitionSequence x ) : base( x )
    {

      // The descriptor set is shared with the source, the items are deep-cloned (and so
      // ungrouped), and the syncer set is new, so grouping in the clone is separate from the
      // source's.
      data  = x.data;
      items = new ArrayList( x.CloneItems() );      
      syncers = new AxisScaleSyncerSet();
      autoScaling = x.autoScaling;
    }    
    // Properties    
    public AxisDatumDefinition[] Items
    {
      get
      {
        return (AxisDatumDefinition[])items.ToArray( typeof(AxisDatumDefinition) );
      }
      set
      {
        Throw.ForNullItem( value );
        items.Clear();
        items.AddRange( value );      
      }
    }
    public int Count
    {
      get{ return items.Count; }
    }
    public int MaxCount
    {
      get{ return MaxAxesCount; }
    }
    [XmlIgnore()]
    public DatumDescriptorSet Data
    {
      get{ return data; }
      set{
        Throw.ForNull( value );
        // Each item gets the new set through its Data setter, which swaps in the set's matching
        // entry for its datum when there is one.
        data = value;
        foreach( AxisDatumDefinition axis in items )
          axis.Data = data;
      }
    }
    public DatumDescriptor[] DatumDscrs
    {
      get{ return data.ToArray(); }
      set{
        Throw.ForNullItem( value );
        // Unlike Data, this setter leaves the items' own Data as it was.
        data = new DatumDescriptorSet( value );
      }
    }
    [XmlIgnore()]
    IAxisDatumDefinition IAxisDatumDefinitionSequence.this[int index]
    {
      get{ return this[index].PresetScaleGrouping( syncers ); }
    }
    public AxisDatumDefinition this[int index]
    {
      get{ return (AxisDatumDefinition)items[index]; }
    }
    protected int MaxAxesCount
    {
      get
      { 
        // With descriptors the cap is 8. With an empty set the cap equals the current count, so
        // Add() refuses before reaching data[0].
        return data.Count != 0 ? 
               8 : 
               items.Count;
      }
    }
    // Methods
    public override object Clone()
    {
      return new AxisDatumDefinitionSequence( this );
    }

    public int IndexOf( IAxisDatumDefinition item )
    {
      return items.IndexOf( item );
    }
    
    IAxisDatumDefinition IAxisDatumDefinitionSequence.Add()
    {
      return Add().PresetScaleGrouping(syncers);
    }
    /// <summary>
    /// New items start on the first descriptor of the shared set and are returned ungrouped.
    /// </summary>
    public AxisDatumDefinition Add()
    {
      // Validate Arguments
      if( items.Count >= MaxAxesCount )
        throw new InvalidOperationException();

      // Add     
      AxisDatumDefinition axis = new AxisDatumDefinition( data[0], data );
      items.Add( axis );
      return axis;    
    }
    
    /// <summary>
    /// The cap here is a fixed 8, whatever the descriptor set holds, and the count is checked
    /// before the null check.
    /// </summary>
    public void Add( AxisDatumDefinition item )
    {
      // Validate Arguments
      if( items.Count >= 8 )
        throw new InvalidOperationException();
      Throw.ForNull( item );
  
      // Add     
      items.Add( item );
    }
    public int Move( IAxisDatumDefinition item, int step )
    {
      int index = items.IndexOf( item );
      if( index < 0 )
        throw new ArgumentException();

      // The index wraps both ways: with 3 items, moving index 2 by +1 gives 0, and moving index 0
      // by -1 gives 2. The target is computed before removal and is always below Count, so Insert
      // accepts it.
      int newIndex = CirculateIndex( index + step );
      items.RemoveAt( index );
      items.Insert( newIndex, item );
      return newIndex;
    }
    public void Remove( IAxisDatumDefinition item )
    {
      AxisDatumDefinition def = item as AxisDatumDefinition;
      // Only AxisDatumDefinition items are ungrouped. Removing an item that is not in the list
      // changes nothing.
      if( def != null )
        def.NullifyScaleGrouping();
      items.Remove( item );
    }    
    public void Clear()
    {
      foreach( AxisDatumDefinition item in items )
       item.NullifyScaleGrouping();
      
      items.Clear();
    }
    
    public void Evaluate( IScriptContext context )
    {
      foreach( AxisDatumDefinition item in items )
        item.Evaluate( context );
    }
    public void Inspect()
    {
      foreach( AxisDatumDefinition item in items )
        item.Inspect();
    }
    
    // Private Methods
    private AxisDatumDefinition[] CloneItems()
    {
      AxisDatumDefinition[] clones = new AxisDatumDefinition[items.Count];
      for( int i = 0; i < clones.Length; i++ )
        clones[i] = (AxisDatumDefinition)(items[i] as AxisDatumDefinition).Clone();
      return clones;
    }
    private int CirculateIndex( int index )
    {
      index %= items.Count;
      // A negative remainder from C#'s % is shifted up by the count. The list must be non-empty.
      return index >= 0 ? index : items.Count + index;
    }
    // Data Members
    private DatumDescriptorSet  data;
    private ArrayList     items;      
    /// <summary>
    /// This is shared by every item bound through the interface indexer or Add().
    /// </summary>
    private AxisScaleSyncerSet  syncers;
    private bool    autoScaling;
  }
}
