-- Tables PAY reads through the data links NEXT and BCP of the workgroup, plainest form.
-- sxacodetrnissuingagentbic (link NEXT): the payments of the accounting product (a view there) and the
-- payment profiles by form name.
DROP TABLE IF EXISTS VDTSSXAPAYMENT;
CREATE TABLE VDTSSXAPAYMENT (CODE VARCHAR(50), ISSUINGAGENTBIC VARCHAR(11), GNRLTRNNUMBER VARCHAR(35), IDSERVICEJOB VARCHAR(50));
DROP TABLE IF EXISTS DTSPAYPROFIL_PAY;
CREATE TABLE DTSPAYPROFIL_PAY (IDPROFIL INT, PROFORMNAME VARCHAR(64));
-- frpsessionconninfo (link BCP): the session and connection of a client of the transport product.
DROP TABLE IF EXISTS SES_CONNEXION;
CREATE TABLE SES_CONNEXION (CODSESSION VARCHAR(8), CODCONNEXION VARCHAR(8), CODCLIENT VARCHAR(8), CODSERVICE VARCHAR(8), SIGNATURE INT);
