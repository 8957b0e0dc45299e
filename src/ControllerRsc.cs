/// <summary>
/// Animator controllers under Resources; AvatarDef.PrizeController names the one a prize avatar
/// gets.
/// </summary>
public enum ControllerRsc
{
    Prize
}
