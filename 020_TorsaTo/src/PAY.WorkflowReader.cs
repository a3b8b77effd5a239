using System;
using System.Collections.Generic;
using System.Web;
using ADODB;
using UMAPILib;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;

namespace TorsaTo
{ 
    public partial class PAY : IPAY
    {
        private List<Workflow> m_WorkflowList()
        {
            List<Workflow> oWorkflowList = new List<Workflow>();

            ADODB.Connection sqlConnect = null;
            ADODB.Command sqlCommand = null;
            ADODB.Recordset Rs = null;

            try
            {
                // Configuration de la requête
                sqlConnect = new Connection();
                sqlConnect.Open(m_oLoggedUser.ActiveConnection, "", "");

                sqlCommand = new Command();
                sqlCommand.ActiveConnection = sqlConnect;
                sqlCommand.CommandText = "SELECT IDWF, LABEL, CTRLAF, VPNAME, STATUS FROM DTSPAYWORKFLOW ORDER BY LABEL ASC, IDWF ASC";

                // Execution de la requete
                Rs = sqlCommand.Execute();
                while (!Rs.EOF)
                {
                    Workflow oWorkflow = new Workflow
                    {
                        elmntid = Rs["IDWF"].ToString(),
                        description = Rs["LABEL"].ToString().Trim(),
                        ctrlaf = Rs["CTRLAF"].ToString().Trim(),
                        product = Rs["VPNAME"].ToString().Trim(),
                        active = (Rs["STATUS"] != 0)
                    };

                    oWorkflowList.Add(oWorkflow);

                    // On passe à l'enregist. suivant du cursor
                    Rs.MoveNext();
                }

                // On libère les ressources DB
                Rs = null;
                sqlCommand = null;
                sqlConnect.Close();
                sqlConnect = null;
            }
            catch (Exception TryEx)
            {
                // On s'assure que la connexion est ouverte avant de la fermer
                if ((sqlConnect != null) && (sqlConnect.State == (int)ObjectStateEnum.adStateOpen)) sqlConnect.Close();

                throw TryEx;
            }

            return oWorkflowList;
        }

    }
}
