namespace DraviZo.GOAPv2 {
	/// <summary>
	/// A true/false fact of the world. Two states are equal when they have the same type and value,
	/// so a HashSet holds each fact once.
	/// </summary>
	public abstract class AbstractGoapState {
		public bool value;

		protected AbstractGoapState(bool value) {
			this.value = value;
		}

		public override bool Equals(object obj) {
			return obj != null && obj.GetType() == GetType() && ((AbstractGoapState)obj).value == value;
		}

		public override int GetHashCode() {
			return GetType().GetHashCode() ^ value.GetHashCode();
		}
	}
}
