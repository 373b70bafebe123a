/// <summary>
/// What sets a planet apart: no ground, worms as obstacles, obstacles turned to a fixed angle.
/// </summary>
[System.Serializable]
public class Modifier {
	public bool Flatlands;
	public bool UsingWormsAsObstacles;
	public bool DisableRotation;
	public float lockRotationTo;
}
