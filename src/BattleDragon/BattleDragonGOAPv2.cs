/*
 * Runs a battle dragon's decision-making as a GOAP agent with four kinds of behaviour: wandering
 * while idle, chasing a seen player, attacking within range, and swallowing a player. Start
 * registers the matching action objects and caches the owning character as a BattleDragonAI, which
 * every animation call then needs. Each frame, Update stops the agent for good once the dragon is
 * dead and drops the current plan whenever a target is visible. GetCurrentState and GetGoals then
 * describe the world from the first visible target and the swallowed-player field. The interface
 * Perform methods all drive movement through SetNavDestination.
 */
using System.Collections.Generic;
using UnityEngine;
using DraviZo.BodySim;
using DraviZo.GOAPv2;
using DraviZo.CompyGoapV2;

namespace DraviZo.BattleDragon {
	public class BattleDragonGOAPv2 : BasicGoapAgent, IActAttack, IActChasePlayer, IActIdle, IActSwallowPlayer {
		/// <summary>
		/// Update recomputes this every frame: it is true only while no player has been swallowed,
		/// and it is what lets the idle and chase behaviour use the running animation.
		/// </summary>
		public bool _hack_canRun;
		public PlayerInput_Compy _hack_PlayerInStomach;
		/// <summary>
		/// Update sets this to Time.time on every frame that a swallowed player is held.
		/// </summary>
		public float _hack_timeLastHadPlayerInStomach = -30;
		public Character npc;
		/// <summary>
		/// Vector3.zero means no destination has been picked yet, so a real destination at the
		/// world origin also counts as unset.
		/// </summary>
		private Vector3 idleDestination = Vector3.zero;
		public GameObject debugNode;
		/// <summary>
		/// This only counts down while the dragon has no destination or is within 2 units of it.
		/// </summary>
		public float timeToNextDestination;
		public float wanderRange = 15;
		public float waitAtDestinationMin = 2;
		public float waitAtDestinationMax = 10;
		private ActChasePlayer chase;
		public float attackDuration = 2;
		private float timeToNextAttack;
		public float attackDamage = 2;
		public float attackRange = 2;
		private float nextPlanTime;
		bool needNewPlan = true;
		/// <summary>
		/// This is npc cast to BattleDragonAI, so it is null when npc is some other character type;
		/// every Animate call goes through it.
		/// </summary>
		private BattleDragonAI battleDragonAI;
		/// <summary>
		/// Idle never reports completion. In this file it only ends when Update discards the plan
		/// because a target is visible.
		/// </summary>
		bool IActIdle.IsComplete() {
			return false;
		}

		/// <summary>
		/// Picks a new point once the wait has run out at the current one. The point is random in a
		/// square of half-width wanderRange around the spawner, or around the dragon itself if
		/// there is no spawner. For example, with center (100,0,50) and wanderRange 15, x and z
		/// fall in 85–115 and 35–65, and the point is passed to PositionOnTerrain from height 1000.
		/// </summary>
		bool IActIdle.Perform() {
			// Compute destination
			if (idleDestination.Equals(Vector3.zero) || Vector3.Distance(transform.position, idleDestination) <= 2) {
				timeToNextDestination -= Time.deltaTime;
				if (timeToNextDestination <= 0) {
					var center = npc.spawner == null ? transform.position : npc.spawner.transform.position;
					var x = UnityEngine.Random.Range(-wanderRange, wanderRange);
					var z = UnityEngine.Random.Range(-wanderRange, wanderRange);
					idleDestination = PositionOnTerrain(new Vector3(center.x+x, 1000, center.z+z));
					if (npc.agent != null) {
						SetNavDestination(idleDestination);
					}
					if (debugNode != null) {
						debugNode.name = GetType().Name+"-Destionat";
						debugNode.transform.position = idleDestination;
					}
					timeToNextDestination = UnityEngine.Random.Range(waitAtDestinationMin, waitAtDestinationMax);
				}
			}
			// The destination is re-issued every frame, which also resumes the agent if an attack
			// stopped it.
			if (npc.agent != null) {
				SetNavDestination(idleDestination);
			}
			// animate
			if (_hack_canRun && Vector3.Distance(transform.position, idleDestination) > wanderRange * 1.75f) {
				battleDragonAI.AnimateRunning();
			} else if (Vector3.Distance(transform.position, idleDestination) > 1f) {
				battleDragonAI.AnimateWalking();
			}
			return true;
		}

