/// <summary>
/// What the board is doing: a new board stands; jumping is off the ground, border is on a rail.
/// </summary>
public enum PlayerState
{
	stand,
	moving,
	jumping,
	border
}
