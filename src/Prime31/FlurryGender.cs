/*
 * Declares three gender choices as an enum inside the Prime31 namespace.
 */
namespace Prime31
{
	public enum FlurryGender
	{
		Male,
		Female,
		/// <summary>
		/// Unknown comes last, so its implicit value is two.
		/// </summary>
		Unknown
	}
}
