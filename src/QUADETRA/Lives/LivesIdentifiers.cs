namespace QUADETRA.Lives
{
	/// <summary>
	/// One lives manager per value; its name is the managerIdentifier in LivesSettings.
	/// </summary>
	public enum LivesIdentifiers
	{
		Main
	}
}