		/// <summary>
		/// Reports done only when the first visible target has a PlayerInput_Compy whose stats say
		/// it is dead. Missing components or no target give false.
		/// </summary>
		bool IActAttack.IsComplete() {
			if (npc != null && npc.stats != null && npc.fieldOfView != null && !npc.stats.isDead && npc.fieldOfView.visibleTargets.Count > 0) {
				var foundTarget = npc.fieldOfView.visibleTargets[0];
				var ps = foundTarget.GetComponentInParent<PlayerInput_Compy>();
				if (ps == null || ps.stats == null) return false;
				return ps.stats.isDead; // Attack is complete when player dead
			}
			return false;
		}

		/// <summary>
		/// Returns false when the dragon is dead, nothing is visible, the target is already dead,
		/// or it is out of attackRange. Otherwise it holds position and returns true, dealing
		/// damage at most once per attackDuration.
		/// </summary>
		bool IActAttack.Perform() {
			if (npc.stats == null || npc.stats.isDead || npc.fieldOfView == null || npc.fieldOfView.visibleTargets.Count == 0) {
				return false;
			}
			if (((IActAttack)this).IsComplete()) return false;
			var foundTarget = npc.fieldOfView.visibleTargets[0];
			var ps = foundTarget.GetComponentInParent<PlayerInput_Compy>();
			if (ps == null || ps.stats == null) return false;
			if (Vector3.Distance(transform.position, ps.transform.position) > attackRange) {
				return false;
			}
			// Execute attack.
			SetNavDestination(transform.position);
			// Stop comes after SetNavDestination because SetNavDestination resumes the agent.
			npc.agent.Stop();
			battleDragonAI.AnimateIdling();
			// The next hit is allowed only after Time.time passes timeToNextAttack. With
			// attackDuration 2, a hit at t=10 sets it to 12.
			if (Time.time > timeToNextAttack) {
				timeToNextAttack = Time.time + attackDuration;
				ps.stats.health.value -= attackDamage;
				// Set to attack
				battleDragonAI.AnimateAttacking();
			}
			return true;
		}

		/// <summary>
		/// Done when the first visible target is within attackRange; false when nothing is visible.
		/// </summary>
		bool IActChasePlayer.IsComplete() {
			if (npc == null || npc.fieldOfView == null || npc.fieldOfView.visibleTargets == null || npc.fieldOfView.visibleTargets.Count == 0) return false;
			return Vector3.Distance(transform.position, npc.fieldOfView.visibleTargets[0].transform.position) <= attackRange;
		}

		bool IActChasePlayer.Perform() {
			if ((npc == null || npc.agent == null) || npc.fieldOfView == null) {
				return false;
			}
			// Chasing is complete when not chasing anything [otherwise loop highly likley try loop]
			if (npc.fieldOfView.visibleTargets.Count == 0 || ((IActChasePlayer)this).IsComplete()) {
				npc.fieldOfView.viewRadius = 10;
				npc.fieldOfView.viewAngle = 90; // Normal view
				SetNavDestination(transform.position);
				return false;
			}
			// While chasing, the view widens to radius 50 and a full circle. The lines above
			// restore 10 and 90 once chasing stops.
			npc.fieldOfView.viewRadius = 50;
			npc.fieldOfView.viewAngle = 360;
			SetNavDestination(npc.fieldOfView.visibleTargets[0].transform.position);
			// Distance is measured to the agent's destination, which has just been set to the
			// target. The dragon runs beyond 8 units unless it is carrying a player, walks beyond
			// attackRange, and stops inside it.
			float dist = Vector3.Distance(transform.position, npc.agent.destination);
			if (_hack_canRun && dist > 8f) {
				battleDragonAI.AnimateRunning();
			} else if (dist > attackRange) {
				battleDragonAI.AnimateWalking();
			} else {
				npc.agent.Stop();
			}
			return true;
		}

		bool IActSwallowPlayer.IsComplete() {
			// return true when player is swallowed
			return _hack_PlayerInStomach != null;
		}

		/// <summary>
		/// Swallows the first visible target if it has a PlayerInput_Compy, with no distance check
		/// here. It stores the player before calling GetEaten so that IsComplete reports true from
		/// then on.
		/// </summary>
		bool IActSwallowPlayer.Perform() {
			if (npc == null || npc.fieldOfView == null || npc.fieldOfView.visibleTargets.Count == 0) return false;
			var foundTarget = npc.fieldOfView.visibleTargets[0];
			if (foundTarget == null) return false;
			// Find close player
			var ps = foundTarget.GetComponentInParent<PlayerInput_Compy>();
			if (ps == null) return false;
			_hack_PlayerInStomach = ps;
			ps.GetEaten(battleDragonAI);
			return true;
		}

