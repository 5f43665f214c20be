/*
 * Abstract base for pattern shapes: subclasses supply cloning, equality, the pulse-switch
 * transition and normal-state flags, and packing, either as a whole or at a given index. The base
 * holds only the shape's transport traits, taken from a new AlwgDataTransportTraits'
 * PatternTraits.ShapeTraits on first read unless a caller sets them.
 */
using System;
using System.Xml.Serialization;

using Agilent.B1500.InterOpModels;
using Agilent.B1500.Test.Methods.ServiceInterface;
using Agilent.B1500.Transport;

namespace Agilent.B1500.Test.Methods
{
	public abstract class AlwgPatternShapeBase : AutoMarshalByRefObject, IAlwgPatternShape, ICloneable, IPackable, IPackableItem
	{
		//---------------------------
		// Public members
		//---------------------------
		public abstract object Clone();

		//---------------------------
		// IAlwgPatternShape members
		//---------------------------
		public abstract bool Equals(IAlwgPatternShape shape);
		[XmlIgnore]
		public abstract bool PulseSwitchTransition { get; }
		[XmlIgnore]
		public abstract bool PulseSwitchNormalState { get; }

		//---------------------------
		// IAlwgPatternShape XML members
		//---------------------------
		[XmlIgnore]
		public AlwgDataTransportTraits.Pattern.Shape TransportTraits
		{
			// Setting null makes the next read create default traits again.
			get
			{
				if (transportTraits == null)
				{
					transportTraits = new AlwgDataTransportTraits().PatternTraits.ShapeTraits;
				}
				return transportTraits;
			}
			set { transportTraits = value; }
		}

		// Private members
		private AlwgDataTransportTraits.Pattern.Shape transportTraits;

		//---------------------------
		// IPackable members
		//---------------------------
		public abstract void Pack(IParameterPack package);
		public abstract void Unpack(IParameterPack package);

		//---------------------------
		// IPackableItem members
		//---------------------------
		public abstract void Pack(IParameterPack package, int index);
		public abstract void Unpack(IParameterPack package, int index);
	}
}
