/*
 * Groups a FlashCtrl player and its name string into one value type.
 */
namespace DorlaTo.ModelService.FlashService
{
    public struct Params
    {
        public FlashCtrl player;
        public string playername;
    }
}
