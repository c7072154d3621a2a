/// <summary>
/// What the end of a net game credits: hearts, crystals and rotations.
/// </summary>
[System.Serializable]
public class RewardsForGame
{
    public int heart;
    public int crystal;
    public int rotation;

    public RewardsForGame()
    {
    }

    public RewardsForGame(RewardsForGame rewards)
    {
        heart = rewards.heart;
        crystal = rewards.crystal;
        rotation = rewards.rotation;
    }

    public void AddRewards(RewardsForGame rewards)
    {
        heart += rewards.heart;
        crystal += rewards.crystal;
        rotation += rewards.rotation;
    }
}
