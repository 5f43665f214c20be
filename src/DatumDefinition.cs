/*
 * Pairs a selected DatumDescriptor with the DatumDescriptorSet it is chosen from. With a non-empty
 * set, assigning Datum stores the set's own entry at the index Verify.ContainedIn returns, and
 * assigning a new set re-selects the current datum's matching entry. With an empty set, any
 * non-null descriptor is taken as is.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.ObjectModels;
using Agilent.B1500.Test.Methods.ServiceInterface;
using Agilent.B1500.DataModels;

namespace Agilent.B1500.Test.Methods
{
  [XmlRoot( "DatumDefinition", Namespace="Agilent.B1500.Test.Methods" )]
  public class DatumDefinition : VolatileObject, IDatumDefinition
  {
    // Constructors & Destructor
    public DatumDefinition()
    {
      datum = new DatumDescriptor();
      data= new DatumDescriptorSet();
    }
    public DatumDefinition( DatumDescriptor datum, DatumDescriptorSet data )
    {
      Throw.ForNullArgs( data, datum );

      this.datum = datum;
      this.data = data;
    }
    protected DatumDefinition( DatumDefinition x ) : base( x )
    {
      // Both references are shared with the source, not cloned.
      datum = x.datum;
      data = x.data;
    }
    // Properties
    [XmlIgnore()]
    IDatumDescriptor IDatumDefinition.Datum
    {
      get{ return Datum; }
      set{
        // This always looks the value up in data, even when data is empty, unlike the public
        // setter.
        this.Datum = data[
          Verify.ContainedIn( data, value )
        ];
      }
    }
    public virtual DatumDescriptor Datum
    {
      get{ return datum; }
      set{
        if( data.Count > 0)
        {
          datum = data[
            Verify.ContainedIn( data, value )
          ];
        }
        else
        {
          Throw.ForNull( value );
          datum = value;
        }
      }
    }
    [XmlIgnore()]
    IDatumDescriptorSet IDatumDefinition.Data
    {
      get{ return Data; }
    }
    [XmlIgnore()]
    public DatumDescriptorSet Data
    {
      get{ return data; }
      set{
        Throw.ForNull( value );
        data = value;
        int index = data.IndexOf( datum );
        // When the current datum is not in the new set, the old object is kept.
        if( index >= 0 )
          datum = data[index];
      }
    }
    // ICloneable Implementation
    public override object Clone()
    {
      return new DatumDefinition( this );
    }
    // Data Members
    protected DatumDescriptor datum;
    protected DatumDescriptorSet  data;
  }
}