		/// <summary>
		/// A character assigned in the inspector is kept; otherwise the nearest Character up the
		/// hierarchy is used. chase keeps its ActChasePlayer instance so GetCurrentState can ask
		/// whether it is complete.
		/// </summary>
		void Start() {
			if (npc == null) {
				npc = GetComponentInParent<Character>();
			}
			battleDragonAI = npc as BattleDragonAI;
			// register actions	
			AddAction(new ActIdle());
			AddAction(chase = new ActChasePlayer());
			AddAction(new ActAttack());
			AddAction(new ActSwallowPlayer());
			AddAction(new ActDigestPlayer());
		}

		/// <summary>
		/// A dead dragon disables this component, so no further planning or actions run.
		/// AnimateIdling is set as this frame's default animation before base.Update runs.
		/// </summary>
		protected override void Update() {
			if (npc.stats.isDead) { enabled = false; return; }
			battleDragonAI.AnimateIdling();
			_hack_canRun = _hack_PlayerInStomach == null;
			if (_hack_PlayerInStomach != null) {
				_hack_timeLastHadPlayerInStomach = Time.time;
			}

			// The plan is discarded on every frame with a visible target, so GetCurrentState and
			// GetGoals then see a null plan.
			if (npc.fieldOfView.visibleTargets.Count > 0) {
				currentPlan = null;
			}

			base.Update();
		}

		/// <summary>
		/// Adds IsIdle when there is no plan or its front action is ActIdle. Adds the chase effects
		/// when chase is complete, plus both stomach flags. Adds CanAttack only for a living player
		/// among the visible targets within a fixed 2 units, not attackRange.
		/// </summary>
		public override System.Collections.Generic.HashSet<AbstractGoapState> GetCurrentState() {
			var state = new HashSet<AbstractGoapState>();
			if (currentPlan == null || currentPlan.Count == 0 || currentPlan.Peek().GetType().Equals(typeof(ActIdle))) {
				state.Add(new AttrIsIdle(true));
			}
			if (chase.IsComplete(this)) {
				AddAllAtoB(chase.effects, state);
			}
			state.Add(new AttrIsInStomach (npc._hack_InStomach != null));
			state.Add(new AttrSwallowedPlayer(_hack_PlayerInStomach != null));
			// Tag players
			if (npc.fieldOfView.visibleTargets.Count > 0 && 
				npc.fieldOfView.visibleTargets[0].GetComponentInParent<PlayerInput_Compy>() != null && !npc.fieldOfView.visibleTargets[0].GetComponentInParent<PlayerInput_Compy>().stats.isDead && 
				Vector3.Distance(transform.position, npc.fieldOfView.visibleTargets[0].transform.position) < 2f) {
				state.Add(new AttrCanAttack(true));
			}
			return state;
		}

		/// <summary>
		/// A living swallowed player, or else a visible living player, gives the goal PlayerIsDead.
		/// Otherwise IsIdle(false) is added only when there is no plan or the plan starts with
		/// ActIdle, so an empty set is returned while some other plan is running.
		/// </summary>
		public override System.Collections.Generic.HashSet<AbstractGoapState> GetGoals() {
			var state = new HashSet<AbstractGoapState>();
			// Hack for now to kill player
			if (_hack_PlayerInStomach!=null && !_hack_PlayerInStomach.stats.isDead) {
				state.Add(new AttrPlayerIsDead(true));
			} else if (npc.fieldOfView.visibleTargets.Count > 0 &&
				npc.fieldOfView.visibleTargets[0].GetComponentInParent<PlayerInput_Compy>() != null && !npc.fieldOfView.visibleTargets[0].GetComponentInParent<PlayerInput_Compy>().stats.isDead) {
				state.Add(new AttrPlayerIsDead(true));
			}
			if (state.Count == 0) {
				if (currentPlan == null || currentPlan.Count == 0 || currentPlan.Peek().GetType().Equals(typeof(ActIdle))) {
					state.Add(new AttrIsIdle(false));
				}
			}
			return state;
		}

		/// <summary>
		/// Resume follows SetDestination so that an agent halted by Stop moves again; npc.agent
		/// must not be null.
		/// </summary>
		void SetNavDestination(Vector3 dest) {
			npc.agent.SetDestination(dest);
			npc.agent.Resume();
		}

	}
}
