/// <summary>
/// What a cuttable piece is; Beard and Hair components carry one.
/// </summary>
public enum BeardType
{
	Beard,
	Moustache,
	Sideburn,
	Hair
}
