namespace DraviZo.Attributes.Abstract {
	/// <summary>
	/// A float that raises valueChanged with the amount it changed by.
	/// </summary>
	public class AbstractFloat {
		public delegate void ValueChanged(AbstractFloat af, float amount);

		public event ValueChanged valueChanged;
		private float _value;

		public virtual float value {
			get { return _value; }
			set {
				var amount = value - _value;
				_value = value;
				if (amount != 0 && valueChanged != null) valueChanged(this, amount);
			}
		}

		public static implicit operator float(AbstractFloat af) {
			return af.value;
		}
	}
}
