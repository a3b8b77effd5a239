namespace MibeVio.Database
{
    ///	<summary>	Database factory for Oracle 18c products. </summary>
    public class DatabaseFactoryOracle18 : DatabaseFactoryOracle9
    {
        ///	<summary>	Constructor. </summary>
        ///
        ///	<param name="product"> 	The product. </param>
        public DatabaseFactoryOracle18(Product product) : base(product, 18)
        {
        }

        /// <summary>
        /// Oracle factories pass their numeric version, here 18, to the shared Oracle 9 base.
        /// </summary>
        public override string FriendlyName{ get{ return "Oracle 18c"; }}
        
        ///	<summary>	Gets the major version. </summary>
        ///
        ///	<returns>	The major version "18". </returns>
        public override string MajorVersion { get { return "18"; } }
    }
}
