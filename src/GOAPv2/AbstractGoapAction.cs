using System.Collections.Generic;

namespace DraviZo.GOAPv2 {
	/// <summary>
	/// An action the planner can chain: it needs its preconditions and yields its effects.
	/// </summary>
	public abstract class AbstractGoapAction {
		public HashSet<AbstractGoapState> preconditions = new HashSet<AbstractGoapState>();
		public HashSet<AbstractGoapState> effects = new HashSet<AbstractGoapState>();
		public float cost = 1;

		public abstract bool IsComplete(BasicGoapAgent agent);

		/// <summary>
		/// Runs one frame of the action. False drops the plan.
		/// </summary>
		public abstract bool Perform(BasicGoapAgent agent);

		/// <summary>
		/// Whether the action may be planned now.
		/// </summary>
		public virtual bool CheckProceduralPrecondition(BasicGoapAgent agent) {
			return true;
		}
	}
}
