/*
 * Two service providers, implicitly numbered 0 and 1 in declaration order.
 */
namespace JalraZo.Net
{
    #region ServiceProvider
    public enum ServiceProvider
    {
        Bridedex,
        Ralratia
    }
    #endregion
}
