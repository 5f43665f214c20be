/*
 * Keeps up to MaxPivotsNumber pivots in a SortedList keyed by time, so positions run in ascending
 * time order and no two keys match. Adds from the public Add, the indexer, cloning and Unpack all
 * pass the private Add's count and duplicate checks. Move and the indexer setter take a pivot out
 * and re-add it rather than changing its key in place. Pack writes a type marker and each pivot
 * under the traits for the list's own index, and Unpack rebuilds the list and then checks the
 * resulting time sequence.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

using Agilent.B1500.ObjectModels;
using Agilent.B1500.Test.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Agilent.B1500.Transport;

namespace Agilent.B1500.Test.Methods
{
  public class AlwgTimeAndVoltagePivotList : AlwgPatternShapeBase, IAlwgTimeAndVoltagePivotList
  {
    public AlwgTimeAndVoltagePivotList()
    {
      pivots = new SortedList();
    }
    /// <summary>
    /// Adds a copy of each of the source's pivots, so the clone shares no pivot with the source
    /// list.
    /// </summary>
    private AlwgTimeAndVoltagePivotList( AlwgTimeAndVoltagePivotList list ) : this()
    {
      
      // Argument Validation
      if( list == null )
        throw new ArgumentNullException();
      
      // Copy item
      for( int i = 0; i < list.Count; i++ )
        Add( (IAlwgTimeAndVoltagePivot)((AlwgTimeAndVoltagePivot)list[i]).Clone() );
    }
    // Properties
    [XmlIgnore()]
    public int Count
    {
      get { return pivots.Count; }
    }
    [XmlIgnore()]
    public IAlwgTimeAndVoltagePivot this[ int index ]
    {
      // Positions are ranks in time order. A stored pivot of another IAlwgTimeAndVoltagePivot type
      // comes back null from the as cast.
      get{
        if( (index < 0) || (index >= Count) )
          throw new ArgumentOutOfRangeException();
        else
          return pivots.GetByIndex( index ) as AlwgTimeAndVoltagePivot;
      }
      // An index at or past Count is not a position: the value is simply appended and lands where
      // its time sorts. A replacement likewise moves to its own time's rank.
      set{
        // Argument Validation
        if( index < 0 )
          throw new ArgumentOutOfRangeException();
        if( value == null )
          throw new ArgumentNullException();
        
        // Replace; an append is refused by Add when the list is full
        if( index < Count )
        {
          // Throws ArgumentException, before the old entry goes, if another pivot already has
          // this time.
          int other = IndexOf( value.Time );
          if( (other >= 0) && (other != index) )
            throw new ArgumentException();
          pivots.RemoveAt( index );
        }
        Add( value );
      }
    }
    // Methods
    public IAlwgTimeAndVoltagePivot Add( double time, double voltage, bool pulseSwitch )
    {
      AlwgTimeAndVoltagePivot newPivot = new AlwgTimeAndVoltagePivot( time, voltage, pulseSwitch );
      Add( newPivot );
      return newPivot;
    }
    /// <summary>
    /// The count is checked first, so with 1023 pivots any add throws ArgumentOutOfRangeException,
    /// even one with a duplicate time. The key is the time at insertion, and setting a pivot's Time
    /// later does not rekey it, which is why Move removes and re-adds.
    /// </summary>
    private void Add( IAlwgTimeAndVoltagePivot pivot )
    {
      // Validate argument
      if( Count >= AlwgTimeAndVoltagePivotTraits.MaxPivotsNumber )
        throw new ArgumentOutOfRangeException();
      
      if( Contains( pivot.Time ) )
        throw new ArgumentException();

      pivots.Add( pivot.Time, pivot );
    }
    public bool Contains( double time )
    {
      return pivots.Contains( time );
    }
    public int IndexOf( double time )
    {
      // This is an exact key match on the double, giving -1 when the time is absent.
      return pivots.IndexOfKey( time );
    }
    public void Remove( double time )
    {
      // Removing an unknown time does nothing.
      pivots.Remove( time );
    }    
    /// <summary>
    /// Removes and re-adds under the new time so the sort key stays right. An unknown time gives
    /// index -1 and the indexer throws; a refused new time leaves the pivot where it was.
    /// </summary>
    public void Move( double time, double newTime )
    {
      int index = IndexOf( time );
      IAlwgTimeAndVoltagePivot pivot = this[index];
      Remove( time );
      try
      {
        pivot.Time = newTime;
        Add( pivot );
      }
      catch
      {
        pivot.Time = time;
        // The pivot is re-inserted directly instead of through Add, because the old time was just
        // freed and the count is back under the limit.
        pivots.Add( time, pivot );
        throw;
      }
    }
    public void Clear()
    {
      pivots = new SortedList();
    }
    public override bool Equals( IAlwgPatternShape shape )
    {
      // Argument Validation
      AlwgTimeAndVoltagePivotList obj = shape as AlwgTimeAndVoltagePivotList;
      if( obj == null ) return false;

      // For all members
      if( Count != obj.Count )
        return false;
      for( int i = 0; i < Count; i++ )
      {
        AlwgTimeAndVoltagePivot myPivot   = (AlwgTimeAndVoltagePivot)this[i];
        AlwgTimeAndVoltagePivot itsPivot  = (AlwgTimeAndVoltagePivot)obj[i];
        if( !myPivot.Equals( itsPivot ) )
          return false;
      }
      return true;

    }

    public double GetMaxTime()
    {
      // This relies on the sort order. On an empty list the index is -1 and the indexer throws.
      return this[Count - 1].Time;
    }

    public double GetMaxVoltage()
    {
      // This finds the largest magnitude, not the largest value: voltages 5, -12 and 3 give 12. An
      // empty list throws on this[0].
      double maxVoltage = Math.Abs( this[0].Voltage );
      for( int i = 1; i < Count; i++ )
      {
        if( maxVoltage < Math.Abs( this[i].Voltage ) )
          maxVoltage = Math.Abs( this[i].Voltage );
      }
      return maxVoltage;
    }

    // IAlwgPatternShape Implementation
    [XmlIgnore()]
    public override bool PulseSwitchTransition 
    {
      get
      {
        if( Count <= 1 )
          return false;

        bool isFirstHigh = this[0].PulseSwitch;

        // Only pivots between the first and the last are compared with the first. Switches true,
        // false, true give true, and any two-pivot list gives false.
        for( int i = 1; i < (pivots.Count - 1); i++ )
          if( this[i].PulseSwitch != isFirstHigh )
            return true;
        return false;
      }
    }

    [XmlIgnore()]
    public override bool PulseSwitchNormalState
    {
      get
      {
        // Zero or one pivot reports true without reading a pivot.
        if( Count <= 1 )
          return true;

        return this[0].PulseSwitch;
      }
    }

    // ICloneable Implementation
    public override object Clone()
    {
      return new AlwgTimeAndVoltagePivotList( this );
    }
    
    // ICollection Implementation
    public bool IsSynchronized
    {
      get { return false; }
    }

    public void CopyTo( Array array, int index )
    {
      throw new NotSupportedException();
    }

    public object SyncRoot
    {
      get { return pivots; }
    }
   
    // IEnumerable Implementation
    public IEnumerator GetEnumerator()
    {
      return pivots.Values.GetEnumerator();
    }

    // IPackable Implementation
    public override void Pack( IParameterPack package )
    {
      Pack( package, 0 );
    }
    public override void Unpack( IParameterPack package )
    {
      Unpack( package, 0 );
    }
    // IPackable Implementation
    public override void Pack( IParameterPack package, int index )
    {
      // Each pivot gets the traits for this list's index and is packed at its own position
      // 0..Count-1 within them. The type marker goes under the list's traits at index.
      AlwgDataTransportTraits.Pattern.Shape.TimeAndVoltagePivotList traits = TransportTraits.TimeAndVoltagePivotListTraits( index );
      
      package.AddParameter( TransportTraits.Type, index, AlwgDataTransportTraits.Pattern.Shape.TimeAndVoltagePivotList.Type );
      for( int i = 0; i < Count; i++ )
      {
        AlwgTimeAndVoltagePivot pivot = (AlwgTimeAndVoltagePivot)this[i];
        pivot.TransportTraits = traits;
        pivot.Pack( package, i );
      }
    }
    public override void Unpack( IParameterPack package, int index )
    {
      AlwgDataTransportTraits.Pattern.Shape.TimeAndVoltagePivotList traits = TransportTraits.TimeAndVoltagePivotListTraits( index );
      
      // The pivot count is the number of indices that carry a time parameter. Add still rejects
      // duplicate times and a 1024th pivot.
      Clear();
      int[] indices = package.Parameters.IndicesOf( traits.Time );
      for( int i = 0; i < indices.Length; i++ )
      {
        AlwgTimeAndVoltagePivot pivot = new AlwgTimeAndVoltagePivot();
        pivot.TransportTraits = traits;
        pivot.Unpack( package, i );
        Add( pivot );
      }

      // Validation without exception handling
      if( (Count > 0) && (this[0].Time != 0) )
        throw new ArgumentOutOfRangeException();

      if( Count >= 2 )
      {
        double minDeltaTime = new QualifiedDouble( AlwgTimeAndVoltagePivotTraits.MinDeltaTime, int.MaxValue, AlwgTimeAndVoltagePivotTraits.TimeResolution, new ValidValidityQualifier() ).Value;				
        double maxDeltaTime = new QualifiedDouble( AlwgTimeAndVoltagePivotTraits.MaxDeltaTime, int.MaxValue, AlwgTimeAndVoltagePivotTraits.TimeResolution, new ValidValidityQualifier() ).Value;

        for( int i = 1; i < Count; i++ )
        {
          // Each gap goes through the same QualifiedDouble construction as the limits. Times 0,
          // 1E-08 and 0.5 pass, with gaps of 1E-08 and 0.49999999; a 0.7 gap exceeds 0.67108863
          // and throws.
          double deltaTime = new QualifiedDouble( this[i].Time - this[i-1].Time, int.MaxValue, AlwgTimeAndVoltagePivotTraits.TimeResolution, new ValidValidityQualifier() ).Value;
          if( (deltaTime < minDeltaTime) || (deltaTime > maxDeltaTime) )
            throw new ArgumentOutOfRangeException();
        }
      }
    }

    // Private Definitions
    protected SortedList pivots;
  }
}
