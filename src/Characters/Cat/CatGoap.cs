/*
 * Drives a cat as a GOAP agent with two actions, idle wandering and fleeing, which are registered
 * in Start. Update disables the agent once the cat is dead, sets animator State 0 as the default
 * for the frame, and drops the plan whenever a target is visible. GetCurrentState and GetGoals are
 * built from the first visible target and the cat's own in-stomach field. The goal of no longer
 * being near a player arises only when that player is alive and the cat has lost health. Both
 * actions share idleDestination, so switching between them keeps the point already chosen.
 */
using System.Collections.Generic;
using UnityEngine;
using DraviZo.BodySim;
using DraviZo.GOAPv2;
using DraviZo.CompyGoapV2;

namespace DraviZo.Characters.Cat {
	public class CatGoap : BasicGoapAgent, IActFleePlayer, IActIdle {
		public CatCharacter character;
		private Vector3 idleDestination = Vector3.zero;
		public GameObject debugNode;
		public float timeToNextDestination;
		public float wanderRange = 15;
		public float waitAtDestinationMin = 2;
		public float waitAtDestinationMax = 10;
		private ActChasePlayer chase;

		bool IActIdle.IsComplete() {
			return false;
		}

		/// <summary>
		/// Works like the battle dragon's idle wander: a random point around the spawner is chosen
		/// once the wait timer runs out near the last one. With wanderRange 15, the cat uses State
		/// 2 at speed 1.7 beyond 26.25 units and State 1 at speed 0.3 beyond 1 unit.
		/// </summary>
		bool IActIdle.Perform() {
			// Compute destination
			if (idleDestination.Equals(Vector3.zero) || Vector3.Distance(transform.position, idleDestination) <= 2) {
				timeToNextDestination -= Time.deltaTime;
				if (timeToNextDestination <= 0) {
					var center = character.spawner == null ? transform.position : character.spawner.transform.position;
					var x = Random.Range(-wanderRange, wanderRange);
					var z = Random.Range(-wanderRange, wanderRange);
					idleDestination = PositionOnTerrain(new Vector3(center.x+x, 1000, center.z+z));
					if (character.agent != null) {
						character.agent.SetDestination(idleDestination);
					}
					if (debugNode != null) {
						debugNode.name = GetType().Name+"-Destionat";
						debugNode.transform.position = idleDestination;
					}
					timeToNextDestination = Random.Range(waitAtDestinationMin, waitAtDestinationMax);
				}
			}
			if (character.agent != null) {
				character.agent.SetDestination(idleDestination);
			}
			// animate
			if (Vector3.Distance(transform.position, idleDestination) > wanderRange * 1.75f) {
				character.animator.SetInteger("State", 2);
				character.agent.speed = 1.7f;
			} else if (Vector3.Distance(transform.position, idleDestination) > 1f) {
				character.animator.SetInteger("State", 1);
				character.agent.speed = 0.3f;
			}
			return true;
		}

		bool IActFleePlayer.IsComplete() {
			return false;
		}

		/// <summary>
		/// Chooses the same kind of random point as idle, but immediately on arrival, with no wait.
		/// It always uses State 2 at speed 1.7. It never reports completion.
		/// </summary>
		bool IActFleePlayer.Perform() {
			// Compute destination
			if (idleDestination.Equals(Vector3.zero) || Vector3.Distance(transform.position, idleDestination) <= 2) {
				var center = character.spawner == null ? transform.position : character.spawner.transform.position;
				var x = Random.Range(-wanderRange, wanderRange);
				var z = Random.Range(-wanderRange, wanderRange);
				idleDestination = PositionOnTerrain(new Vector3(center.x+x, 1000, center.z+z));
				if (character.agent != null) {
					character.agent.SetDestination(idleDestination);
				}
				if (debugNode != null) {
					debugNode.name = GetType().Name+"-Destionat";
					debugNode.transform.position = idleDestination;
				}
				timeToNextDestination = Random.Range(waitAtDestinationMin, waitAtDestinationMax);
			}
			if (character.agent != null) {
				character.agent.SetDestination(idleDestination);
			}
			character.animator.SetInteger("State", 2);
			character.agent.speed = 1.7f;
			return true;
		}

		void Start() {
			if (character == null) {
				// Unlike the dragon, the cat looks for its character on its own GameObject, not
				// its parents.
				character = GetComponent<CatCharacter>();
			}
			// register actions	
			AddAction(new ActIdle());
			AddAction(new ActFleePlayer());
		}

		protected override void Update() {
			if (character.stats.isDead) { enabled = false; return; }
			character.animator.SetInteger("State", 0);
			// The plan is discarded on every frame with a visible target, so state and goals are
			// evaluated with a null plan.
			if (character.fieldOfView.visibleTargets.Count > 0) {
				currentPlan = null;
			}

			base.Update();
		}

		/// <summary>
		/// NearPlayer is set when the first visible target's player is alive, with no distance
		/// check. That target must have a PlayerInput_Compy.
		/// </summary>
		public override System.Collections.Generic.HashSet<AbstractGoapState> GetCurrentState() {
			var state = new HashSet<AbstractGoapState>();
			if (currentPlan == null || currentPlan.Count == 0 || currentPlan.Peek().GetType().Equals(typeof(ActIdle))) {
				state.Add(new AttrIsIdle(true));
			}
			if (chase!= null && chase.IsComplete(this)) {
				AddAllAtoB(chase.effects, state);
			}
			// Tag players
			if (character.fieldOfView.visibleTargets.Count > 0 &&
				!character.fieldOfView.visibleTargets[0].GetComponentInParent<PlayerInput_Compy>().stats.isDead) {
				state.Add(new AttrNearPlayer(true));
			}
			state.Add(new AttrIsInStomach(character._hack_InStomach!=null));
			return state;
		}

		/// <summary>
		/// Goals in priority order: leaving a stomach, then getting away from a visible living
		/// player, then idling. A cat at full health has AsPercent not below 1 and so does not get
		/// the flee goal.
		/// </summary>
		public override System.Collections.Generic.HashSet<AbstractGoapState> GetGoals() {
			var state = new HashSet<AbstractGoapState>();
			if (character._hack_InStomach!=null) {
				state.Add(new AttrIsInStomach(false));
			} else if (character.fieldOfView.visibleTargets.Count > 0 &&
				!character.fieldOfView.visibleTargets[0].GetComponentInParent<PlayerInput_Compy>().stats.isDead && character.stats.health.AsPercent() < 1) {
				state.Add(new AttrNearPlayer(false));
			}
			if (state.Count == 0) {
				if (currentPlan == null || currentPlan.Count == 0 || currentPlan.Peek().GetType().Equals(typeof(ActIdle))) {
					state.Add(new AttrIsIdle(false));
				}
			}
			return state;
		}
	}
}
