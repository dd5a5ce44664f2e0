/// <summary>
/// The colour of a beard piece.
/// </summary>
public enum BeardColor
{
	Black,
	Brown,
	Blond,
	Grey
}
