/// <summary>
/// These are the two sides a TeamMember can be on, Blue or Red.
/// </summary>
public enum Team { Blue, Red }
