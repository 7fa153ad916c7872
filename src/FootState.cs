/// <summary>
/// Foot states: stay, four moves, four rushes and jump.
/// </summary>
public enum FootState { Stay, Foward, Back, Left, Right, Rush, RushBack, RushLeft, RushRight, Jump }
