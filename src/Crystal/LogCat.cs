/*
 * Log categories; LogWrap puts each category's name in front of its message.
 */
namespace Crystal
{
    public enum LogCat
    {
        Game
    }
}
