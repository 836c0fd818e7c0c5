using UnityEngine.UI;
using DraviZo.Attributes.Abstract;

namespace DraviZo {
	public static class UIImageFillMinMaxFloat {
		/// <summary>
		/// From now on the image's fillAmount follows the MinMaxFloat's AsPercent().
		/// </summary>
		public static void AddTo(Image image, MinMaxFloat mmf) {
			image.fillAmount = mmf.AsPercent();
			mmf.valueChanged += delegate { image.fillAmount = mmf.AsPercent(); };
		}
	}
}
