/*
 * Members take implicit values from zero, so French is 0 and Catalan 7.
 */
namespace Belmemex.client
{
    public enum LanguageID
    {
        French,
        English,
        Spanish,
        German,
        Italian,
        Portuguese,
        Polish,
        Catalan
    }
}
