using UnityEngine;
using DraviZo.BodySim;

namespace DraviZo {
	/// <summary>
	/// Abstract character.
	/// This should be the supertype for all
	/// characters used in the game, basically
	/// anything that would have an instance
	/// allocated in an indiv scene.
	/// </summary>
	public class Character : MonoBehaviour {
		public FieldOfView fieldOfView;
		public CharacterStats stats;
		public PlayerStats playerStats;
		public AllCompy allCompy;
		public CompySpawner spawner;
		public float attackDuration=1f;
		/// <summary>
		/// The agent can be null. Most callers check it before use.
		/// </summary>
		public UnityEngine.NavMeshAgent agent;
		public GameObject fovTarget;
		public float timeToResetViewAngle;
		/// <summary>
		/// A non-null value means this character has been swallowed. The agents report it as
		/// AttrIsInStomach.
		/// </summary>
		public Character _hack_InStomach;
		public string _debugStatus;

		public delegate void HasDied(Character c);

		public event HasDied hasDied;
	}
}
