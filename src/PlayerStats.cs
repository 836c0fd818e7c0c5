namespace DraviZo {
	/// <summary>
	/// A player's stats. The player is dead once its health comes down to the minimum.
	/// </summary>
	public class PlayerStats : CharacterStats {
		void Awake() {
			hasDied += PlayerStats_hasDied;
		}

		void PlayerStats_hasDied(Character c) {
			isDead = true;
		}
	}
}
