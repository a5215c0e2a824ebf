/*
 * Names three style values, Win31, Win95 and Circle, numbered 0 to 2.
 */
namespace PushLib
{
    public enum enumWinStyle
    {
        Win31 = 0,
        Win95 = 1,
        Circle = 2,
    }
}
