/// <summary>
/// Settings of one planet: where and how large its obstacles are, its modifiers and its worms.
/// </summary>
[System.Serializable]
public class Planet {
	public float obstacleYOffset;
	public float obstacleScaleMin;
	public float obstacleScaleMax;
	public float ExtraHeightVariation;
	public Modifier Modifier = new Modifier();
	public WormOptions WormOptions = new WormOptions();
}
