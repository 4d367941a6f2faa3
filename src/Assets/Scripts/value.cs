/*
 * Declares an empty internal class named value, with no members.
 */
namespace Assets.Scripts
{
    internal class value
    {
    }
}
