namespace AnimationOrTween
{
	/// <summary>
	/// Used for Play(true/false) functions.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Play animation in reverse.
		/// </summary>

		Reverse = -1,

		/// <summary>
		/// Automatically chooses forward or reverse direction based on whether the animation had finished playing forward or not.
		/// </summary>

		Toggle = 0,

		/// <summary>
		/// Play animation forward.
		/// </summary>

		Forward = 1,
	}

	/// <summary>
	/// What to do if the tweener's 'enabled' property is disabled or the object is not active
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// Do nothing if the linked object is inactive.
		/// </summary>

		DoNothing = 0,

		/// <summary>
		/// Force-enable the linked object, activating it in the process.
		/// </summary>

		EnableThenPlay,
	}

	/// <summary>
	/// What to do with the linked game object when the tween finishes.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// When finished playing in reverse, disable the game object.
		/// </summary>

		DisableAfterReverse = -1,

		/// <summary>
		/// Do not disable the object.
		/// </summary>

		DoNotDisable = 0,

		/// <summary>
		/// When finished playing forward, disable the game object.
		/// </summary>

		DisableAfterForward = 1,
	}
}
