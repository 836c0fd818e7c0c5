/*
 * Sets up a cat character by filling in missing component references, pointing its health canvas
 * at the main camera, and subscribing to its health events. As health changes, the mesh material's
 * _BlendAlpha is moved between 0.5 and 0. At minimum health the cat is marked dead: its UI,
 * physics, sight and movement are shut down, and it is removed from its spawner's group.
 */
using UnityEngine;
using UnityEngine.UI;
using DraviZo;
using DraviZo.Attributes;
using DraviZo.Attributes.Abstract;

namespace DraviZo.Characters.Cat {
	public class CatCharacter : Character {
		public Animator animator;
		public SkinnedMeshRenderer smr;
		public Image healthImage;

		private void Start() {
			agent = GetComponent<NavMeshAgent>();
			GetComponentInChildren<Canvas>().GetComponent<FaceTarget>().target = Camera.main.transform;
			if (animator == null) { animator = GetComponentInChildren<Animator>(); }
			if (stats==null) { stats = GetComponent<CharacterStats>(); }
			if (agent==null) { agent = GetComponent<NavMeshAgent>(); }
			if (smr==null) { smr = GetComponentInChildren<SkinnedMeshRenderer>(); }
			stats.health.valueChanged += Health_valueChanged;
			stats.health.atMinimum += Health_atMinimum;
			UIImageFillMinMaxFloat.AddTo(healthImage, stats.health);
		}

		private void Health_valueChanged(AbstractFloat af, float amount) {
			if (!stats.isDead) {
				// Mathf.Lerp clamps its factor, so AsPercent at or above 1 gives 0, at or below 0
				// gives 0.5, and 0.5 gives 0.25.
				smr.material.SetFloat("_BlendAlpha", Mathf.Lerp(0.5f, 0f, stats.health.AsPercent()));
			}
		}

		private void Health_atMinimum(MinMaxFloat mmf) {
			Debug.Log("Heal at minimum:A");
			if (this == null || stats==null || stats.health==null) {
				stats.health.valueChanged -= Health_valueChanged;
				stats.health.atMinimum -= Health_atMinimum;
				return;
			}
			Debug.Log("Heal at minimum:B");
			healthImage.GetComponentInParent<Canvas>().enabled = false;
			// The collider becomes a trigger and the Rigidbody is removed, so the body stops
			// colliding and is no longer physically simulated.
			GetComponent<Collider>().isTrigger = true;
			Destroy(GetComponent<Rigidbody>());
			stats.isDead = true;
			animator.SetInteger("State", -1);
			animator.SetTrigger("Die");
			agent.SetDestination(transform.position);
			agent.Stop();
			// A zero view angle and radius shrink the view cone to nothing.
			fieldOfView.viewAngle = 0;
			fieldOfView.viewRadius = 0;
			if (agent!=null && agent.enabled) {
				agent.Stop();
			}
			// Cleanup pop group
			if (spawner != null) { spawner.compies.Remove(this); }
			_debugStatus = "Dead";
		}
	}
}
