namespace MibeVio.Database
{
    ///	<summary>	Database factory for Oracle 19c products. </summary>
    public class DatabaseFactoryOracle19 : DatabaseFactoryOracle9
    {
        ///	<summary>	Constructor. </summary>
        ///
        ///	<param name="product"> 	The product. </param>
        public DatabaseFactoryOracle19(Product product) : base(product, 19)
        {
        }

        /// <summary>
        /// Same pattern as Oracle 18; the version 19 goes to the shared Oracle 9 base.
        /// </summary>
        public override string FriendlyName{ get{ return "Oracle 19c"; }}
        
        ///	<summary>	Gets the major version. </summary>
        ///
        ///	<returns>	The major version "19". </returns>
        public override string MajorVersion { get { return "19"; } }
    }
}
