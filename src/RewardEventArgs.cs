public class RewardEventArgs
{
    public RewardEventArgs(string key)
    {
        Key = key;
    }

    /// <summary> Who gave the reward, e.g. Stats.QuestRewardKey or "winprize". </summary>
    public string Key { get; }
}
