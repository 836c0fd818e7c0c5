/*
 * A MinMaxFloat with nothing added: clamped, with change and minimum events.
 */
using DraviZo.Attributes.Abstract;

namespace DraviZo.Attributes {
	public class Health : MinMaxFloat {
	}
}
