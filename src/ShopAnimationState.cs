namespace Datamodel
{
	/// <summary>
	/// Pose of the shop's character preview; a UI event passes it as an int.
	/// </summary>
	public enum ShopAnimationState
	{
		ANIM_DEFAULT = 0,
		ANIM_WEAPON = 1
	}
}
