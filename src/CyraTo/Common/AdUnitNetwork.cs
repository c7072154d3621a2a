/*
 * Ad networks an ad unit can come from, numbered 0 to 6.
 */
namespace CyraTo.Common
{
    public enum AdUnitNetwork
    {
        admob = 0,
        yovoads = 1,
        mobvista = 2,
        unity = 3,
        facebook = 4,
        chartboost = 5,
        vungle = 6
    }
}
