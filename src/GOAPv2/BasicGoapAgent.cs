using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DraviZo.GOAPv2 {
	/// <summary>
	/// Agent base. With no plan it plans the cheapest way from GetCurrentState() to GetGoals(), then
	/// runs the head of the plan each frame.
	/// </summary>
	public abstract class BasicGoapAgent : MonoBehaviour {
		public Queue<AbstractGoapAction> currentPlan;
		private List<AbstractGoapAction> actions = new List<AbstractGoapAction>();

		public void AddAction(AbstractGoapAction action) {
			actions.Add(action);
		}

		public abstract HashSet<AbstractGoapState> GetCurrentState();
		public abstract HashSet<AbstractGoapState> GetGoals();

		protected virtual void Update() {
			if (currentPlan == null || currentPlan.Count == 0) {
				currentPlan = Plan();
			}
			if (currentPlan == null || currentPlan.Count == 0) return;
			var action = currentPlan.Peek();
			if (action.IsComplete(this)) {
				currentPlan.Dequeue();
			} else if (!action.Perform(this)) {
				currentPlan = null;
			}
		}

		/// <summary>
		/// The cheapest sequence of allowed actions, each used once at most, that ends with every goal
		/// holding; null when there is no goal or no sequence reaches it.
		/// </summary>
		protected Queue<AbstractGoapAction> Plan() {
			var goals = GetGoals();
			if (goals.Count == 0) return null;
			List<AbstractGoapAction> best = null;
			float bestCost = float.MaxValue;
			Search(GetCurrentState(), goals, actions.Where(a => a.CheckProceduralPrecondition(this)).ToList(), new List<AbstractGoapAction>(), 0, ref best, ref bestCost);
			return best == null ? null : new Queue<AbstractGoapAction>(best);
		}

		static void Search(HashSet<AbstractGoapState> state, HashSet<AbstractGoapState> goals, List<AbstractGoapAction> usable, List<AbstractGoapAction> path, float cost, ref List<AbstractGoapAction> best, ref float bestCost) {
			foreach (var action in usable) {
				if (path.Contains(action) || cost + action.cost >= bestCost || !action.preconditions.IsSubsetOf(state)) continue;
				var next = new HashSet<AbstractGoapState>(state);
				AddAllAtoB(action.effects, next);
				path.Add(action);
				if (goals.IsSubsetOf(next)) {
					best = new List<AbstractGoapAction>(path);
					bestCost = cost + action.cost;
				} else {
					Search(next, goals, usable, path, cost + action.cost, ref best, ref bestCost);
				}
				path.RemoveAt(path.Count - 1);
			}
		}

		/// <summary>
		/// Projects v onto the active terrain: v's x and z at the terrain's height there.
		/// </summary>
		public static Vector3 PositionOnTerrain(Vector3 v) {
			var terrain = Terrain.activeTerrain;
			v.y = terrain.SampleHeight(v) + terrain.transform.position.y;
			return v;
		}

		/// <summary>
		/// Adds each state of a to b, replacing the state of the same type.
		/// </summary>
		public static void AddAllAtoB(HashSet<AbstractGoapState> a, HashSet<AbstractGoapState> b) {
			foreach (var state in a) {
				b.RemoveWhere(s => s.GetType() == state.GetType());
				b.Add(state);
			}
		}
	}
}
