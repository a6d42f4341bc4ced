/*
 * Delegate types for LocalResourceManager's events, each pairing a sender with the matching
 * argument class.
 */
using DorlaTo.Read.Argment;

namespace DorlaTo.Read.Delegate
{
    public delegate void SelectedAllResourceEventHandler(object sender, SelectedAllArgs e);

    public delegate void SelectedResourceEventHandler(object sender, SelectedResourceArgs e);

    public delegate void ManageResourceEventHandler(object sender, ManageResourceArgs e);
}
