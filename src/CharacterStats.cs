using UnityEngine;
using DraviZo.BodySim;
using DraviZo.Attributes;

namespace DraviZo
{
	/// <summary>
	/// Character stats.
	/// This is the abstract base class for any
	/// character that needs to have stats
	/// </summary>
	public class CharacterStats : MonoBehaviour
	{
		public delegate void HasDied(Character c);

		public event HasDied hasDied;
		public Character character;
		public Health health;
		public Stamina stamina;
		public bool isDead;

		/// <summary>
		/// Health must be assigned before Start runs.
		/// </summary>
		protected void Start() {
			if (character == null) {
				character = GetComponentInParent<Character>();
			}
			health.atMinimum += Health_atMinimum;
		}

		/// <summary>
		/// When health reaches its minimum, hasDied is raised with the owning Character. Nothing is
		/// raised when there are no subscribers.
		/// </summary>
		void Health_atMinimum(Attributes.Abstract.MinMaxFloat mmf)
		{
			if (hasDied != null) hasDied(character); 
		}
	}
}
