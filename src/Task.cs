using System;

/// <summary>
/// One task of a level objective.
/// </summary>
[Serializable]
public class Task
{
}
