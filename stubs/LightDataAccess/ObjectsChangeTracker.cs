// Stand-in for the LightDataAccess library (not available from any package registry here).
// Only what the project calls: the ObjectsChangeTracker type, which AdoRepository passes on
// (always null) to ToObjects/UpdateObject.
namespace LightDataAccess
{
    /// <summary>
    /// Change tracker handed to ToObjects/UpdateObject. This stand-in tracks nothing:
    /// UpdateObject always writes every mapped column.
    /// </summary>
    public class ObjectsChangeTracker
    {
    }
}
