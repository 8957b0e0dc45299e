/// <summary>
/// How an avatar is got: a gift (never sold), a purchase, or a prize of the prize machine.
/// </summary>
public enum AvatarLock
{
    Gift,
    Purchase,
    Prize
}
