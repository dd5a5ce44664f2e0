using System;
using System.Collections.Generic;

/// <summary>
/// The tasks of one level; levels 1-20 are set in the scene.
/// </summary>
[Serializable]
public class LevelObjective
{
	public List<Task> allTask;
}
