namespace CS.Essentials.States
{
	/// <summary>
	/// A change of a layer from one state (null when the layer had none) to another.
	/// FromAnyToSpecific gives a transition that equals every transition into its state.
	/// </summary>
	public class LayerStateTransition
	{
		private readonly bool fromAny;

		public LayerState From { get; }

		public LayerState To { get; }

		public LayerStateTransition(LayerState from, LayerState to)
		{
			From = from;
			To = to;
		}

		private LayerStateTransition(LayerState to)
		{
			To = to;
			fromAny = true;
		}

		public static LayerStateTransition FromAnyToSpecific(LayerState state)
		{
			return new LayerStateTransition(state);
		}

		public static bool operator ==(LayerStateTransition a, LayerStateTransition b)
		{
			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
			{
				return ReferenceEquals(a, b);
			}
			return a.To == b.To && (a.fromAny || b.fromAny || a.From == b.From);
		}

		public static bool operator !=(LayerStateTransition a, LayerStateTransition b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return obj is LayerStateTransition other && this == other;
		}

		public override int GetHashCode()
		{
			return To == null ? 0 : To.GetHashCode();
		}
	}
}
