using System;
using System.Runtime.InteropServices;

namespace Belmemex.client.Public
{
    // Interface de type Workflow
    [Guid("76093EC3-6436-4703-8F90-9250E09FEC42"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), ComVisible(true)]
    public interface IWorkflow
    {
        // Code identifiant du workflow dans P5 (= Code suivi M3)
        [DispId(0x60020000)]
        string? elmntid { get; set; }

        // Description du workflow
        [DispId(0x60020002)]
        string? description { get; set; }

        // Format en entrée (format dans M3)
        [DispId(0x60020004)]
        string? format { get; set; }

        //Format d'export permettant de déterminer la
        //méthode à utiliser pour exporter le paiement 
        //dans la réponse (C# ou VBS)
        [DispId(0x60020006)]
        string? ctrlaf { get; set; }

        //Chemin d'accès à la SUITE sur le disque pour l'export-import
        [DispId(0x60020008)]
        string? suite { get; set; }

        //Session SUITE a utilisée pour l'export-import
        [DispId(0x6002000C)]
        string? suitesession { get; set; }

        //Connexion SUITE a utilisée pour l'export-import
        [DispId(0x6002000E)]
        string? suiteconnexion { get; set; }
    }

    // Enregistrement de type Workflow
    public class Workflow : IWorkflow
    {
        /// <summary>
        /// These members implement IWorkflow. Each one is exposed to scripts under the DispId
        /// declared on the interface.
        /// </summary>
        public string? elmntid { get; set; }
        public string? description { get; set; }
        public string? format { get; set; }
        /// <summary>
        /// Tells the caller which export method (C# or VBS) to use for the payment.
        /// </summary>
        public string? ctrlaf { get; set; }
        /// <summary>
        /// The suite path, session and connection below are used together for export and import.
        /// </summary>
        public string? suite { get; set; }
        /// <summary>
        /// Its DispId 0x6002000C skips 0x6002000A. Ids are fixed per member, so the gap must be
        /// kept and no member renumbered.
        /// </summary>
        public string? suitesession { get; set; }
        /// <summary>
        /// Connection used together with suitesession.
        /// </summary>
        public string? suiteconnexion { get; set; }
    }
}
