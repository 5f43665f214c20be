/*
 * Defines one axis for a datum: an AxisSetup with scale type, range and group, plus optional
 * script strings for the scale and both range ends. Evaluate resolves these scripts against an
 * IScriptContext and writes the results into the setup. Once PresetScaleGrouping has run, group,
 * name and scale access made through GetAxis, GetName and GetScale goes to an
 * AxisSetupManipulation built over the setup and a syncer set; until then it goes to the setup
 * itself. Setting a range end as a number clears its script, and GetAdjustedAxisSetup returns a
 * fixed-up, verified copy instead of the live setup.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.Analysis.Methods;
using Agilent.B1500.Analysis.Methods.ServiceInterface;
using Agilent.B1500.Test.Methods.ServiceInterface;

namespace Agilent.B1500.Test.Methods
{
  [XmlRoot( "AxisDatumDefinition", Namespace="Agilent.B1500.Test.Methods" )]
  public class AxisDatumDefinition : DatumDefinition, IAxisDatumDefinition, IScript
  {
    // Constructors & Destructor
    public AxisDatumDefinition()
    {
      axis = new AxisSetup();
      manipulation    = null;
      leftBottomScript  = null;
      rightTopScript      = null;
    }
    public AxisDatumDefinition( DatumDescriptor datum, DatumDescriptorSet data ) : base( datum, data )
    {
      axis = new AxisSetup( datum );
      manipulation      = null;
      leftBottomScript  = null;
      rightTopScript    = null;
    }
    protected AxisDatumDefinition( AxisDatumDefinition x ) : base( x )
    {
      // The setup is cloned but the grouping is not, so a clone stays ungrouped until
      // PresetScaleGrouping is called on it. The script strings are shared, being immutable.
      axis = (AxisSetup)x.axis.Clone();
      manipulation    = null;
      leftBottomScript  = x.leftBottomScript;
      rightTopScript    = x.rightTopScript;
    }
    // Properties
    public AxisSetup AxisSetupIO
    {
      get{ return axis; }
      // This stores a clone, so the caller's object is not shared with this definition.
      set{ axis = (AxisSetup)Verify.NotNull( value ).Clone(); }
    }
    public override DatumDescriptor Datum
    {
      get{ return base.Datum; }
      set{
        base.Datum    = value;
        // The descriptor is set on the name through GetName, so a grouped definition routes it
        // through the manipulation.
        GetName().Descriptor = value;
      }
    }
    [XmlIgnore()]
    string IAxisDatumDefinition.GroupName
    {
      get{ return GroupName; }
      set{ GroupName = value; }
    }
    [XmlIgnore()]
    public string GroupName
    {
      get{ return GetAxis().GroupName; }
      set{ GetAxis().GroupName = value; }
    }
    [XmlIgnore()]
    string[] IAxisDatumDefinition.GroupNames
    {
      get{ return GetAxis().GroupNames; }
    }
    [XmlIgnore()]
    bool IAxisDatumDefinition.RunTimeAutoScale
    {
      get{ return this.RunTimeAutoScale; }
      set{ this.RunTimeAutoScale = value; }
    }
    [XmlIgnore()]
    public bool RunTimeAutoScale
    {
      get{ return GetAxis().RunTimeAutoScale; }
      set{ GetAxis().RunTimeAutoScale = value; }
    }
    [XmlIgnore()]
    IDescriptor IAxisDatumDefinition.Scale
    {
      get{ return GetScale().ScaleType; }
      // Setting a scale type clears the scale script, so the next Evaluate does not overwrite the
      // chosen type. A value that is not a ScaleDescriptorBase becomes null.
      set{
        IAxisScaleSetup scale   = GetScale();
        scale.ScaleType   = (value as ScaleDescriptorBase);
        scale.ScaleAlias    = null;
      }
    }
    // Implementing property-hide between IAxisSetup.ScaleType and IAxisDatumDefinition.Scale
    public ScaleDescriptorBase Scale
    {
      get{ return axis.ScaleType; }
      set{
        axis.ScaleType      = value;
        axis.ScaleAlias     = null;
      }
    }
    public string ScaleScript
    {
      get{ return GetScale().ScaleAlias; }
      set{ GetScale().ScaleAlias = value; }
    }
    [XmlIgnore()]
    public IDescriptorSet Scales
    {
      get{ return scales; }
    }

    [XmlIgnore()]
    IQualifiedDouble IAxisDatumDefinition.LeftBottom
    {
      get{ return GetScale().Range.MinValue; }
      // The interface setters go through GetScale and then SyncScale, while the public LeftBottom
      // and RightTop write the setup directly without syncing. Both clear the matching script so
      // that Evaluate no longer overrides the number.
      set{
        Throw.ForNull( value );
        GetScale().Range.MinValue.Value = value.Value;
        leftBottomScript = null;
        
        SyncScale();
      }
    }
    [XmlIgnore()]
    public IQualifiedDouble LeftBottom
    {
      get{ return axis.Range.MinValue; }
      set{
        Throw.ForNull( value );
        axis.Range.MinValue.Value = value.Value;
        leftBottomScript = null;
      }
    }
    public string LeftBottomScript
    {
      get{ return leftBottomScript; }
      set{ leftBottomScript = value; }
    }
    [XmlIgnore()]
    IQualifiedDouble IAxisDatumDefinition.RightTop
    {
      get{ return GetScale().Range.MaxValue; }
      set{
        Throw.ForNull( value );
        GetScale().Range.MaxValue.Value = value.Value;
        rightTopScript = null;
        
        SyncScale();
      }
    }
    [XmlIgnore()]
    public IQualifiedDouble RightTop
    {
      get{ return axis.Range.MaxValue; }
      set{
        Throw.ForNull( value );
        axis.Range.MaxValue.Value = value.Value;
        rightTopScript = null;
      }
    }
    public string RightTopScript
    {
      get{ return rightTopScript; }
      set{ rightTopScript = value; }
    }
  
    // Methods
    public override object Clone()
    {
      return new AxisDatumDefinition( this );
    }
    public AxisDatumDefinition PresetScaleGrouping( AxisScaleSyncerSet syncers )
    {
      Throw.ForNull( syncers );
      // Only the first call builds the manipulation, and later calls keep the original syncers.
      // Returning this lets callers bind and use an item in one expression.
      if( manipulation == null )
        manipulation = new AxisSetupManipulation( axis, syncers );
      return this;
    }
    public void NullifyScaleGrouping()
    {

      if( manipulation == null )
        return;
      
      // The group name is cleared through the manipulation, which is then dropped so that GetAxis,
      // GetName and GetScale fall back to the setup.
      IAxisSetup axis = manipulation;
      axis.GroupName = null;
      manipulation = null;
    }
    public void Evaluate( IScriptContext context )
    {
      // The scale is evaluated first, then the two range ends. An exception from one step stops
      // the rest, leaving earlier results applied.
      Throw.ForNull( context );
      
      EvaluateScaleScript( context );
      EvaluateLeftBottomScript( context );
      EvaluateRightTopScript( context );
    }
    public void Inspect()
    {
      // Range scripts are only resolved by Evaluate, so the setup is verified only when neither
      // end is scripted.
      if( (leftBottomScript == null) && (rightTopScript == null) )
        axis.Verify();
    }

    [Obsolete("Use GetAdjustedAxisSetup() and AxisSetup.Assign() instead of this. (e.g. dst.Assign( src.GetAdjustedAxisSetup() ); )",false)]
    public void CopyTo( AxisSetup setup )
    {
      Throw.ForNull( setup );
      setup.Assign( this.GetAdjustedAxisSetup() );
    }

    [Obsolete("Use GetAdjustedAxisSetup() instead of this, to get validated setup clone.",false)]
    public AxisSetup CloneAxisSetup()
    {
      return GetAdjustedAxisSetup();
    }

    public AxisSetup GetAdjustedAxisSetup()
    {
      // This works on a clone, so the stored setup keeps the values as they were set.
      AxisSetup setup = (AxisSetup)axis.Clone();
      setup.FixUp( Datum );
      setup.Verify();
      setup.ConformRange();      
      return setup;
    }

    // Private Methods
    private IAxisSetup GetAxis()
    {
      return (manipulation != null) ? (IAxisSetup)manipulation : (IAxisSetup)axis;
    }
    private IAxisNameSetup GetName()
    {
      return (manipulation != null) ? (IAxisNameSetup)manipulation : (IAxisNameSetup)axis;
    }
    private IAxisScaleSetup GetScale()
    {
      return (manipulation != null) ? (IAxisScaleSetup)manipulation : (IAxisScaleSetup)axis;
    }
    private void SyncScale()
    {
      if( manipulation != null )
      {
        IAxisScaleSetup scale = manipulation;
        // The range is assigned to itself so that the manipulation's Range setter runs after a
        // bound was changed in place through MinValue or MaxValue.
        scale.Range = scale.Range;
      }        
    }
    private void EvaluateScaleScript( IScriptContext context )
    {
      string script = GetScale().ScaleAlias;
      if( script == null )
        return;
      
      string scale = String.Empty;
      try
      {
        scale = context.EvaluateAsString( script );
      }
      catch( NonStringScriptException ) {  throw;  }
      // The result must name a scale in the shared Scales set; otherwise
      // AxisScaleOutOfOptionsException reports the text and the options. The type is written to
      // the setup itself, without the alias clearing that the Scale property does.
      IDescriptor descriptor = DescriptorFinder.Find( scale, this.Scales );
      if( descriptor == null )
        throw new AxisScaleOutOfOptionsException( scale, this.Scales );
      axis.ScaleType = (ScaleDescriptorBase)descriptor;
    }
    private void EvaluateLeftBottomScript( IScriptContext context )
    {
      if( leftBottomScript == null )
        return;

      try
      {
        // The numeric result replaces the lower bound on the setup itself, even when a grouping is
        // active, and the script stays set.
        axis.Range.MinValue.Value = context.EvaluateAsNumeric( leftBottomScript ).Value;
      } 
      catch( NonNumericScriptException ) {  throw;  }
    }
    private void EvaluateRightTopScript( IScriptContext context )
    {
      if( rightTopScript == null )
        return;
      
      try
      {
        axis.Range.MaxValue.Value = context.EvaluateAsNumeric( rightTopScript ).Value;
      } 
      catch( NonNumericScriptException ) {  throw;  }
    }
    // Data Members
    private AxisSetup       axis;
    /// <summary>
    /// This is null until PresetScaleGrouping runs, and null again after NullifyScaleGrouping.
    /// </summary>
    private AxisSetupManipulation manipulation;
    /// <summary>
    /// Null means the numeric bound is used as set.
    /// </summary>
    private string        leftBottomScript;
    private string        rightTopScript;
    /// <summary>
    /// One set of scale options is shared by every instance.
    /// </summary>
    private static readonly ScaleTypeSet scales = new ScaleTypeSet();
  }
}
