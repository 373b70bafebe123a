/// <summary>
/// How a planet's worms move, how high they start and how large they are.
/// </summary>
[System.Serializable]
public class WormOptions {
	public float wormSpeed;
	public float wormYoffset;
	public float wormScaleMin;
	public float wormScaleMax;
}
