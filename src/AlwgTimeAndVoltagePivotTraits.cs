/*
 * Constants shared by pivots and pivot lists: the pivot count cap, the time and voltage limits and
 * resolutions that the pivots' QualifiedDouble fields and setters use, and the neighbour-gap
 * limits that the list's Unpack enforces.
 */
namespace Agilent.B1500.Test.Methods
{
  public class AlwgTimeAndVoltagePivotTraits
  {
    // Constructors & Destructor
    public AlwgTimeAndVoltagePivotTraits(){}

    // Public Constants
    public const int    MaxPivotsNumber = 1023;
    public const double MinDeltaTime     = 1E-08;
    public const double MaxDeltaTime     = 0.67108863;
    public const double TimeResolution   = 1E-08;
    public const double MinTime          = 0.0;
    public const double MaxTime          = 686.52366849;
    public const double MinVoltage       = -40.0;
    public const double MaxVoltage       =  40.0;
    public const double VoltageResolution=   1.0E-06;
  }
}
