/*
 * Three family kinds a value can take: debit, credit or statement report.
 */
namespace Belmemex.client
{
    public enum FamilyType
    {
        DEBIT,
        CREDIT,
        STATEMENT_REPORT
    }
}
