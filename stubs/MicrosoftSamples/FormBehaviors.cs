// Stand-in for the Microsoft.Samples shaped-window helpers (FormBehaviors enum of the
// "shaped Windows Forms" sample code, not available as a package). Only the values the project uses.
namespace Microsoft.Samples
{
    /// <summary>
    /// What a CurvedPanel does with the window it sits on.
    /// </summary>
    public enum FormBehaviors
    {
        /// <summary>Nothing.</summary>
        None,
        /// <summary>Dragging the panel with the left mouse button moves the window.</summary>
        FormMove
    }
}
