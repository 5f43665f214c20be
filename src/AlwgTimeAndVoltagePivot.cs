/*
 * Holds one time/voltage point of a pattern shape, plus an on/off pulse switch. Time and voltage
 * are kept in QualifiedDouble fields built with the resolutions from
 * AlwgTimeAndVoltagePivotTraits. The public setters reject values outside the traits' limits, and
 * the three-value constructor, the copy used by Clone and Unpack all write through them. Pack and
 * Unpack move the three values to and from an IParameterPack at an index, naming the parameters
 * through TransportTraits, which an owning list replaces with its own per-index traits.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.InterOpModels;
using Agilent.B1500.ObjectModels;
using Agilent.B1500.Test.Methods.ServiceInterface;
using Agilent.B1500.DataModels;
using Agilent.B1500.Transport;

namespace Agilent.B1500.Test.Methods
{
  public class AlwgTimeAndVoltagePivot : AutoMarshalByRefObject, IAlwgTimeAndVoltagePivot
  {
    // Constructors & Destructor
    public AlwgTimeAndVoltagePivot()
    {
      // The fields are created here, before the other constructors write through the setters, so
      // the setters always have a QualifiedDouble to store into; the switch starts on.
      time = new QualifiedDouble( 0.0, int.MaxValue, AlwgTimeAndVoltagePivotTraits.TimeResolution, new ValidValidityQualifier() );
      voltage = new QualifiedDouble( 0.0, int.MaxValue, AlwgTimeAndVoltagePivotTraits.VoltageResolution, new ValidValidityQualifier() );
      pulseSwitch = true;
    }
    public AlwgTimeAndVoltagePivot( double time, double voltage, bool pulseSwitch ) : this()
    {
      // These go through the setters, so a voltage of 41.0 or a negative time throws
      // ArgumentOutOfRangeException before the object is returned.
      Time        = time;
      Voltage     = voltage;
      this.pulseSwitch   = pulseSwitch;
    }
    private AlwgTimeAndVoltagePivot( AlwgTimeAndVoltagePivot src ) : this()
    {
      Time        = src.Time;
      Voltage     = src.Voltage;
      PulseSwitch = src.PulseSwitch;
    }
    // Properties
    [XmlIgnore()]
    public double Time
    { 
      get{ return time.Value; }
      set{ 
        // The limits are inclusive: 0.0 and 686.52366849 are accepted, and anything beyond either
        // end throws and leaves the stored time unchanged.
        if( (value < AlwgTimeAndVoltagePivotTraits.MinTime) || (value > AlwgTimeAndVoltagePivotTraits.MaxTime) )
          throw new ArgumentOutOfRangeException();
        else
          time.Value = value;
      }
    }
    [XmlIgnore()]
    public double Voltage
    { 
      get{ return voltage.Value; }
      set{
        if( (value < AlwgTimeAndVoltagePivotTraits.MinVoltage) || (value > AlwgTimeAndVoltagePivotTraits.MaxVoltage) )
          throw new ArgumentOutOfRangeException();
        else
          voltage.Value = value;
      }
    }
    [XmlIgnore()]
    public bool PulseSwitch
    { 
      get{ return pulseSwitch; } 
      set{ pulseSwitch = value; }
    }
    // Methods
    public bool Equals( IAlwgTimeAndVoltagePivot pivot )
    {
      // Argument Validation
      if( pivot == null ) return false;
      // For all members
      // Exact floating-point comparison of all three members; no tolerance is applied.
      if( Time.Equals( pivot.Time ) )
        if( Voltage.Equals( pivot.Voltage ) )
          return PulseSwitch.Equals( pivot.PulseSwitch );
      return false;
    }
    // IAlwgTransportable Implementation
    [XmlIgnore()]
    public AlwgDataTransportTraits.Pattern.Shape.TimeAndVoltagePivotList TransportTraits
    {
      get
      {
        // The traits are created on first read. The owning list assigns its own per-index traits
        // before packing or unpacking, which replaces this default.
        if (transportTraits == null)
          transportTraits = new AlwgDataTransportTraits().PatternTraits.ShapeTraits.TimeAndVoltagePivotListTraits();

        return transportTraits;
      }
      set { transportTraits = value; }
    }
    // ICloneable Implementation
    public object Clone()
    {
      return new AlwgTimeAndVoltagePivot( this );
    }
    // IPackable Implementation
    public void Pack( IParameterPack package )
    {
      // Index 0 is used when the pivot is packed on its own rather than as a list item.
      Pack( package, 0 );
    }
    public void Unpack( IParameterPack package )
    {
      Unpack( package, 0 );
    }
    // IPackableItem Implementation
    public void Pack( IParameterPack package, int index )
    {
      package.AddParameter( TransportTraits.Time,        index, Time );
      package.AddParameter( TransportTraits.Voltage, index, Voltage );
      package.AddParameter( TransportTraits.PulseSwitch,     index, PulseSwitch );
    }
    public void Unpack( IParameterPack package, int index )
    {
      Parameter param;
      // Each parameter is optional, and a missing one leaves the current value. The value is read
      // into a copy seeded with the current value and written back through the setter, so an
      // out-of-range time throws, while values already unpacked stay changed.
      if( (param = package.Parameters[TransportTraits.Time, index]) != null )
      {
        double newTime = Time;
        param.GetValue( ref newTime );
        Time = newTime;
      }
      if( (param = package.Parameters[TransportTraits.Voltage, index]) != null )
      {
        double newVoltage = Voltage;
        param.GetValue( ref newVoltage );
        Voltage = newVoltage;
      }
      if( (param = package.Parameters[TransportTraits.PulseSwitch, index]) != null )
      {
        bool newPulseSwitch = PulseSwitch;
        param.GetValue( ref newPulseSwitch );
        PulseSwitch = newPulseSwitch;
      }
    }
    // Private Definitions
    private QualifiedDouble       time;
    private QualifiedDouble       voltage;
    private bool             pulseSwitch;
    private AlwgDataTransportTraits.Pattern.Shape.TimeAndVoltagePivotList transportTraits;

  }
}
