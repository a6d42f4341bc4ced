/*
 * Declares an empty model type with no members.
 */
namespace DorlaTo.Model.TeachModel
{
    public class PreRunSetModel
    {
    }
}
