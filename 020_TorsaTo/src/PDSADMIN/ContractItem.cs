namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// <para>Name: ContractItem</para>
    /// <para>Description: Item relative to the list of contracts</para>
    /// </summary>
    public class ContractItem
    {
        /// <summary>
        /// Contract fields returned as strings; names are the wire names, so renaming changes the
        /// payload.
        /// </summary>
        public string partner { get; set; }
        public string ptc { get; set; }
        public string vfs { get; set; }
        public string vc { get; set; }
        public string sigreal { get; set; }
        public string sigint { get; set; }
    }
}
