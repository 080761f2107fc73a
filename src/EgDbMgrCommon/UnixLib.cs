namespace EgDbMgrCommon
{
    /// <summary>
    /// Handle to the well library of the Unix side; the loaders only create it.
    /// </summary>
    public class UnixLib
    {
    }
}
