/*
 * Holds an error's number, HRESULT and description, which defaults to empty.
 */
namespace Sage.SCDTSCommonLib
{
    public class Erreur
    {
        public int number;
        public int hresult;
        public string description = "";
    }
}
