/*
 * Picks the ResourceBase subclass from res.res_format, matching the ResourceFormat strings exactly
 * and case-sensitively.
 */
using DorlaTo.Model.Database;

namespace DorlaTo.Model.ResModel
{
    public class ResourceModelFactory
    {
        public static ResourceBase CreateResourceModel(resource res, string comiditySignString)
        {
            switch (res.res_format)
            {
                case ResourceFormat.RESOURCE:
                    return new ResourceModel(res, comiditySignString);
                case ResourceFormat.NOTE:
                    return new NoteModel(res, comiditySignString);
                case ResourceFormat.PAINT:
                    return new PaintModel(res, comiditySignString);
                case ResourceFormat.ICONGROUP:
                    return new IcongroupModel(res, comiditySignString);
                // Any other value, such as "Paint" or a null res_format, returns null, so callers
                // must check the result.
                default:
                    return null;
            }
        }
    }
}
