/*
 * Declares the handler signature for a right mouse click event carrying MouseRightClickArgs.
 */
namespace DorlaTo.ModelService.FlashService
{
    public delegate void MouseRightClickHandler(object sender, MouseRightClickArgs e);
}
