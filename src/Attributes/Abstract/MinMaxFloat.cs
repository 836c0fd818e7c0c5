using System;

namespace DraviZo.Attributes.Abstract {
	/// <summary>
	/// A float kept between min and max. atMinimum is raised when it comes down to min.
	/// </summary>
	public class MinMaxFloat : AbstractFloat {
		public delegate void AtMinimum(MinMaxFloat mmf);

		public event AtMinimum atMinimum;
		public float min;
		public float max;

		public override float value {
			get { return base.value; }
			set {
				var wasAtMinimum = base.value == min;
				base.value = Math.Max(min, Math.Min(max, value));
				if (!wasAtMinimum && base.value == min && atMinimum != null) atMinimum(this);
			}
		}

		/// <summary>
		/// Where value stands between min (0) and max (1).
		/// </summary>
		public float AsPercent() {
			return (value - min) / (max - min);
		}
	}
}
