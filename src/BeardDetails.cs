using System;

/// <summary>
/// One cuttable piece by name and type, as Utility.FindCommon and Utility.Difference compare them.
/// </summary>
[Serializable]
public class BeardDetails
{
	public string name;
	public BeardType type;
}
