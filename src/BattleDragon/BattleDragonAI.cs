using UnityEngine;

namespace DraviZo.BattleDragon {
	/// <summary>
	/// The battle dragon's character. It animates with the cat's parameters and speeds.
	/// </summary>
	public class BattleDragonAI : Character {
		public Animator animator;

		public void AnimateIdling() {
			animator.SetInteger("State", 0);
		}

		public void AnimateWalking() {
			animator.SetInteger("State", 1);
			agent.speed = 0.3f;
		}

		public void AnimateRunning() {
			animator.SetInteger("State", 2);
			agent.speed = 1.7f;
		}

		public void AnimateAttacking() {
			animator.SetTrigger("Attack");
		}
	}
}
