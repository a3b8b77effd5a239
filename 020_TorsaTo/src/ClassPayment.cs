/*
 * Declares a request class of five public string fields, and a fault class whose private
 * constructor blocks outside instantiation.
 */
using System.IO.Compression;
using System.Xml.Serialization;

namespace TorsaTo
{
    #region PayRequest

    public class PayRequest
    {
        public string file;
        public string origin;
        public string nbroftrn;
        public string mode;
        public string enrichment;
    }
    #endregion PayRequest

    public class ValidationFault
    {
        private ValidationFault() { }
    }
}
