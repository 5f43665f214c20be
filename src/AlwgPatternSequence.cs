/*
 * Holds one channel's ordered row of patterns and validates the channel name against a set of
 * punctuation characters and control characters, both when constructed and on Rename. Growing,
 * shrinking and reordering the row are internal, and AlwgPatternSequenceList calls them on every
 * row at once; the public indexer can only replace an existing cell. The pulse-switch properties
 * summarize the shapes of the row's patterns.
 */
using System;
using System.Collections;
using System.Text;
using System.Xml.Serialization;

using Agilent.B1500.DataModels;
using Agilent.B1500.InterOpModels;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.Test.Methods.ServiceInterface;
using Agilent.B1500.Test.Methods;

namespace Agilent.B1500.Test.Methods
{
	public class AlwgPatternSequence : AutoMarshalByRefObject, IAlwgPatternSequence, ICloneable
	{
		//---------------------------
		// Private members
		//---------------------------
		private IResourceDescriptor channel;
		private ArrayList patterns;

		//---------------------------
		// Construction
		//---------------------------
		public AlwgPatternSequence(IResourceDescriptor channel)
		{
			if (channel == null) {
				throw new ArgumentNullException();
			}
			ValidateName(channel);
			// The descriptor must implement ICloneable or this cast throws InvalidCastException.
			this.channel = (IResourceDescriptor)((ICloneable)channel).Clone();
			patterns = new ArrayList();
		}
		/// <summary>
		/// Chains to the public constructor, so the channel is validated and cloned again, then
		/// clones each pattern; every stored pattern must implement ICloneable.
		/// </summary>
		private AlwgPatternSequence(AlwgPatternSequence src)
			: this(src.Channel)
		{
			for (int index = 0; index < src.Length; index++) {
				patterns.Add(((ICloneable)src[index]).Clone());
			}
		}

		//---------------------------
		// Channel name validation
		//---------------------------
		private class AlwgChannelNameTraits
		{
			public static readonly string Exceptions;
			static AlwgChannelNameTraits()
			{
				StringBuilder builder = new StringBuilder();
				builder.Append(" !\"#$%&'()*+.,-/;<>?[\\]^`{|}~");

				Exceptions = builder.ToString();
			}

			/// <summary>
			/// Fails on the first forbidden or control character; an empty string passes, which is
			/// why ValidateName checks emptiness first.
			/// </summary>
			public static bool Compliance(string value)
			{
				Throw.ForNull(value);

				foreach (Char c in value) {
					if (Exceptions.IndexOf(c)>=0 || Char.IsControl(c)) {
						return false;
					}
				}

				return true;
			}
			private static void Set(StringBuilder exceptions, Char c)
			{
				if (!Char.IsControl(c) && exceptions.ToString().IndexOf(c) < 0) {
					exceptions.Append(c);
				}
			}
		}
		private static void ValidateName(IResourceDescriptor channel)
		{
			Throw.ForNull(channel);
			string name = channel.Name;
			// Checked before Compliance so an empty name gets its own exception instead of passing
			// the character scan.
			if (name == string.Empty) {
				throw new EmptyAlwgChannelNameException();
			}
			if (!AlwgChannelNameTraits.Compliance(name)) {
				throw new InvalidAlwgChannelNameException(name, AlwgChannelNameTraits.Exceptions);
			}
		}

		//---------------------------
		// IAlwgPatternSequence members
		//---------------------------
		[XmlIgnore]
		public IResourceDescriptor Channel
		{
			get { return channel; }
		}
		[XmlIgnore]
		public int Length
		{
			get { return patterns.Count; }
		}
		[XmlIgnore]
		public IAlwgPattern this[int index]
		{
			get {
				if (index < 0 || index >= Length) {
					throw new ArgumentOutOfRangeException();
				}
				// Uses 'as', so an element that is not an IAlwgPattern reads as null instead of
				// throwing.
				return patterns[index] as IAlwgPattern;
			}
			set {
				if (index < 0 || index >= Length) {
					throw new ArgumentOutOfRangeException();
				}
				// Only replaces an existing cell; the value itself is not checked, so null can be
				// stored.
				patterns[index] = value;
			}
		}

		//---------------------------
		// Internal members
		//---------------------------
		internal void Rename(IResourceDescriptor newChannel)
		{
			Throw.ForNull(newChannel);
			ValidateName(newChannel);
			// Unlike the constructor, the new descriptor is stored without cloning.
			channel = newChannel;
		}
		internal void Add(AlwgPattern pattern)
		{
			patterns.Add(pattern);
		}
		internal void RemoveAt(int index)
		{
			if (index < 0 || index >= Length) {
				throw new ArgumentOutOfRangeException();
			}
			patterns.RemoveAt(index);
		}
		internal void MoveTo(int oldIndex, int newIndex)
		{
			if (oldIndex < 0 || oldIndex >= Length) {
				throw new ArgumentOutOfRangeException();
			}
			if (newIndex < 0 || newIndex >= Length) {
				throw new ArgumentOutOfRangeException();
			}
			if (newIndex == oldIndex) {
				return;
			}
			IAlwgPattern pattern = this[oldIndex];
			patterns.RemoveAt(oldIndex);
			patterns.Insert(newIndex, pattern);
		}

		//---------------------------
		// Internal properties
		//---------------------------
		[XmlIgnore]
		internal ArrayList Patterns
		{
			// Returns the live list, not a copy; changes made through it skip every index check.
			get { return patterns; }
		}

		//---------------------------
		// Range members
		//---------------------------
		[XmlIgnore]
		public bool PulseSwitchTransition
		{
			get {
				if (patterns.Count == 0) {
					return false;
				}
				// Example: normal states true, true, false with no shape reporting a transition
				// give true, because the third differs from the first.
				bool normalState = ((IAlwgPattern)patterns[0]).Shape.PulseSwitchNormalState;
				foreach (IAlwgPattern pattern in patterns) {
					if (pattern.Shape.PulseSwitchTransition) {
						return true;
					}
					if (pattern.Shape.PulseSwitchNormalState != normalState) {
						return true;
					}
				}
				return false;
			}
		}
		[XmlIgnore]
		public bool PulseSwitchNormalState
		{
			get {
				if (patterns.Count == 0) {
					// An empty row reports true; otherwise the first pattern's state stands for
					// the whole row.
					return true;
				}
				return ((IAlwgPattern)patterns[0]).Shape.PulseSwitchNormalState;
			}
		}

		//---------------------------
		// ICloneable members
		//---------------------------
		public object Clone()
		{
			return new AlwgPatternSequence(this);
		}
	}
}
