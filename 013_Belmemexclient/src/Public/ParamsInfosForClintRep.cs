using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// params CTRLPROC informations for client response 
    /// </summary>
    public class ParamsInfosForClintRep : IParamsInfosForClintRep
    {
        #region IParamsInfosForClintRep
        /// <summary>
        /// The infos are a single string returned by the service.
        /// </summary>
        public System.String infos { get; set; }
        #endregion IParamsInfosForClintRep

        #region Constructeur

        #endregion Constructeur

    }
}
