// Stand-in for the licence engine XRTPROTLib (COM XrtProtCOM). No licence can be loaded, registered
// or verified on this machine: every call that would read or register a licence refuses with a
// COMException, as the engine does on an unlicensed machine. Nothing is bypassed.
using System.Runtime.InteropServices;

namespace XRTPROTLib
{
    public class XrtProtCOM
    {
        /// <summary>HRESULT of the refusal: no valid licence for the product here.</summary>
        public const int E_NOLICENCE = unchecked((int)0x80041201);

        private static COMException Refuse(string what)
        {
            return new COMException("No valid licence on this machine (" + what + ")", E_NOLICENCE);
        }

        public string LicenseKey
        {
            get { throw Refuse("no licence key loaded"); }
        }

        public void LoadLicense(string product) { throw Refuse("product " + product); }
        public void LoadLicenseEx(string customer, string key) { throw Refuse("customer " + customer); }
        public void LoadLicenseNoReg(string customer, string key) { throw Refuse("customer " + customer); }
        public void SetLicenseKey(string key) { throw Refuse("the key cannot be verified"); }
        public void RegisterLicenseKey(string product, string regPath, string serialNumber, string shortSerialNumber, string key, string customer) { throw Refuse("product " + product); }
        public void DeleteLicense(string product) { throw Refuse("product " + product); }
        public string GetCustomerName() { throw Refuse("no licence loaded"); }
        public string GetShortSerial() { throw Refuse("no licence loaded"); }
        public int DaysToExpireLeft() { throw Refuse("no licence loaded"); }
        public int GetBit(short register, short bit) { throw Refuse("no licence loaded"); }
        public int GetWord(short register) { throw Refuse("no licence loaded"); }
    }

    public class XrtProtCOMClass : XrtProtCOM
    {
    }
}
