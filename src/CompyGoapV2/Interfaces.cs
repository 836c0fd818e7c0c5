namespace DraviZo.CompyGoapV2 {
	/// <summary>
	/// An agent implements the interface of each action it registers; the action calls it.
	/// </summary>
	public interface IActIdle {
		bool IsComplete();
		bool Perform();
	}

	public interface IActChasePlayer {
		bool IsComplete();
		bool Perform();
	}

	public interface IActAttack {
		bool IsComplete();
		bool Perform();
	}

	public interface IActSwallowPlayer {
		bool IsComplete();
		bool Perform();
	}

	public interface IActFleePlayer {
		bool IsComplete();
		bool Perform();
	}
}
