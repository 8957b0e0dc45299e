/*
 * Sound categories passed to AudioWrap.Play; AudioNode plays under Sfx.
 */
namespace Crystal
{
    public enum AudCat
    {
        Sfx
    }
}
