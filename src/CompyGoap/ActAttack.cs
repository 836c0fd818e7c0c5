/*
 * Defines a GOAP action, on the older GOAP.AI interfaces, that attacks the perception target of
 * the agent's AbstractGoapAI. It requires CanAttack and produces IsAttacking. perform allows hits
 * at most once per attackDuration. A BattleDragonAI attacker swallows a player below 10 health and
 * otherwise takes 2 health; any other attacker takes 1. isDone reports finished when the AI,
 * target or PlayerStats is missing, or when the player is dead.
 */
using System.Collections.Generic;
using UnityEngine;
using DraviZo;
using DraviZo.Attributes;
using DraviZo.BattleDragon;

namespace DraviZo.CompyGoap {
	public class ActAttack : DraviZo.GOAP.AI.IGoapAction {
		/// <summary>
		/// This cooldown is stored on the action instance. It starts at 0, so the first hit can
		/// land at once.
		/// </summary>
		public float timeToNextAttack;

		private void Awake() {
			addPrecondition(new AttrCanAttack(true));
			addEffect(new AttrIsAttacking(true));
		}

		/// <summary>
		/// A missing AI counts as done, so the action is not kept running.
		/// </summary>
		public override bool isDone(DraviZo.GOAP.AI.IGoapAgent agent) {
			var ai = agent.GetComponent<DraviZo.GOAP.AbstractGoapAI>();
			if (ai == null) {
				Debug.LogError("Non-CompyGoapAI using ActGotoSpawner.perform", agent);
				return true;
			}
			// Check for destination and distance
			if (ai.basicAI.fovTarget == null) {
				return true;
			}
			var ps = ai.basicAI.fovTarget.GetComponentInParent<PlayerStats>();
			if (ps == null) {
				return true;
			}
			return ps.isDead;
		}

		public override bool perform(DraviZo.GOAP.AI.IGoapAgent agent) {
			var ai = agent.GetComponent<DraviZo.GOAP.AbstractGoapAI>();
			if (ai == null) {
				Debug.LogError("Non-CompyGoapAI using ActGotoSpawner.perform", agent);
				return false;
			}
			// Execute attack.
			if (Vector3.Distance(agent.transform.position, ai.basicAI.fovTarget.transform.position) > ai.attackRange) {
				return false; // Not close enough
			}
			var ps = ai.basicAI.fovTarget.GetComponentInParent<PlayerStats>();
			if (ps == null) {
				Debug.LogWarning("ActGotoSpawner.perform - missing PS", agent);
				return false; // ISSUE
			}
			ai.basicAI._debugStatus = "Attacking";
			ai.basicAI.fieldOfView.viewAngle = 360;
			if (ai.basicAI.allCompy != null) {
				ai.basicAI.allCompy.animations.Attack();
				ai.basicAI.allCompy.animations.IdleState();
			}
			// The view widens to a full circle, and a time 5 seconds ahead is stored in
			// timeToResetViewAngle.
			ai.basicAI.timeToResetViewAngle = Time.time + 5;
			if (ai.basicAI.agent == null || !ai.basicAI.agent.enabled) return false;
			ai.basicAI.agent.SetDestination(ai.transform.position);
			// With the default attackDuration of 1, a hit at t=4 blocks further hits until after
			// t=5.
			if (Time.time > timeToNextAttack) {
				timeToNextAttack = Time.time + ai.basicAI.attackDuration;
				if (ai.basicAI is BattleDragonAI) {
					// Swallowing ends the attack: fovTarget is cleared, so isDone reports done,
					// and false is returned.
					if ((float)ps.health < 10) {
						// swallow player
						ps.gameObject.GetComponent<PlayerInput_Compy>().GetEaten(ai.basicAI as BattleDragonAI);
						ai.basicAI.fovTarget = null; // reset
						return false;
					}
					(ai.basicAI as BattleDragonAI).AnimateIdling();
					(ai.basicAI as BattleDragonAI).AnimateAttacking();
					ps.health.value-=2;
				} else {
					ps.health.value--;
				}
			}
			return true;
		}

		/// <summary>
		/// A true CanAttack anywhere in the state satisfies the precondition straight away.
		/// Otherwise the target must exist and be within 3 units.
		/// </summary>
		public override bool checkProceduralPrecondition(DraviZo.GOAP.AI.IGoapAgent agent, HashSet<GOAP.AbstractAttribute> currentState) {
			// Check for the CanAttack attribute
			foreach (var i in currentState) {
				if (i is AttrCanAttack && (i as AttrCanAttack).value) {
					Debug.LogWarning("ActAttack.checkProceduralPrecondition:Using preemptive assumption of targeting location, based on CanAttack.");
					return true;
				}
			}
			var ai = agent.GetComponent<DraviZo.GOAP.AbstractGoapAI>();
			if (ai == null) {
				Debug.LogError("Non-CompyGoapAI using ActGotoSpawner.checkProceduralPrecondition", agent);
				return false;
			}
			// Check for an attack target.
			if (ai.basicAI.fovTarget == null) {
				return false;
			}
			return Vector3.Distance(agent.transform.position, ai.basicAI.fovTarget.transform.position) <= 3;
		}

		public override float GetCost(DraviZo.GOAP.AI.IGoapAgent agent, HashSet<GOAP.AbstractAttribute> currentState) {
			// Only one attack style, so the cost is constant.
			return 1f;
		}
	}
}
