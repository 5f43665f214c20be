/*
 * Supplies a pattern always named "__DEFAULT__" with a new time-and-voltage pivot list, and Clone
 * builds a fresh instance without copying any state.
 */
using System;

namespace Agilent.B1500.Test.Methods
{
	public class AlwgDefaultPattern : AlwgPattern
	{
		//---------------------------
		// Construction
		//---------------------------
		public AlwgDefaultPattern()
			: base ("__DEFAULT__", new AlwgTimeAndVoltagePivotList())
		{
		}

		//---------------------------
		// ICloneable members
		//---------------------------
		public override object Clone()
		{
			return new AlwgDefaultPattern();
		}
	}
}
