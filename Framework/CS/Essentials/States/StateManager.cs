using System;
using System.Collections.Generic;

namespace CS.Essentials.States
{
	/// <summary>
	/// Holds the set state of each layer. Setting a state replaces the state of its layer and raises
	/// LayerStateChanged, at once when immediate and at the next Update otherwise.
	/// </summary>
	public class StateManager : InitializationBehaviour
	{
		private readonly Dictionary<string, LayerState> states = new Dictionary<string, LayerState>();
		private readonly List<LayerState> pending = new List<LayerState>();

		public event Action<LayerStateTransition> LayerStateChanged;

		public bool IsSet(LayerState state)
		{
			return states.TryGetValue(state.Layer, out LayerState set) && set == state;
		}

		public void Set(LayerState state, bool immediate)
		{
			if (!immediate)
			{
				pending.Add(state);
				return;
			}
			states.TryGetValue(state.Layer, out LayerState from);
			if (from == state)
			{
				return;
			}
			states[state.Layer] = state;
			LayerStateChanged?.Invoke(new LayerStateTransition(from, state));
		}

		private void Update()
		{
			LayerState[] due = pending.ToArray();
			pending.Clear();
			foreach (LayerState state in due)
			{
				Set(state, true);
			}
		}
	}
}
