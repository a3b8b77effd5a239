-- Payments of the accounting product (data link NEXT), read by PAY sxacodetrnissuingagentbic: a view
-- of that product, in its plainest form.
DROP TABLE IF EXISTS VDTSSXAPAYMENT;
CREATE TABLE VDTSSXAPAYMENT (CODE VARCHAR(50), ISSUINGAGENTBIC VARCHAR(11), GNRLTRNNUMBER VARCHAR(35), IDSERVICEJOB VARCHAR(50));
