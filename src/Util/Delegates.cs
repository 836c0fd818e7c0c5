/*
 * Declares a two-argument void delegate type that is generic in both argument types.
 */
namespace DraviZo.Util {
	public static class Delegates {
		public delegate void ChangedType<T, U>(T changed, U to);
	}
}
