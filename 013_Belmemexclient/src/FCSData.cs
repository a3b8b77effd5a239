using System.Runtime.InteropServices;

namespace Belmemex.client
{
    /// <summary>
    /// Dates and keys are passed as strings and are not parsed or checked in this contract.
    /// </summary>
    [GuidAttribute("EECF72A9-50B6-4226-AE32-872716116649"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ILicense
    {
        [DispId(0x60010000)]
        string product { get; set; }
        [DispId(0x60010002)]
        string customer { get; set; }
        [DispId(0x60010004)]
        string enddate { get; set; }
        [DispId(0x60010006)]
        string key { get; set; }
    }

    [GuidAttribute("A01E91E3-BC8E-41AD-96E3-D73F29CE6EB4"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ILicenseCreateReq
    {
        [DispId(0x60010000)]
        string product { get; set; }
        [DispId(0x60010002)]
        string customer { get; set; }
        [DispId(0x60010004)]
        string key { get; set; }
    }

    [GuidAttribute("E81FF6B5-A2CB-416B-89E2-D4F866ABD3E7"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ILicenseListRep
    {
        /// <summary>
        /// Both lists are typed object so that COM callers can receive them as variants; the caller
        /// has to know the element type.
        /// </summary>
        [DispId(0x60010000)]
        object licenses { get; set; }
        [DispId(0x60010002)]
        object products { get; set; }
    }

    [GuidAttribute("34AD6629-1653-4497-B720-87EADC7CC777"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IGroupImportBatchReq
    {
        [DispId(0x60010000)]
        string impfile { get; set; }
        [DispId(0x60010002)]
        string rptfile { get; set; }
    }

    [GuidAttribute("6B7283EB-7C6E-4023-B2FE-28A665A63E2F"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IImportWhiteThdPartRep
    {
        /// <summary>
        /// The reply gives separate counts of created and of modified entries.
        /// </summary>
        [DispId(0x60010000)]
        int nbofcrea { get; set; }
        [DispId(0x60010002)]
        int nbofmod { get; set; }
    }

    [GuidAttribute("8D1C0008-ABE4-4856-B521-45FA451929AE"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IImportStmtReq
    {
        [DispId(0x60010000)]
        string filepath { get; set; }
        [DispId(0x60010002)]
        string origin { get; set; }
        [DispId(0x60010004)]
        string mode { get; set; }
        [DispId(0x60010006)]
        string format { get; set; }
        [DispId(0x60010008)]
        string type { get; set; }
        /// <summary>
        /// The control switches are passed as strings, not bool, so their accepted values are
        /// defined by whoever reads them.
        /// </summary>
        [DispId(0x6001000A)]
        string ctrlconti { get; set; }
        [DispId(0x6001000C)]
        string ctrlinte { get; set; }
        [DispId(0x6001000E)]
        string ctrlantilaundering { get; set; }
        [DispId(0x60010010)]
        string ctrlmandate { get; set; }
        [DispId(0x60010012)]
        string rptfilepath { get; set; }
    }

    /// <summary>
    /// Generic work exec.
    /// </summary>
    [GuidAttribute("A7728E00-D31E-4F5F-A63E-13850226C490"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IGenericWorkExecReq
    {
        /// <summary>
        /// Ids resume from 0x60010000 here; each interface numbers its own members, so the same id
        /// in two interfaces does not clash.
        /// </summary>
        [DispId(0x60010000)]
        ApifmtProductID product { get; set; }

        /// <summary>
        /// Nom du projet à requêter.
        /// </summary>
        [DispId(0x60010002)]
        string project { get; set; }

        /// <summary>
        /// Nom du work.
        /// </summary>
        [DispId(0x60010004)]
        string work { get; set; }

        /// <summary>
        /// In file path.
        /// Nom du fichier qui sera envoyé en entrée de la requête, contient les écritures à intégrer.
        /// </summary>
        [DispId(0x60010006)]
        string infile { get; set; }

        /// <summary>
        /// Out file path.
        /// Out file path
        /// Nom du fichier généré en sortie de la requête, pour dirigé la sortie vers la console, rajouter l'argument '/stdout'.
        /// </summary>
        [DispId(0x60010008)]
        string outfile { get; set; }

        /// <summary>
        /// Command line args.
        /// Command line args
        /// Ligne d'arguments de la requête: elle peut être vide.
        /// </summary>
        [DispId(0x6001000A)]
        string cmdargs { get; set; }

        /// <summary>
        /// Concat outfiles or not in data buffer.
        /// Concat outfiles or not in data buffer
        /// True pour retourner l'ensemble des fichiers de transit généré par le work dans le buffer de sortie : ex: sortie imprimante du wordprocessor.
        /// </summary>
        [DispId(0x6001000C)]
        bool concatdata { get; set; }
    }

    /// <summary>
    /// An amount in minor units turns into a displayed value through nbdec; for example, 12345 with
    /// nbdec 2 reads as 123.45.
    /// </summary>
    [GuidAttribute("37AA09A2-6E28-4BBA-8C32-6CB4FB5EE45C"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICurrency
    {
        /// <summary>
        /// Currency code (ISO_4217 alpha code, USD = US Dollar for exemple).
        /// </summary>
        [DispId(0x60010000)]
        string code { get; set; }

        /// <summary>
        /// Currency description ("US Dollar" for example).
        /// </summary>
        [DispId(0x60010002)]
        string desc { get; set; }

        /// <summary>
        /// Number of decimal to be used when formating an amount.
        /// </summary>
        [DispId(0x60010004)]
        short nbdec { get; set; }
    }
}
