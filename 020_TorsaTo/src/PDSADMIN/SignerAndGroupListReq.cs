/*
 * Request flags choosing whether signers and groups are loaded, both true by default. The
 * constructor and the OnDeserializing hook both call SetDefaults, so a flag missing from the
 * incoming data stays true.
 */
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: SignerAndGroupListReq</para>
    /// <para>Description: Request implementation for the web method 'SignerAndGroupList'.</para>
    /// </summary>
    public class SignerAndGroupListReq
    {
        public SignerAndGroupListReq()
        {
            SetDefaults();
        }

        /// <summary>
        /// Data contract deserialization does not run the constructor, so without this hook an
        /// omitted flag would end up false.
        /// </summary>
        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            SetDefaults();
        }

        private void SetDefaults()
        {
            // An explicit false in the request is applied after this runs and overrides it.
            signers = true;
            groups = true;
        }

        /// <summary>
        /// Load signers.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "true", Required = false, Description = "Load signers : false or true (default)")]
        public bool signers { get; set; }

        /// <summary>
        /// Group signers.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "true", Required = false, Description = "Load groups : false or true (default)")]
        public bool groups { get; set; }

    }
}
