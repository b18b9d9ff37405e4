/// <summary>
/// Lists particle event kinds (none, attack and UI), with None as zero.
/// </summary>
public enum ParticleEvent{
	None,
	Attack,
	UI
};
